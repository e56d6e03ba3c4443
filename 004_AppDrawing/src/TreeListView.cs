using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace App.Drawing
{
	
	#region	class TreeListView
	public class TreeListView : ListingControl
	{
		#region	Private Attributes
		/// <summary>
		/// El árbol madre
		/// </summary>
        private TreeNode mRootTree;
	    /// <summary>
	    /// Image list para las imágenes de + y -
	    /// </summary>
	    private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Para guardar el item que produce el DragEnter
		/// </summary>
		private int mLastDragEnterIndex=-1;
		/// <summary>
		/// Para ampliar los nodos de dragEnter
		/// </summary>
		private System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// El último nodo seleccionado
		/// </summary>
        private TreeNode mLastSelectedTree;
		/// <summary>
		/// Camino de nodos recorrido en la última búsqueda
		/// </summary>
		private ArrayList mTreeListNodes;
		/// <summary>
		/// La pluma utilizada para dibujar las lineas
		/// </summary>
		private Pen drawingPen;
		private int mImageWidth=10;
		private	int mCellWidth=20 ;
		private Color mLineColor=Color.Gray;
		private bool mShowLines=true;
        #endregion
        #region "Public methods"
	    /// <summary>
	    /// Sube el nodo seleccionado por el usuario.
	    /// </summary>
	    public void MoveUp()
		{
            TreeNode nodeCandidate = this.GetFirstSelectedNode();
			if(nodeCandidate == null) return;
			// Every selected node has a Parent, at least Root, because Root itself never gets a
			// row.
			int index =  nodeCandidate.Parent.Childs.IndexOfNode(nodeCandidate);
			if(index >0)
			{			
				nodeCandidate.Parent.Childs.RemoveNode(nodeCandidate);
				nodeCandidate.Parent.Childs.InsertNode(index -1, nodeCandidate);
			}
			// The rebuild runs even when no move happened, so the selection is reset to the node's
			// row either way.
			this.RebuildAndSelect(nodeCandidate,true);
		}
		/// <summary>
		/// Baja el nodo seleccionado por el usuario.
		/// </summary>
		public void MoveDown()
		{
            TreeNode nodeCandidate = this.GetFirstSelectedNode();
			if(nodeCandidate == null) return;
			int index =  nodeCandidate.Parent.Childs.IndexOfNode(nodeCandidate);
			if(index < nodeCandidate.Parent.Childs.Count - 1)
			{			
				nodeCandidate.Parent.Childs.RemoveNode(nodeCandidate);
				nodeCandidate.Parent.Childs.InsertNode(index +1, nodeCandidate);
			}
			this.RebuildAndSelect(nodeCandidate,true);
		}
		
		/// <summary>
		/// Eleva el nodo seleccionado por el usuario.
		/// </summary>
        public TreeNode Outdent()
		{
            TreeNode nodeCandidate = this.GetFirstSelectedNode();
			if(nodeCandidate == null) return null;
            TreeNode grandParentNode = nodeCandidate.Parent.Parent;
			// A node whose parent is Root has no grandparent, so top-level nodes cannot be
			// outdented.
			if(grandParentNode == null) return null; //para que no deje que se mueva la raiz
			int index = grandParentNode.Childs.IndexOfNode(nodeCandidate.Parent);
			// Removing the node shifts nothing in the grandparent's list, because the node lives
			// in its parent's list.
			nodeCandidate.Parent.Childs.RemoveNode(nodeCandidate);
			if(index > grandParentNode.Childs.Count -1)
				grandParentNode.Childs.AddNode(nodeCandidate);
			else
				grandParentNode.Childs.InsertNode(index + 1, nodeCandidate);
			this.RebuildAndSelect(nodeCandidate,true);
			return nodeCandidate;
		}
		/// <summary>
		/// Baja de grado el nodo seleccionado por el usuario.
		/// </summary>
        public TreeNode Indent()
		{
            TreeNode nodeCandidate = this.GetFirstSelectedNode();
            TreeNode prevNode = null;
			if(nodeCandidate == null) return null;
			int index =  nodeCandidate.Parent.Childs.IndexOfNode(nodeCandidate);		
			if(index > 0)
			{
				// After the removal, index-1 still refers to the previous sibling, because only
				// later entries shift.
				nodeCandidate.Parent.Childs.RemoveNode(nodeCandidate);
                prevNode = nodeCandidate.Parent.Childs[index-1];
				prevNode.Childs.AddNode(nodeCandidate);
                // ForceExpand is given the node's child position as the row, not the previous
                // sibling's list row. RebuildAndSelect then regenerates the list anyway, but the
                // sibling stays marked expanded and sorted.
                ForceExpand(prevNode, index);
			}
			else
				return null; // like Outdent: a first child has no sibling above to go under
			this.RebuildAndSelect(nodeCandidate,true);
			return nodeCandidate;
		}
		/// <summary>
		/// Refresca desde el nodo madre, de tal modo que por ejemplo, si se le ha cambiado el label
		/// a un nodo, éste aparecerá correctamente en la lista.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="moveToSelection"></param>
        internal void RebuildAndSelect(TreeNode node, bool moveToSelection)
		{	
			// The whole list is thrown away and regenerated from Root, so row indexes held by any
			// caller are stale once this returns.
			this.ShutdownNodes();
			// Root itself gets no row: its children start at index 0+0+1, so the first visible row
			// is Root's first child.
			this.AddNodeAt(this.Root,0);
			if(moveToSelection)
				this.ScrollToItem(this.GetNodeIndex(node), true);
			this.List.Refresh();
		}
		/// <summary>
		/// Refresca desde la posición index, iniciando los nodos del nodo node.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="index"></param>
        private int AddNodeAt(TreeNode node, int index)
		{		
			int refreshIndex = 0;
			for(int i =0;i< node.Childs.Count;i++)
			{				
				TreeNode child = node.Childs[i];
				NodeItem item = new NodeItem(child);
				// Row position for this child: one past the parent row, plus the sibling offset i,
				// plus every row already emitted for the expanded subtrees of earlier siblings.
				// With index 0, a first child that shows 2 descendants puts the second child at
				// 0+1+1+2 = 4.
				int servIndex = index+ i +1+refreshIndex;

                // Positions past the end are appended instead of inserted, so a freshly cleared
                // list fills up in order.
                if(servIndex < this.Items.Count)
                   this.Items.Insert(servIndex,item);
                else
                   this.Items.Add(item);

				if(child.IsExpanded)
				{
                    // The recursion returns how many rows it inserted below this child, so the
                    // later siblings shift down by that count.
                    refreshIndex += AddNodeAt(child,servIndex);
				}
				refreshIndex ++;
			}
			// Returns only the descendant rows this call added below the children, not the direct
			// children, because the caller's i term already counts them.
			return refreshIndex;
		}	
        #region "Event raisers"
        #region "Raise-SelectionChanged"
        public event StateChangedHandler SelectionChanged;
		/// <summary>
		/// Genera el evento de cambio de selección, indicando el nodo y su índice de lista
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectionChanged(NodeEventArgs e)
		{
			if(SelectionChanged != null)
				SelectionChanged(this, e);
		}
        #endregion  // Raise-SelectionChanged
        #region "Raise-NodeMoved"
        public event ValueChangedHandler NodeMoved;
	    /// <summary>
	    /// Genera el evento de nodo movido.
	    /// </summary>
	    /// <param name="e"></param>
	    protected virtual void OnNodeMoved(NodeEventArgs e)
	    {
	        if (NodeMoved != null)
	            NodeMoved(this, e);
	    }
        #endregion  // Raise-NodeMoved
        #region "Raise-NodeCopied"
        public event ValueChangedHandler NodeCopied;
		/// <summary>
		/// Genera el evento de nodo copiado.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeCopied(NodeEventArgs e)
		{
			if(NodeCopied != null)
				NodeCopied(this,e);
		}
        #endregion  // Raise-NodeCopied
        #region "Raise-NodeRemoved"
        public event ValueChangingHandler NodeRemoved;
		/// <summary>
		/// Genera el evento de nodo eliminado.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeRemoved(NodeEventArgs e)
		{
			if(NodeRemoved != null)
				NodeRemoved(this,e);
		}	
        #endregion  // Raise-NodeRemoved
        #endregion	//	"Event raisers"
        #endregion  // Public methods
        #region "Private properties"
        /// <summary>
        /// La pluma utilizada para dibujar las lineas
        /// </summary>
        /// <returns></returns>
        private Pen DrawingPen
        {
            get
            {
                if (drawingPen == null)
                {
                    drawingPen = new Pen(Color.Gray);
                    drawingPen.DashStyle = DashStyle.Dot;
                }

                return drawingPen;
            }
            set
            {
                // The pen is disposed only when null is assigned; the getter then lazily makes a
                // new dotted pen. Any non-null value assigned here is ignored.
                if ((value == null) && (drawingPen != null))
                {
                    drawingPen.Dispose();
                    drawingPen = value;
                }
            }
        }
        #endregion  // Private properties
        #region "Public properties"
        #region "Line and button"
        /// <summary>
        /// Ancho de la celda
        /// </summary>
        public int CellWidth
        {
            get { return mCellWidth; }
            set { mCellWidth = value; }
        }
        public bool ShowLines
        {
            get { return mShowLines; }
            set { mShowLines = value; }
        }
        public Color LineColor
        {
            get { return mLineColor; }
            set { mLineColor = value; }
        }

        #endregion

        #region "Root and current node"
        public TreeNode Root { get { return mRootTree; } set { mRootTree = value; } }
        public TreeNode SelectedNode  { get { return mLastSelectedTree; } set { mLastSelectedTree = value; } }
        #endregion
        #endregion
        #region "Constructor"
        /// <summary>
        ///  Construtor.
        /// </summary>
        public TreeListView()
		{
			this.InitializeComponent();
            this.ListSelectionMode = SelectionMode.Single;
			this.mRootTree = new TreeNode();
            mTreeListNodes = new ArrayList();

			// Add the events.
			this.ColumnItemPaint += new PaintItemHandler(this.OnDrawItem);
			this.ListBoxClick += new CellEditHandler(this.OnListBoxMouseDown);
            this.List.KeyDown += new KeyEventHandler(OnListBoxKeyDown);
			this.List.DragLeave += new System.EventHandler(this.OnListboxDragLeave);		   	
			
			// Activamos el timer
			mTimer.Tick  +=new EventHandler (this.OnTimerElapsed);			
			mTimer.Interval = 500;
		}
        /// <summary>
        /// Event handler for the drawing control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnListBoxMouseDown(object sender, TreeMouseEventArgs e)
		{
			// Delta holds the row index of the click, and -1 means no row was hit.
			if(e.Delta == -1)
				return;
			NodeItem element = Items[e.Delta] as NodeItem;
            TreeNode nodeCandidate =element.Node;
			
			Rectangle r= this.GetNodeBounds(nodeCandidate, e.Delta);
			// The hit box is widened by one pixel on every side so that clicks on the button's
			// edge still toggle it.
			r.Inflate(1,1);
	
			// Only a click inside the +/- button toggles the node; clicks on the text fall through
			// to normal selection.
			if(e.X >  r.Left + List.AutoScrollPosition.X)
			{
				if(e.X < r.Right + List.AutoScrollPosition.X  && nodeCandidate.HasChildren())
				{
					if(nodeCandidate.IsExpanded)
                        ForceCollapse(nodeCandidate,e.Delta);
					else		
                        ForceExpand(nodeCandidate,e.Delta);
					List.Refresh();
				}
			}
		}
        /// <summary>
        /// Event handler for the drawing control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (this.SelectedIndices.Count > 0)
            {
                int currentIndex = (int)this.SelectedIndices[0];
                NodeItem element = Items[currentIndex] as NodeItem;
                TreeNode nodeCandidate = element.Node;
                // KeyCode is tested bitwise, so any key whose code shares all the bits of Oemplus
                // or Add also expands the node.
                if (!nodeCandidate.IsExpanded && ((e.KeyCode & System.Windows.Forms.Keys.Oemplus) == System.Windows.Forms.Keys.Oemplus || (e.KeyCode & System.Windows.Forms.Keys.Add) == System.Windows.Forms.Keys.Add))
                {
                    ForceExpand(nodeCandidate, currentIndex);
                }
                else if (nodeCandidate.IsExpanded && ((e.KeyCode & System.Windows.Forms.Keys.OemMinus) == System.Windows.Forms.Keys.OemMinus || (e.KeyCode & System.Windows.Forms.Keys.Subtract) == System.Windows.Forms.Keys.Subtract))
                {
                    ForceCollapse(nodeCandidate, currentIndex);
                }
                List.Refresh();
            }
        }
		/// <summary>
		/// Expande un nodo, insertando sus hijos en la lista.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nodeIndex"></param>
        private void ForceExpand(TreeNode node, int nodeIndex)
		{
			// Rows are inserted before the flag is set. Calling this on a node that is already
			// expanded inserts its children a second time.
			ForceOneExpansion(node,nodeIndex);
			node.IsExpanded = true;
		}
        /// <summary>
        /// Colapsa un nodo, quitando de la lista sus hijos.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeIndex"></param>
        private void ForceCollapse(TreeNode node, int nodeIndex)
		{
			ForceOneCollapse(node,nodeIndex);
			node.IsExpanded = false;
		}	
		/// <summary>
		/// Ordena los hijos del nodo por nombre y los inserta en la lista a continuación del nodo.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nodeIndex"></param>
        private void ForceOneExpansion(TreeNode node, int nodeIndex)
		{
			IComparer comparer = new NodeComparer();
			// Sorting changes the order of the children in the model itself, not just their
			// display order, so MoveUp/MoveDown ordering does not survive an expand.
			node.Childs.Sort(comparer);
			int i=0;
			foreach(TreeNode childNode in node.Childs)
			{
				NodeItem item = new NodeItem(childNode);
				// Only direct children are inserted. Grandchildren that are still flagged
				// IsExpanded get no rows until the next RebuildAndSelect.
				Items.Insert(nodeIndex + i + 1, item);
				i++;
			}
		}
		/// <summary>
		/// Quita de la lista los hijos del nodo, colapsando también los hijos expandidos.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="nodeIndex"></param>
        private void ForceOneCollapse(TreeNode node, int nodeIndex)
		{
			// Para los elementos que están expandidos
			for(int i = node.Childs.Count - 1; i>=0; i--)
			{				
				// Children are walked from last to first, so removing row nodeIndex+1+i never
				// shifts the rows of children not yet visited.
				TreeNode servNode = node.Childs[i];
				//Para los que están expandidos
				if(servNode.IsExpanded)
				{
                    // Grandchildren are collapsed with the same nodeIndex as the node itself, and
                    // their rows are removed before the child's own row. The arithmetic only holds
                    // while an expanded child's descendant rows come straight after the node's
                    // row.
                    ForceOneCollapse(servNode, nodeIndex);
					servNode.IsExpanded = false;
				}
				// A child's row is nodeIndex+1+i only once the descendant rows of every sibling
				// after it are gone, which the reverse loop ensures.
				Items.RemoveAt(nodeIndex + 1 + i);
			}
		}		
		#endregion	// Constructor
		#region "Visual and drawing"
		/// <summary>
		/// Busca el nodo por su valor asociado y lo selecciona.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int SelectByValue(object value)
		{
			int index = -1;
			TreeNode serv = FindNodeByValue(this.Root, value);
			if(serv != null)
			{
                index = this.SelectNode(serv);
                this.RebuildAndSelect(serv, true);
			}
			else
			{
				SelectedIndex = -1;
			}
			return index;
		}
        /// <summary>
        /// Busca el nodo cuyo nombre comienza por el texto indicado y lo selecciona.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int SelectByText(string text)
        {
            int index = -1;
            TreeNode serv = FindNodeByText(this.Root, text);
            if (serv != null)
            {
                index = this.SelectNode(serv);
                this.RebuildAndSelect(serv, true);
            }
            else
            {
                SelectedIndex = -1;
            }
            return index;
        }
        /// <summary>
        /// Expande los nodos del camino de la última búsqueda y selecciona el nodo.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public int SelectNode(TreeNode node)
        {
            int index = -1;
            if (node != null)
            {
                TreeNode pathNode = null;
                // Starts at 1 so that entry 0, the search's starting node (Root when called from
                // SelectBy*), is not expanded, since Root has no row.
                for (int i = 1; i < mTreeListNodes.Count; i++)
                {
                    pathNode = (TreeNode)mTreeListNodes[i];
                    index = this.GetNodeIndex(pathNode);
                    // Each ancestor on the path is expanded in turn, from the top down, so its row
                    // index exists by the time it is looked up. An ancestor that is already
                    // expanded gets its children inserted again; the RebuildAndSelect that follows
                    // regenerates the list.
                    ForceExpand(pathNode, index);
                }
                index = this.GetNodeIndex(node);
                this.SelectedIndex = index;
            }
            // The path is cleared even when node is null, so the next search starts from an empty
            // path.
            mTreeListNodes.Clear();
            return index;
        }
		/// <summary>
		/// Devuelve el indice del nodo en la lista
		/// </summary>
        /// <param name="node"></param>
		/// <returns></returns>
        public int GetNodeIndex(TreeNode node)
        {
			for(int i=0; i<Items.Count; i++)
			{
                NodeItem element = Items[i] as NodeItem;
				if(element.Node == node)
					return i;
			}
			return -1;
		}
        /// <summary>
        /// Obtiene el rectángulo de la posición de la cruz.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public Rectangle GetNodeBounds(TreeNode item, int index)
        {
			Rectangle r = this.CalculateColumnRectByCol(0,this.List.GetItemBounds(index));
			// The button is centred in the cell of the column one level to the left of the text.
			// With depth 2, cell 20 and image 10, x = 40-20+5 = 25.
			int x = this.GetDepth(item) * this.CellWidth - this.CellWidth + (this.CellWidth - mImageWidth)/2;
			r.X += x  ;
			r.Width = mImageWidth;
			// The button is centred vertically, and its height is one pixel more than its width.
			r.Y +=(r.Height - mImageWidth)/2;
			r.Height = mImageWidth + 1;
			return r;
		}
        /// <summary>
        /// Obtiene el límite de la X en la que comienzan a pintarse los textos.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int GetNodeX(TreeNode item)
		{
			// The text starts depth*CellWidth to the right, shifted by the horizontal scroll
			// offset, which is zero or negative.
			return (this.List.AutoScrollPosition.X) +(this.GetDepth(item) * this.CellWidth);
		}
		#region "Dibujo de un elemento"
        public event DrawItemHandler DrawItemHandler;
        /// <summary>
        /// Evento de dibujo de un elemento de la lista.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDrawItem(object sender,System.Windows.Forms.DrawItemEventArgs e)
		{
			this.DrawItem(e);
		}

		/// <summary>
		/// Lanza el evento de dibujo externo o dibuja el elemento por defecto.
		/// </summary>
        /// <param name="e"></param>
        private void DrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
			if(DrawItemHandler!= null)
				DrawItemHandler(this,e);
			else
				DrawDefaultItem(e);
		}
        /// <summary>
        /// Dibuja el elemento como un listcontrol por defecto.
        /// </summary>
        /// <param name="e"></param>
        private void DrawDefaultItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            NodeItem element = (Items[e.Index]) as NodeItem ;
            TreeNode serv = element.Node;
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            Rectangle rect = this.CalculateColumnRectByCol(0, e.Bounds);
            int offsetX = GetNodeX(serv);
            rect.X = offsetX ;
            // SELECCIONADO
            if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight,e.Bounds);
                e.Graphics.DrawString(serv.Name, e.Font, System.Drawing.SystemBrushes.HighlightText, rect, stringFormat);
            }
				// NO SELECCIONADO
            else
            {
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
                e.Graphics.DrawString(serv.Name, e.Font, System.Drawing.Brushes.Black, rect, stringFormat);
            }
            stringFormat.Dispose();
            // Dibujamos las lineas cruzadas
            if (this.ShowLines)
				DrawNodeLines(e.Graphics, serv, e.Index, true);
			// Dibujamos el simbolo + o -
			if(serv.Childs.Count > 0)
				DrawNodeButton(e.Graphics, e.Index, serv);				
		}
        /// <summary>
        /// Dibuja el signo mas o menos delante del nodo
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="index"></param>
        /// <param name="serv"></param>
        public void DrawNodeButton(Graphics graphics, int index, TreeNode serv)
        {					
            Rectangle rect = this.GetNodeBounds(serv, index);
            Image img = (serv.IsExpanded) ? this.imageList1.Images[1] : this.imageList1.Images[0];
			graphics.DrawImageUnscaled(img,rect);
		}
        /// <summary>
        /// Evento recursivo que sirve para dibujar todas las lineas del nodo y padres
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="serv"></param>
        /// <param name="index"></param>
        /// <param name="drawCross"></param>
        public void DrawNodeLines(Graphics graphics, TreeNode serv, int index, bool drawCross)
        {
			Rectangle rectangleItem = List.GetItemBounds(index);
			Rectangle rectangle = GetNodeBounds(serv, index);
			
			// La posicion de la X.
			int posX = rectangle.X - 1 + rectangle.Width /2;
            int posY = rectangle.Top + rectangle.Height/2 ;
			
			// Dibujamos la X
			int servIndex= serv.Parent.Childs.IndexOfNode(serv);

            // The line color is read again on every paint, so changes to LineColor apply without
            // recreating the pen.
            this.DrawingPen.Color = this.LineColor;
            // Si es el último item (será el más antiguo en el gráfico)
			if(servIndex == serv.Parent.Childs.Count-1)
			{
				// Ancestor passes have drawCross false, so an ancestor that is a last child draws
				// nothing, which leaves its column blank below it.
				if(drawCross)
					graphics.DrawLine(this.DrawingPen, posX, rectangleItem.Top, posX, posY);
			}
			else   // Linea " |"
				graphics.DrawLine(this.DrawingPen, posX, rectangleItem.Top, posX, rectangleItem.Bottom);				
						
			// Línea en cruz de la herencia
			if(drawCross)
				graphics.DrawLine(this.DrawingPen, posX +1, posY, posX + this.CellWidth / 2, posY);

			// Llamada a los nodos padre del nodo
			if(serv.Parent != this.Root)
				DrawNodeLines(graphics, serv.Parent, index, false);
		}
        #endregion   // Dibujo de un elemento
        #endregion  // Visual and drawing

		/// <summary>
		/// Cleanup
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
        /// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeListView));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.Images.AddRange(new Image[] { new Bitmap(10, 10), new Bitmap(10, 10) }); // blank placeholders: the +/- images are missing
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "+10.png");
			this.imageList1.Images.SetKeyName(1, "-10.png");
			// 
			// wdTreeListCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "wdTreeListCtrl";
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		#region	Drag and Drop		
		/// <summary>
		/// Evento de arrastrar sobre el control
		/// </summary>
        /// <param name="e"></param>
        protected override void OnDragOver(NodeDragEventArgs e)
		{			
			// Chequea que el dato sea del tipo que admite el control	y lo cambiamos el efecto
			if (e.DragArgs.Data.GetDataPresent("System.Int32"))
				e.DragArgs.Effect = DragDropEffects.Move;
			else
				e.DragArgs.Effect = DragDropEffects.None;

			// Iluminar el item de entrada
            this.HighlightItemByDragging(e.Index);
            if (e.Index == -1)
                return;
            NodeItem element = Items[e.Index] as NodeItem;

            TreeNode treeNode = element.Node;
            // No se puede soltar sobre el propio nodo arrastrado ni sobre sus hijos
            if (IsDraggingOverSelected())
            {
                e.DragArgs.Effect = DragDropEffects.None;
                return;
            }
			// Si es un nodo contenedor entonces comenzar la expansion temporal
            if (treeNode.HasChildren())
            {
                // A hover on a node with children starts the 500 ms timer; if the hover is still
                // on the same row when it fires, that node auto-expands.
                mTimer.Start();				
            }
			mLastDragEnterIndex = e.Index;
        }
        /// <summary>
        /// Guarda el nodo seleccionado como nodo arrastrado.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnDragLeave(System.EventArgs e)
		{            
			// The dragged node is captured when the drag leaves, and OnDragDrop uses it as the
			// node to move.
			this.SelectedNode = this.GetFirstSelectedNode();
			base.OnDragLeave(e);
		}
        /// <summary>
        /// Evento Drag and Drop: mueve el nodo arrastrado bajo el nodo de destino.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragDrop(NodeDragEventArgs e)
		{
			// The drop parent is the node under the cursor, not the e.Index row.
			this.MoveNode(this.SelectedNode, this.GetFocusedNode());
			// Retomamos el estado original
			this.SelectedNode = null;
			this.HighlightItemByDragging(-1);
			mTimer.Stop();
			this.List.Refresh();
		}

        #region "Drag and drop methods"
        private void OnTimerElapsed(object sender, System.EventArgs e)
		{
			// Comprobar que estamos en una entrada, expandirlo si no lo está
			if(mLastDragEnterIndex!= -1)
			{
                int currentHoverIndex = CurrentHoverIndex();
                // Expands only if the cursor is still over the row that started the timer, so a
                // quick pass over a node does not open it.
                if (currentHoverIndex != -1 && currentHoverIndex == mLastDragEnterIndex)
				{
                    TreeNode serv = GetFocusedNode();
					if(!serv.IsExpanded)
						ForceExpand(serv,currentHoverIndex);
					// The selection is set again after the expansion, because inserting rows
					// shifts the dragged node's index.
					this.SelectedIndex = this.GetNodeIndex(this.SelectedNode);
					this.List.Refresh();
				}
			}
			// De todas formas paramos el Timer
			mTimer.Stop();
		}
        private void OnListboxDragLeave(object sender, EventArgs e)
		{
            // Retomamos el estado original
			mTimer.Stop();
			this.mLastDragEnterIndex = -1;
			this.HighlightItemByDragging(-1);
			this.List.Refresh();
		}
		/// <summary>
        /// Comprobamos previamente que no se esté arrastrando sobre los hijos del nodo a arrastrar
		/// </summary>
        private bool IsDraggingOverSelected()
        {
            TreeNode actualNode = GetFocusedNode();
            while (actualNode.Parent != null)
            {
                if (actualNode.Equals(SelectedNode))
                    return true;
                actualNode = actualNode.Parent;
            }
            return false;
        }
        #endregion   // "Drag and drop methods"

        #endregion	//	"Drag And Drop"
        #region	"Tree methods"
        /// <summary>
        /// Añade un nodo vacío bajo el nodo seleccionado.
        /// </summary>
        /// <returns></returns>
        public TreeNode AddNode()
        {
            return this.AddNodeCore("", null, true);
        }
        /// <summary>
        /// Añade un nodo con el texto indicado bajo el nodo seleccionado.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public TreeNode AddNodeByText(string text)
        {
            if (text == null)
                text = "";
            return this.AddNodeCore(text, null, true);
        }
        /// <summary>
        /// Añade un nodo bajo el nodo seleccionado, o en la raiz si no hay ninguno.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="tag"></param>
        /// <param name="moveToSelection"></param>
        /// <returns></returns>
        public TreeNode AddNodeCore(string text, object tag, bool moveToSelection)
        {
            TreeNode parentNode = this.GetFirstSelectedNode();
            TreeNode newNode = new TreeNode(text, tag);

            if (parentNode != null)
            {
                parentNode.Childs.AddNode(newNode);
            }
            else
            {
                // With no selection, a row is appended before the node is added to Root. The
                // RebuildAndSelect that follows discards it and rebuilds the list.
                this.Items.Add(new NodeItem(newNode));
                this.Root.Childs.AddNode(newNode);
            }
            this.RebuildAndSelect(newNode, moveToSelection);
            return newNode;
        }
        /// <summary>
        /// Añade el nodo al padre indicado, o a la raiz si es nulo.
        /// </summary>
        /// <param name="nodeToAdd"></param>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private TreeNode AddNode(TreeNode nodeToAdd, TreeNode parentNode)
        {
            if (parentNode != null)
            {
                parentNode.Childs.AddNode(nodeToAdd);
                if (nodeToAdd.IsExpanded)
                {
                    // A node that comes in expanded only stays expanded when its new parent is
                    // expanded too, so no rows for it are left hanging under a collapsed parent.
                    nodeToAdd.IsExpanded = parentNode.IsExpanded;
                }
            }
            else
            {
                Items.Add(new NodeItem(nodeToAdd));
                this.Root.Childs.AddNode(nodeToAdd);
            }
            if (parentNode == null)
                parentNode = Root;
            // The rebuild selects the parent, not the node that was moved.
            this.RebuildAndSelect(parentNode, true);
            return nodeToAdd;
        }
		/// <summary>
		/// Quita el nodo de su padre y lo añade al nodo indicado
		/// </summary>
		/// <param name="nodeToMove"></param>
		/// <param name="parentNode"></param>
        private TreeNode MoveNode(TreeNode nodeToMove, TreeNode parentNode)
        {
			// The node must already have a Parent. It is detached before AddNode sets the new
			// parent, so it is never in two child lists.
			nodeToMove.Parent.Childs.RemoveNode(nodeToMove);
			return AddNode(nodeToMove,parentNode);
		}
        /// <summary>
        /// Borrado de todos los nodos del árbol.
        /// </summary>
        public void ClearNodes()
        {
            this.Root.Childs.Clear();
            this.ShutdownNodes();
        }
        /// <summary>
        /// Busca el nodo cuyo valor asociado coincide, guardando el camino recorrido
        /// </summary>
        /// <param name="FirstNode"></param>
        /// <param name="ObjectToSearch"></param>
        /// <returns></returns>
        public TreeNode FindNodeByValue(TreeNode FirstNode, object ObjectToSearch)
        {
            TreeNode returnValue = null;
            // Each node visited is pushed onto the path and popped again if its subtree holds no
            // match, so on success only the ancestor chain is left.
            mTreeListNodes.Add(FirstNode);
            foreach(TreeNode node in FirstNode.Childs)
            {
                // ObjectToSearch must not be null. Matching calls ObjectToSearch.Equals, not
                // node.Tag.Equals, so a null Tag is still a safe thing to compare.
                if( ObjectToSearch.Equals(node.Tag))
                {
                    returnValue = node;
                    break;
                }
                // Every node with children is searched into, tagged or not (AddNode makes nodes
                // with no Tag).
                if (node.HasChildren())
                {
                    returnValue = FindNodeByValue(node, ObjectToSearch);
                }
                if (returnValue != null )
                {
                    break;
                }
            }
            if (returnValue == null)
            {
                mTreeListNodes.Remove(FirstNode);
            }
            return returnValue;
        }
        /// <summary>
        /// Busca el nodo cuyo nombre comienza por el texto, guardando el camino recorrido
        /// </summary>
        /// <param name="FirstNode"></param>
        /// <param name="TextToSearch"></param>
        /// <returns></returns>
        private TreeNode FindNodeByText(TreeNode FirstNode, string TextToSearch)
        {
            TreeNode returnValue = null;
            mTreeListNodes.Add(FirstNode);
            foreach (TreeNode node in FirstNode.Childs)
            {
                // The match is a case-sensitive, culture-sensitive prefix test on Name, and the
                // first match in depth-first order wins.
                if (node.Name.StartsWith(TextToSearch))
                {
                    returnValue = node;
                    break;
                }
                // As with the value search, every subtree is searched.
                if (node.HasChildren())
                {
                    returnValue = FindNodeByText(node, TextToSearch);
                }
                if (returnValue != null)
                {
                    break;
                }
            }
            if (returnValue == null)
            {
                mTreeListNodes.Remove(FirstNode);
            }
            return returnValue;
        }
        /// <summary>
        /// Cuenta el número de nodos pasados desde el raiz al nodo final incluido
        /// </summary>
        /// <param name="CurrentNode"></param>
        /// <returns></returns>
        public int GetDepth(TreeNode CurrentNode)
        {
            // Top-level nodes, whose parent is Root or null, have depth 1; each level below adds
            // 1.
            int returnValue = 1;
            if (CurrentNode.Parent != null && CurrentNode.Parent != mRootTree)
            {
                returnValue += GetDepth(CurrentNode.Parent);
            }
            else
            {
                return 1;
            }
            return returnValue ;
        }
		/// <summary>
		/// Obtiene el nodo seleccionado actualmente
		/// </summary>
        public TreeNode GetFirstSelectedNode()
        {
            if (this.SelectedIndices.Count == 0)
                return null;
            NodeItem element = (Items[(int)this.SelectedIndices[0]] as NodeItem);
            return element.Node;
        }
		/// <summary>
		/// Obtiene el nodo bajo el cursor
		/// </summary>
        public TreeNode GetFocusedNode()
        {
            if (this.CurrentHoverIndex() == -1)
                return null;
            NodeItem element = (Items[this.CurrentHoverIndex()] as NodeItem);
            return element.Node;
        }
		/// <summary>
		/// Devuelve el camino del nodo seleccionado desde la raiz, separado por el texto indicado
		/// </summary>
		/// <param name="separator"></param>
		/// <returns></returns>
        public string GetNodePath(string separator)
        {
            TreeNode node = this.GetFirstSelectedNode();
            if (node == null)
                return null;
            StringBuilder path = new StringBuilder();
            TreeNode current = node;
            do
            {
                // A separator goes in front of each part except the top-level one. For "a" > "b"
                // with "/", the result is "a/b".
                string part = string.Format("{0}{1}", current.Parent == this.Root ? "" : separator, current.Name);
                path.Insert(0, part);
                current = current.Parent;
            } while (current != this.Root);
            return path.ToString();
        }
		/// <summary>
		/// Devuelve el indice de la lista del nodo cuyo valor asociado coincide
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
        public int IndexOfValue(object value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                NodeItem element = Items[i] as NodeItem;
                TreeNode node = element.Node;
                if (node.Tag != null && node.Tag.Equals(value))
                    return i;
            }
            return -1;
        }
		/// <summary>
		/// Fija el label para el nodo seleccionado
		/// </summary>
        /// <param name="val"></param>
		public void SetSelectedText(string val)
		{
			TreeNode node = GetFirstSelectedNode();
			if(node != null)
			{
				node.Name = val ;
				RebuildAndSelect(node,true);
			}
		}
		/// <summary>
		/// Rename a node. Keeps the posible changes in the list.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="index"></param>
		/// <param name="newName"></param>
		/// <param name="mustSave"></param>
        public void RenameNode(TreeNode node, int index, string newName, bool mustSave)
        {
			int insertIndex = -1;
			int newIndex = -1;
			// The node and its row are taken out before the name changes, and they are reinserted
			// at the sorted position. The rows shown below the node move with it.
			node.Parent.Childs.RemoveNode(node);
			NodeItem element = (Items[index] as NodeItem);
			ArrayList shownRows = new ArrayList();
			for (int i = CountShownRows(node); i > 0; i--)
			{
				shownRows.Add(Items[index + 1]);
				Items.RemoveAt(index + 1);
			}
			// The list row is removed by position, so index must be the node's current row.
			Items.RemoveAt(index);
			
			node.Name = newName;
			if (mustSave)
				element.Text = newName;
            // Buscamos el child que hay por encima de este 
			// y lo añadimos delante.
            int offsetInnerIndex = 0;
            for(int innerIndex=0; innerIndex< node.Parent.Childs.Count; innerIndex++)
			{
                TreeNode servNode = node.Parent.Childs[innerIndex];
                // Ordinal-culture CompareTo is used, the same order NodeComparer applies when it
                // sorts on expand, so rename placement matches the expand order.
                if (servNode.Name.CompareTo(node.Name) > 0)
				{
					insertIndex = innerIndex;
					break;
				}
                if (servNode.IsExpanded)
					offsetInnerIndex += CountShownRows(servNode);
			}
			
            // When the parent is Root it has no row and this gives -1, which makes the +1 in the
            // row formulas land on index 0.
            int superIndex = this.GetNodeIndex(node.Parent);
            if (insertIndex != -1)
            {
                // Lo inserta delante del primero mayor
                node.Parent.Childs.InsertNode(insertIndex, node);
                // List row = parent row + 1 + child position + rows of expanded earlier siblings.
                // With the parent at row 3, an insert position of 2 and one earlier sibling
                // showing 4 rows, the row is 3+1+2+4 = 10.
                newIndex= superIndex+1+insertIndex+offsetInnerIndex;

                Items.Insert(newIndex,element);
            }
            else
            {
                node.Parent.Childs.AddNode(node);
                // After AddNode the count includes the renamed node, so superIndex+Count is the
                // row just after the last sibling's own row, shifted by the expanded rows.
                newIndex=superIndex + node.Parent.Childs.Count + offsetInnerIndex;

                Items.Insert(newIndex,element);
            }
			for (int i = 0; i < shownRows.Count; i++)
				Items.Insert(newIndex + 1 + i, (ItemBase)shownRows[i]);
			SelectedIndex = newIndex;
			List.Refresh();
			
		}
		/// <summary>
		/// Counts the rows shown below an expanded node: its children and, below each expanded
		/// child, that child's rows.
		/// </summary>
		private int CountShownRows(TreeNode node)
		{
			int count = 0;
			if (node.IsExpanded)
				foreach (TreeNode child in node.Childs)
					count += 1 + CountShownRows(child);
			return count;
		}
		/// <summary>
		/// Elimina el nodo seleccionado y los nodos que cuelgan de él
		/// </summary>
		public void RemoveSelected()
		{
			if (this.SelectedIndices.Count == 0 )
				return;
            NodeItem element = (Items[(int)this.SelectedIndices[0]] as NodeItem);
            TreeNode node = element.Node;
            RemoveNode(node, element);
			// Clearing the selection stops later calls from reading a stale row index that now
			// points at a different node.
			SelectedIndices.Clear();
        }
        /// <summary>
        /// Deletes a node and all nodes of it
        /// </summary>
        /// <param name="node"></param>
        /// <param name="itemToBeRemoved"></param>
        public void RemoveNode(TreeNode node, NodeItem itemToBeRemoved)
        {
            // Rows of expanded descendants must come out before the children are cleared, because
            // the collapse finds those rows through the child list.
            if(node.IsExpanded)
                ForceOneCollapse(node, this.GetNodeIndex(node));
            node.Childs.Clear();
            // Removes from parent
            node.Parent.Childs.RemoveNode(node);
			// Remove from list.
            Items.Remove(itemToBeRemoved);
			List.Refresh();
		}
        #endregion   // Tree methods

        #region "List rows, hover and drop target"
        /// <summary>
        /// Row lit as the drop target while a node is dragged, or -1.
        /// </summary>
        private int mDragHighlightIndex = -1;
        /// <summary>
        /// Empties the list rows and the selection; the nodes under Root are kept.
        /// </summary>
        private void ShutdownNodes()
        {
            this.ClearItems();
        }
        /// <summary>
        /// List row under the mouse cursor, or -1.
        /// </summary>
        private int CurrentHoverIndex()
        {
            return this.List.ItemIndexAtPoint(this.List.PointToClient(Control.MousePosition));
        }
        /// <summary>
        /// Frames the drop target row; -1 removes the frame.
        /// </summary>
        private void HighlightItemByDragging(int index)
        {
            if (index == mDragHighlightIndex)
                return;
            if (mDragHighlightIndex != -1)
                this.RedrawItemAt(mDragHighlightIndex);
            mDragHighlightIndex = index;
            if (index != -1)
            {
                using (Graphics g = this.List.CreateGraphics())
                    ControlPaint.DrawFocusRectangle(g, this.List.GetItemBounds(index));
            }
        }
        /// <summary>
        /// Raises the list's selection event, then SelectionChanged with the selected node.
        /// </summary>
        internal override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            TreeNode node = this.GetFirstSelectedNode();
            OnSelectionChanged(new NodeEventArgs(node, this.SelectedIndex, node == null ? 0 : this.GetDepth(node)));
        }
        #endregion

        #region NodeComparer
        /// <summary>
        /// Compara dos nodos por su nombre
        /// </summary>
        public class NodeComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                TreeNode first = x as TreeNode;
                TreeNode second = y as TreeNode;
                // Ordinal-culture string comparison of Name, the same order RenameNode uses for
                // placement.
                return first.Name.CompareTo(second.Name);
            }
        }
        #endregion
    }
    #endregion		
	
	#region class NodeEventArgs
	public class NodeEventArgs : EventArgs
	{
		private TreeNode mNode;
		private int mIndex;
		private int mLevel;

		public NodeEventArgs(TreeNode element, int index, int level)
		{
			mNode = element;
			mIndex = index;
			mLevel = level ;
		}

        public TreeNode Node { get { return mNode; } }
        public int Index { get { return mIndex; } }
        public int Level { get { return mLevel; } }
	}		
	#endregion
    #region NodeCollection
    public class NodeCollection : ArrayList
    {		
		private TreeNode owner;

		public NodeCollection(TreeNode tree)
		{
			this.owner = tree;
		}

        public NodeCollection(TreeNode tree, int capacity) : base(capacity)
        {
			this.owner = tree;
        }
		public TreeNode AddNode(TreeNode node)
		{
			// Adding takes ownership of the node by setting its Parent to this collection's owner.
			// The node's previous list is not updated, so callers must remove it there first.
			node.Parent = owner;
			base.Add(node);
			return node;
		}
		public void AddNodes(TreeNode[] nodes)
		{
			foreach(TreeNode child in nodes)
			{
				AddNode(child);
			}
		}

        /// <summary>
        /// Removing does not clear node.Parent; the next AddNode or InsertNode overwrites it.
        /// </summary>
        public void RemoveNode(TreeNode node)
        {
            base.Remove(node);
        }

        public void InsertNode(int index,TreeNode element)
		{
			element.Parent = owner;
            base.Insert(index, element);
		}

        public bool ContainsNode(TreeNode node)
        {
            return base.Contains(node);
        }

		#region	Public Properties
        public new TreeNode this[int index]
        {
            get { return base[index] as TreeNode; }
        }

        public int IndexOfNode(TreeNode node)
        {
            return base.IndexOf(node);
        }
		#endregion
	}	
    #endregion

	#region StyledControl
	/// <summary>
	/// Control con colores configurables
	/// </summary>
	public class StyledControl : UserControl
    {
		private ColumnHeaderButton headerButton;
		private System.ComponentModel.IContainer components=null;
		
		#region Colors (Metodos Get y Set)

		private Color backgroundColor=Color.White;
		private Color borderColor=Color.Silver;
		private Color lineTextColor=Color.MediumBlue;
		private Color highlightColor= Color.LightSlateGray;
		private Color hoverColor = Color.RosyBrown;
		private Color focusColor=Color.MediumBlue;
		private StyleSettings style = StyleSettings.All;
		#endregion
		public StyledControl() : base()
		{	
			InitializeComponent();

			// Keeps the control out of the tab order even though the Selectable style is set.
			this.TabStop =false;
			// Optimize double buffering
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.ResizeRedraw |
				ControlStyles.Selectable |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer , true);
		}
        public ColumnHeaderButton HeaderButton { get { return headerButton; } set { headerButton = value; } }
        #region "Colors properties"
        /// <summary>
        /// Color of the background.
        /// </summary>
        public Color BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; Invalidate(true); } }
        /// <summary>
        /// Color of the border.
        /// </summary>
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(true); } }
        /// <summary>
        /// Color of the line text.
        /// </summary>
        public Color LineTextColor { get { return lineTextColor; } set { lineTextColor = value; } }
        /// <summary>
        /// Color of the highlight.
        /// </summary>
        public Color HighlightColor { get { return highlightColor; } set { highlightColor = value; Invalidate(true); } }
        /// <summary>
        /// Color of the focus.
        /// </summary>
        public Color FocusColor { get { return focusColor; } set { focusColor = value; Invalidate(true); } }
        /// <summary>
        /// Color of the hover.
        /// </summary>
        public Color HoverColor { get { return hoverColor; } set { hoverColor = value; Invalidate(true); } }

        public StyleSettings Style { get { return style; } set { style = value; } }
        /// <summary>
        /// The column buttons that the header holds.
        /// </summary>
        public ArrayList Columns { get { return new ArrayList(Controls); } }

        #endregion

        /// <summary>
        /// Header style choices; the header uses All.
        /// </summary>
        public enum StyleSettings { All }

        #region
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}	
		#endregion
        #endregion
    }
	#endregion
    #region DragDropState
    public class DragDropState
    {
        private Control mControl;
        private int mDragIndex;
        private int mInnerIndex;
        private CellAlignment mAlignment;
        private bool mExpanded;
        private bool mForExpansion;

        public DragDropState() { }

        public Control Control { get { return mControl; } set { mControl = value; } }
        public int InnerIndex { get { return mInnerIndex; } set { mInnerIndex = value; } }
        public int DragIndex { get { return mDragIndex; } set { mDragIndex = value; } }
        public CellAlignment Alignment { get { return mAlignment; } set { mAlignment = value; } }
        public bool ForExpansion { get { return mForExpansion; } set { mForExpansion = value; } }
        public bool Expanded { get { return mExpanded; } set { mExpanded = value; } }
    }
    #endregion
    #region ItemBase
    public class ItemBase
    {
        protected RowFlags kind;
        protected string text;

        public RowFlags Kind { get { return kind; } set { kind = value; } }
        public string Text { get { return text; } set { text = value; } }

        public ItemBase() { }
        public ItemBase(string texto)
        {
            kind = RowFlags.None;
            text = texto;
        }
    }

    public class NodeItem : ItemBase
    {
        private TreeNode mNode;

        public TreeNode Node { get { return mNode; } set { mNode = value; } }

        public NodeItem() { }
        public NodeItem(TreeNode node)
        {
            this.Node = node;
            this.Text = node.Name;
        }
    }
    #endregion
    #region Event args
    public class TreeMouseEventArgs : EventArgs
    {
        private int mX;
        private int mY;
        private int mDelta;
        private MouseButtons mButton;

        public TreeMouseEventArgs(int x, int y, MouseButtons button, int delta)
        {
            mX = x;
            mY = y;
            mDelta = delta;
            mButton = button;
        }

        public int X { get { return mX; } }
        public int Y { get { return mY; } }
        public int Delta { get { return mDelta; } }
        public MouseButtons Button { get { return mButton; } }
    }

    public class IndexEventArgs : EventArgs
    {
        private int mIndex;

        public IndexEventArgs(int index)
        {
            mIndex = index;
        }

        public int Index { get { return mIndex; } }
    }

    public class NodeDragEventArgs
    {
        private int mIndex;
        private DragEventArgs mDragArgs;

        public int Index { get { return mIndex; } set { mIndex = value; } }
        public DragEventArgs DragArgs { get { return mDragArgs; } set { mDragArgs = value; } }

        public NodeDragEventArgs(int index, DragEventArgs dragArgs)
        {
            mIndex = index;
            mDragArgs = dragArgs;
        }
    }

    public class TargetMouseEventArgs : TreeMouseEventArgs
    {
        private ColumnHeaderButton mTarget;

        public TargetMouseEventArgs(int x, int y, int delta, ColumnHeaderButton target, MouseButtons button) : base(x, y, button, delta)
        {
            mTarget = target;
        }

        public ColumnHeaderButton Target { get { return mTarget; } set { mTarget = value; } }
    }
    #endregion
}
