/*
 * Shows and edits one account of a CategorySelection ledger by binding its text boxes to ACCOUNTS
 * columns. A CurrencyManager taken from the same data source and member chooses which row they
 * show. SetAccounts must run before SetPosition, because it creates that manager. SetAccounts also
 * hooks the owning FinanceForm's data-changed event so that a pending edit is committed to the
 * row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	/// <summary>
	/// The details of the account shown by a group or account view, bound to the ACCOUNTS table,
	/// so an edit here changes the account row itself.
	/// </summary>
	public class AccountDetailControl : UserControl
	{
		private Label nameLabel;
		private TextBox nameBox;
		private Label bankLabel;
		private TextBox bankBox;
		private Label numberLabel;
		private TextBox numberBox;
		private Label codeLabel;
		private TextBox codeBox;
		private Label webLabel;
		private TextBox webBox;
		private Label descriptionLabel;
		private TextBox descriptionBox;
		private Label noteLabel;
		private TextBox noteBox;
		private Label reconLabel;
		private Label reconDate;
		/// <summary>
		/// The data source shared by every binding and by accountsManager; because all of them use
		/// this object, moving the manager's position moves every field together.
		/// </summary>
		private CategorySelection ledger;
		private CurrencyManager accountsManager;
		private bool infoMode;

		/// <summary>
		/// In info mode the fields are read-only.
		/// </summary>
		public bool InfoMode
		{
			get { return this.infoMode; }
			set
			{
				this.infoMode = value;
				// Only text boxes change, so the labels, including the reconciliation date, are
				// the same in both modes.
				foreach (Control control in this.Controls)
				{
					if (control is TextBox)
					{
						((TextBox)control).ReadOnly = value;
					}
				}
			}
		}

		/// <summary>
		/// Shows the date of the last reconciliation.
		/// </summary>
		public bool ReconciliationVisible
		{
			get { return this.reconLabel.Visible; }
			set { this.reconLabel.Visible = this.reconDate.Visible = value; }
		}

		public AccountDetailControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Binds the fields to the ledger's accounts; run it again for each new ledger.
		/// </summary>
		internal void SetAccounts(ref CategorySelection ledger)
		{
			this.ledger = ledger;
			// TopLevelControl is null until the control sits in a form, so when SetAccounts runs
			// earlier the data-changed hook is skipped.
			FinanceForm form = this.TopLevelControl as FinanceForm;
			if (form != null)
			{
				// Removing an equal delegate (same method, same instance) before adding keeps a
				// repeated SetAccounts call from stacking a second handler.
				form.RemoveDataChangedHandler(new EventHandler(this.OnDataChanged));
				form.AddDataChangedHandler(new EventHandler(this.OnDataChanged));
			}
			this.Bind(this.nameBox, "Text", "ACCOUNTS.NAME");
			this.Bind(this.bankBox, "Text", "ACCOUNTS.BANK");
			this.Bind(this.numberBox, "Text", "ACCOUNTS.NUMBER");
			this.Bind(this.codeBox, "Text", "ACCOUNTS.CODE");
			this.Bind(this.webBox, "Text", "ACCOUNTS.WEB");
			this.Bind(this.descriptionBox, "Text", "ACCOUNTS.DECSRIPTION");
			this.Bind(this.noteBox, "Text", "ACCOUNTS.NOTE");
			// FormatString "d" shows only the date part, in the current culture's short date form.
			Binding recon = this.Bind(this.reconDate, "Text", "ACCOUNTS.LAST_RECON");
			recon.FormattingEnabled = true;
			recon.FormatString = "d";
			// SetPosition and OnDataChanged use this manager, so both throw until SetAccounts has
			// run.
			this.accountsManager = (CurrencyManager)this.BindingContext[this.ledger, "ACCOUNTS"];
		}

		private Binding Bind(Control control, string property, string member)
		{
			// Clearing first lets SetAccounts rebind a control for a new ledger; WinForms throws
			// when the same property is bound twice.
			control.DataBindings.Clear();
			return control.DataBindings.Add(property, this.ledger, member);
		}

		/// <summary>
		/// Shows the account at this position in the ACCOUNTS table.
		/// </summary>
		internal void SetPosition(int position)
		{
			this.accountsManager.Position = position;
		}

		/// <summary>
		/// Pushes a pending edit into the row before the ledger is saved.
		/// </summary>
		private void OnDataChanged(object sender, EventArgs e)
		{
			// Commits text typed into a bound box to the current ACCOUNTS row, which otherwise
			// holds it until the field is left.
			this.accountsManager.EndCurrentEdit();
		}

		private void AddField(Label label, string text, TextBox box, int x, int y, int width)
		{
			label.AutoSize = true;
			label.Location = new Point(x, y + 4);
			label.Text = text;
			// The box starts 72 px right of its label, and the label sits 4 px lower to line up
			// with the text. For example, Name at (5, 6) puts the label at (5, 10) and the box at
			// (77, 6).
			box.Location = new Point(x + 72, y);
			box.Size = new Size(width, 20);
			// The count before adding sets the tab order. The first call sees 0 controls, so the
			// name box gets 1; the bank box gets 3, and so on in creation order.
			box.TabIndex = this.Controls.Count + 1;
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.nameBox = new TextBox();
			this.bankLabel = new Label();
			this.bankBox = new TextBox();
			this.numberLabel = new Label();
			this.numberBox = new TextBox();
			this.codeLabel = new Label();
			this.codeBox = new TextBox();
			this.webLabel = new Label();
			this.webBox = new TextBox();
			this.descriptionLabel = new Label();
			this.descriptionBox = new TextBox();
			this.noteLabel = new Label();
			this.noteBox = new TextBox();
			this.reconLabel = new Label();
			this.reconDate = new Label();
			this.SuspendLayout();
			this.AddField(this.nameLabel, "&Name", this.nameBox, 5, 6, 160);
			this.AddField(this.bankLabel, "&Bank", this.bankBox, 255, 6, 160);
			this.AddField(this.numberLabel, "N&umber", this.numberBox, 5, 30, 160);
			this.AddField(this.codeLabel, "&Code", this.codeBox, 255, 30, 160);
			this.AddField(this.webLabel, "&Web", this.webBox, 5, 54, 160);
			this.AddField(this.descriptionLabel, "&Description", this.descriptionBox, 5, 78, 410);
			this.AddField(this.noteLabel, "N&ote", this.noteBox, 5, 102, 410);
			this.reconLabel.AutoSize = true;
			this.reconLabel.Location = new Point(255, 58);
			this.reconLabel.Text = "Reconciled";
			this.reconDate.AutoSize = true;
			this.reconDate.Location = new Point(327, 58);
			this.Controls.Add(this.reconLabel);
			this.Controls.Add(this.reconDate);
			this.Name = "AccountDetailControl";
			this.Size = new Size(504, 130);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
