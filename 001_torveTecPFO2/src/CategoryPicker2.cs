/*
 * Shows a category as read-only text beside a combo box whose own list is kept shut, so it serves
 * only as a drop button for a CategoryPopup. A click on the button or Enter toggles the popup,
 * which is placed under the control, or above it near the screen bottom. Setting CatID enables the
 * button and rebuilds the text from the ledger given to BindLedger. With no ledger or an unknown
 * id, the lookup fails quietly and the text is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public class CategoryPicker2 : UserControl
	{
		private CategorySelection ledger;

		private CategoryPopup popup;

		/// <summary>
		/// -2 is the value until CatID is set. -1 shows Localizer.SplitLabel and blocks the popup unless
		/// its list is enabled.
		/// </summary>
		private int categoryId = -2;

		private char separator = ':';

		private IContainer components;

		private EnterKeyTextBox textBox;

		private ComboBox dropButton;

		internal TextBox DisplayBox
		{
			get
			{
				return this.textBox;
			}
		}

		public int CatID
		{
			get
			{
				return this.categoryId;
			}
			set
			{
				this.categoryId = value;
				// Reduces to: enabled while the list is open, or when the id is not -1.
				this.dropButton.Enabled = (this.IsDropDownOpen || (!this.IsDropDownOpen && this.categoryId != -1));
				this.UpdateText();
			}
		}

		internal bool IsDropDownOpen
		{
			get
			{
				return this.popup.ListEnabled;
			}
			set
			{
				this.popup.ListEnabled = value;
			}
		}

		public CategoryPicker2()
		{
			this.InitializeComponent();
			this.SetStyle(ControlStyles.Selectable, true);
			this.popup = new CategoryPopup(this);
			this.textBox.MouseDown += new MouseEventHandler(this.OnTextBoxMouseDown);
			this.dropButton.Click += new EventHandler(this.OnDropButtonClick);
		}

		private void OnDropButtonClick(object sender, EventArgs e)
		{
			// Closes the combo's own list at once so only the popup shows.
			this.dropButton.DroppedDown = false;
			this.RaiseMouseDown();
			this.TogglePopup();
		}

		private void OnTextBoxMouseDown(object sender, MouseEventArgs e)
		{
			this.RaiseMouseDown();
		}

		/// <summary>
		/// Raises MouseDown on this control for clicks on its child controls, with no button and
		/// zero position.
		/// </summary>
		private void RaiseMouseDown()
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.None, 1, 0, 0, 0);
			this.OnMouseDown(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			base.Height = this.textBox.Height;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.popup.Owner = (Form)this.TopLevelControl;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				this.TogglePopup();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void TogglePopup()
		{
			if (this.CatID == -1 && !this.IsDropDownOpen)
			{
				return;
			}
			if (this.popup.Visible)
			{
				this.popup.Hide();
				return;
			}
			this.PositionPopup();
			this.popup.Show();
			this.popup.Focus();
		}

		internal void BindLedger(ref CategorySelection ledger)
		{
			this.ledger = ledger;
			this.popup.SetLedger(ref ledger);
		}

		private void UpdateText()
		{
			if (this.categoryId == -1)
			{
				this.DisplayBox.Text = Localizer.SplitLabel;
				return;
			}
			CategorySelection.AccountRow category = null;
			try
			{
				category = this.ledger.Category.FindById(this.categoryId);
			}
			catch
			{
			}
			if (category == null)
			{
				this.DisplayBox.Text = "";
				return;
			}
			CategorySelection.AccountRow parent = this.ledger.Category.FindById(category.ParentId);
			// Shows Parent:Child, for example Food:Groceries; a category whose parent is not found
			// shows its name alone.
			this.DisplayBox.Text = string.Format("{0}{1}{2}", (parent != null) ? parent.Name : "", (parent != null) ? this.separator.ToString() : "", (category != null) ? category.Name : "");
		}

		private void PositionPopup()
		{
			// Positions are in screen coordinates. The check uses the primary screen's height, and
			// if the popup would pass it, the popup goes above the control.
			this.popup.Location = base.Parent.PointToScreen(new Point(base.Left, base.Bottom));
			int height = Screen.PrimaryScreen.Bounds.Height;
			if (this.popup.Location.Y + this.popup.Size.Height > height)
			{
				this.popup.Location = base.Parent.PointToScreen(new Point(base.Left, base.Top - this.popup.Height));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dropButton = new ComboBox();
			this.textBox = new EnterKeyTextBox();
			base.SuspendLayout();
			this.dropButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.dropButton.DropDownHeight = 1;
			this.dropButton.FormattingEnabled = true;
			this.dropButton.IntegralHeight = false;
			this.dropButton.Location = new Point(112, 0);
			this.dropButton.Name = "comboBox1";
			this.dropButton.Size = new Size(18, 21);
			this.dropButton.TabIndex = 3;
			this.textBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.textBox.BackColor = SystemColors.Window;
			this.textBox.Location = new Point(0, 0);
			this.textBox.Name = "textBox1";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new Size(113, 21);
			this.textBox.TabIndex = 2;
			this.textBox.WordWrap = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			base.Controls.Add(this.dropButton);
			base.Controls.Add(this.textBox);
			base.Name = "CatPickerCtrl";
			base.Size = new Size(130, 25);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
