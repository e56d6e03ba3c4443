/*
 * Edits a category hierarchy held in a CategorySelection's Category table. Each tree node's Tag
 * holds its AccountRow, and every tree change is copied into that row. LoadCategories must run
 * first: it stores the data set and binds the tree. After that, selection changes set currentItem,
 * which renaming, deleting and the button states all read. Indent and outdent move the node in the
 * tree first, then copy the new parent's Id into the row's ParentId, with -1 meaning top level.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace torveTec.PFO2
{
	[Designer(typeof(CategoryManagerControl.CategoryManagerControlDesigner))]
    public partial class CategoryManagerControl : System.Windows.Forms.UserControl
    {
		private CategorySelection categoryData;
		private bool showBorder = true;
		private Color borderColor = Color.MidnightBlue;		
		
    	#region Events
	    /// <summary>
	    /// Enter commits the rename and refreshes the list so the node shows its new name. Marking
	    /// the key handled keeps the carriage return out of the text box.
	    /// </summary>
	    private void OnEditKeyPress(object sender, KeyPressEventArgs e) {	
	    	if (e.KeyChar == '\r') 
	    	{
	    		this.CommitEdit();
	    		this.categoryTree.arListBox.Refresh();
	    		e.Handled = true;
	    	}
	    }
	    private void OnEditLeave(object sender, EventArgs e) {
	    	this.CommitEdit();
	    }
	    /// <summary>
	    /// Copies the selected node's name into the edit box and its path into the label, then
	    /// records the node as currentItem for the edit box, Delete and UpdateButtons.
	    /// </summary>
	    private void OnTreeSelectionChanged(object sender, EventArgs e) {
	    	App.Drawing.TreeNode selected = this.Tree.GetFirstSelectedNode();
	    	if ((object)selected != null) {
	    		this.tbEdit.Text = selected.Name;
	    		this.lblPath.Text = this.Tree.GetNodePath(" : ");
	    	} else {
	    		lblPath.Text = "";
	    	}
	    	this.currentItem = selected;
	    	UpdateButtons();
	    }
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			UpdateButtons();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if (this.ShowBorder) {
				Rectangle rcHost = this.ClientRectangle;
				// DrawRectangle covers Width + 1 pixels, so shrinking by one keeps the right and
				// bottom edges visible: a 370 by 208 client area gets a 369 by 207 rectangle
				// spanning pixels 0 to 369 across.
				rcHost.Width-=1;
				rcHost.Height-=1;
				Pen p = new Pen(this.BorderColor);
				e.Graphics.DrawRectangle(p, rcHost);
				p.Dispose();
			}			
		}
	    #endregion	    
	    #region Operations
    	/// <summary>
    	/// Writes to the row only when the text differs, then ends the row edit and renames the
    	/// tree node to match. With no current item it does nothing.
    	/// </summary>
    	private void CommitEdit() {
	    	if ((object)currentItem != null) {
	    		CategorySelection.AccountRow drEdit = currentItem.Tag as CategorySelection.AccountRow;
	    		if (drEdit.Name!=tbEdit.Text) {
	    			drEdit.Name = tbEdit.Text;
	    			drEdit.EndEdit();
	    			currentItem.Name = tbEdit.Text;
	    		}
	    	}
	    }	
    	private void OnAddClick(object sender, EventArgs e) {
    		CategoryEditForm dialog = new CategoryEditForm();
    		Point location = this.PointToScreen(editPanel.Location);
    		dialog.Location = location;
    		if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// The new row goes under the selected category with that row's Id as ParentId, or
				// to top level with -1 when nothing is selected. It joins the table before the
				// tree node that carries it as Tag.
				CategorySelection.AccountRow row = categoryData.Category.NewCategoryRow();
    			row.Name = dialog.Name;
    			App.Drawing.TreeNode selected = this.Tree.GetFirstSelectedNode();
				new App.Drawing.TreeNode(row.Name);
    			if ((object)selected == null) {
    				row.ParentId = -1;
    			}
    			else {
					CategorySelection.AccountRow parentRow = selected.Tag as CategorySelection.AccountRow;
    				row.ParentId = parentRow.Id;
    			}
    			row.EndEdit();
    			categoryData.Category.Rows.Add(row);
    			this.Tree.AddNodeCore(row.Name, row, true);
    			UpdateButtons();
    		}
    	}
	    private void OnMakeSubClick(object sender, EventArgs e) {
	    	// Indent returns the moved node, or null when it could not move; after a move the
	    	// node's parent row supplies the new ParentId.
	    	App.Drawing.TreeNode item = this.Tree.Indent();
	    	if ((object)item != null) {
	    		CategorySelection.AccountRow row = item.Tag as CategorySelection.AccountRow;
	    		CategorySelection.AccountRow parentRow = item.Parent.Tag as CategorySelection.AccountRow;
 	    		row.ParentId = parentRow.Id;
	    		row.EndEdit();
	    	}
	    }
	    private void OnPromoteClick(object sender, EventArgs e) {
	    	App.Drawing.TreeNode item = this.Tree.Outdent();
	    	if ((object)item != null) {
	    		CategorySelection.AccountRow row = item.Tag as CategorySelection.AccountRow;
	    		CategorySelection.AccountRow parentRow = item.Parent.Tag as CategorySelection.AccountRow;
	    		// When the outdented node now sits at top level its parent's Tag is not an
	    		// AccountRow, so the cast gives null and ParentId becomes -1.
	    		row.ParentId = parentRow == null ? -1 : parentRow.Id;
	    		row.EndEdit();
	    	}
	    }
	    private void OnIndentRequested(object sender, EventArgs e) {
	    	OnMakeSubClick(sender, e);
	    }
	    private void OnOutdentRequested(object sender, EventArgs e) {
	    	OnPromoteClick(sender, e);
	    }
	    #endregion	    
	    #region Methods
		public CategoryManagerControl() {
			InitializeComponent();
			this.Tree.SelectionChanged += new App.Drawing.StateChangedHandler(this.OnTreeSelectionChanged);
			this.tbEdit.KeyPress += new KeyPressEventHandler(this.OnEditKeyPress);
			this.tbEdit.Leave += new EventHandler(this.OnEditLeave);
			this.btnAdd.Click += new EventHandler(this.OnAddClick);
			this.btnDelete.Click += new EventHandler(this.OnDeleteClick);
			this.btnMakeSub.Click += new EventHandler(this.OnMakeSubClick);
			this.btnPromote.Click += new EventHandler(this.OnPromoteClick);
			// Up and Down only reorder tree nodes; no row field changes.
			this.btnUp.Click += delegate { this.Tree.MoveUp(); };
			this.btnDown.Click += delegate { this.Tree.MoveDown(); };
		}
		/// <summary>
		/// The name box and Delete are usable only while a category is selected.
		/// </summary>
		private void UpdateButtons() {
			this.tbEdit.Visible = this.btnDelete.Enabled = (object)this.currentItem != null;
		}
		/// <summary>
		/// Deletes the selected category together with its sub categories.
		/// </summary>
		private void OnDeleteClick(object sender, EventArgs e) {
			// Delete is enabled only while currentItem is set, so it is non-null here. Rows are
			// removed before the tree node because DeleteRows walks the node's children.
			this.DeleteRows(this.currentItem);
			this.Tree.RemoveSelected();
			this.currentItem = null;
			this.lblPath.Text = "";
			UpdateButtons();
		}
		private void DeleteRows(App.Drawing.TreeNode item) {
			// Children are deleted before their parent, so the whole branch goes, deepest rows
			// first.
			foreach (App.Drawing.TreeNode child in item.Childs) {
				this.DeleteRows(child);
			}
			((CategorySelection.AccountRow)item.Tag).Delete();
		}
	    /// <summary>
	    /// Allows user to manage categories
	    /// </summary>
	    /// <param name="data"></param>
	    internal void LoadCategories(ref CategorySelection data) {
	    	// Clears the selection so no node from earlier data is edited or deleted.
	    	categoryData = data;
	    	currentItem = null;
	    	categoryTree.BindLedger(ref data);
    	}
    	#endregion
    	
		private int MeasureItemWidth(App.Drawing.TreeNode item) {
			int width = this.categoryTree.arListBox.ClientSize.Width;
			Graphics graphics = this.categoryTree.arListBox.CreateGraphics();
			try 
			{
				// The result is the text width plus 26: a name measuring 50 pixels gives 76.
				int textWidth = (int)graphics.MeasureString(item.Name, this.categoryTree.arListBox.Font).Width + 6;
				width = 20 + textWidth;
			}
			finally 
			{
				graphics.Dispose();
			}
			return width;
		}

		public class CategoryManagerControlDesigner : ControlDesigner {
			/// <summary>
			/// Hides these three properties from the designer's property grid.
			/// </summary>
			protected override void PostFilterProperties (IDictionary properties) {
				properties.Remove ("BorderStyle");
				properties.Remove ("BackgroundImage");
				properties.Remove ("BackgroundImageLayout");
				base.PostFilterProperties (properties);
			}
		}
		
		/// <summary>
		/// The selected tree node, or null when nothing is selected; cleared on delete and on load.
		/// </summary>
		App.Drawing.TreeNode currentItem = null;
    }
}
