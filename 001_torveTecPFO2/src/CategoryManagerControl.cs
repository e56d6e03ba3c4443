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
	    private void OnEditKeyPress(object sender, KeyPressEventArgs e) {	
	    	if (e.KeyChar == '\r') 
	    	{
	    		this.CommitEdit();
	    		this.categoryTree.Host.Refresh();
	    		e.Handled = true;
	    	}
	    }
	    private void OnEditLeave(object sender, EventArgs e) {
	    	this.CommitEdit();
	    }
	    private void OnTreeSelectionChanged(object sender, EventArgs e) {
	    	global::Support.TreeItem selected = this.Tree.SelectedItem;
	    	if ((object)selected != null) {
	    		this.tbEdit.Text = selected.Text;
	    		this.lblPath.Text = this.Tree.GetPath(" : ");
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
				rcHost.Width-=1;
				rcHost.Height-=1;
				Pen p = new Pen(this.BorderColor);
				e.Graphics.DrawRectangle(p, rcHost);
				p.Dispose();
			}			
		}
	    #endregion	    
	    #region Operations
    	private void CommitEdit() {
	    	if ((object)currentItem != null) {
	    		CategorySelection.AccountRow drEdit = currentItem.Tag as CategorySelection.AccountRow;
	    		if (drEdit.Name!=tbEdit.Text) {
	    			drEdit.Name = tbEdit.Text;
	    			drEdit.EndEdit();
	    			currentItem.Text = tbEdit.Text;
	    		}
	    	}
	    }	
    	private void OnAddClick(object sender, EventArgs e) {
    		CategoryEditForm dialog = new CategoryEditForm();
    		Point location = this.PointToScreen(editPanel.Location);
    		dialog.Location = location;
    		if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				CategorySelection.AccountRow row = categoryData.Accounts.NewAccountRow();
    			row.Name = dialog.Name;
    			global::Support.TreeItem selected = this.Tree.SelectedItem;
				new global::Support.TreeItem(row.Name);
    			if ((object)selected == null) {
    				row.ParentId = -1;
    			}
    			else {
					CategorySelection.AccountRow parentRow = selected.Tag as CategorySelection.AccountRow;
    				row.ParentId = parentRow.Id;
    			}
    			row.EndEdit();
    			categoryData.Accounts.Rows.Add(row);
    			this.Tree.AddItem(row.Name, row, true);
    			UpdateButtons();
    		}
    	}
	    private void OnMakeSubClick(object sender, EventArgs e) {
	    	global::Support.TreeItem item = this.Tree.Indent();
	    	if ((object)item != null) {
	    		CategorySelection.AccountRow row = item.Tag as CategorySelection.AccountRow;
	    		CategorySelection.AccountRow parentRow = item.Parent.Tag as CategorySelection.AccountRow;
 	    		row.ParentId = parentRow.Id;
	    		row.EndEdit();
	    	}
	    }
	    private void OnPromoteClick(object sender, EventArgs e) {
	    	global::Support.TreeItem item = this.Tree.Outdent();
	    	if ((object)item != null) {
	    		CategorySelection.AccountRow row = item.Tag as CategorySelection.AccountRow;
	    		row.ParentId = -1;
	    		row.EndEdit();
	    	}
	    }
	    private void OnIndentRequested(object sender, EventArgs e) {
	    	this.Tree.Indent();
	    }
	    private void OnOutdentRequested(object sender, EventArgs e) {
	    	this.Tree.Outdent();
	    }
	    #endregion	    
	    #region Methods
	    /// <summary>
	    /// Allows user to manage categories
	    /// </summary>
	    /// <param name="data"></param>
	    internal void LoadCategories(ref CategorySelection data) {
	    	categoryData = data;
	    	currentItem = null;
	    	categoryTree.BindLedger(ref data);
    	}
    	#endregion
    	
		private int MeasureItemWidth(global::Support.TreeItem item) {
			int width = this.categoryTree.Host.ClientSize.Width;
			Graphics graphics = this.categoryTree.Host.CreateGraphics();
			try 
			{
				int textWidth = (int)graphics.MeasureString(item.Text, this.categoryTree.Host.Font).Width + 6;
				width = 20 + textWidth;
			}
			finally 
			{
				graphics.Dispose();
			}
			return width;
		}

		public class CategoryManagerControlDesigner : ControlDesigner {
			protected override void PostFilterProperties (IDictionary properties) {
				properties.Remove ("BorderStyle");
				properties.Remove ("BackgroundImage");
				properties.Remove ("BackgroundImageLayout");
				base.PostFilterProperties (properties);
			}
		}
		
		global::Support.TreeItem currentItem = null;
    }
}
