using System.ComponentModel;
using System.Windows.Forms;

namespace torveTec.PFO2
{
	public partial class AccountRecordView : OptionsFormBase
	{
		private Ledger ledger;

		private IContainer components;

		/// <summary>
		/// These properties pass straight through to the designer-created field groups, so they
		/// work only after InitializeComponent.
		/// </summary>
		internal string Description
		{
			get
			{
				return this.textFields.A();
			}
			set
			{
				this.textFields.A(value);
			}
		}

		internal string Notes
		{
			get
			{
				return this.textFields.a();
			}
			set
			{
				this.textFields.a(value);
			}
		}

		internal string Code
		{
			get
			{
				return this.textFields.B();
			}
			set
			{
				this.textFields.B(value);
			}
		}

		internal bool IsActive
		{
			get
			{
				return this.flagFields.B();
			}
			set
			{
				this.flagFields.B(value);
			}
		}

		internal bool IsHidden
		{
			get
			{
				return this.flagFields.A();
			}
			set
			{
				this.flagFields.A(value);
			}
		}

		internal bool IsLocked
		{
			get
			{
				return this.flagFields.a();
			}
			set
			{
				this.flagFields.a(value);
			}
		}

		internal bool IsCleared
		{
			get
			{
				return this.flagFields.b();
			}
			set
			{
				this.flagFields.b(value);
			}
		}

		internal bool IsReconciled
		{
			get
			{
				return this.flagFields.C();
			}
			set
			{
				this.flagFields.C(value);
			}
		}

		internal int SortOrder
		{
			get
			{
				return this.detailFields.A();
			}
			set
			{
				this.detailFields.A(value);
			}
		}

		internal string DisplayLabel
		{
			get
			{
				return this.detailFields.A();
			}
			set
			{
				this.detailFields.A(value);
			}
		}

		internal string Caption
		{
			get
			{
				return this.detailFields.a();
			}
			set
			{
				this.detailFields.a(value);
			}
		}

		internal string Tooltip
		{
			get
			{
				return this.detailFields.B();
			}
			set
			{
				this.detailFields.B(value);
			}
		}

		internal string Hint
		{
			get
			{
				return this.detailFields.b();
			}
			set
			{
				this.detailFields.b(value);
			}
		}

		/// <summary>
		/// InitializeComponent must run first so that detailFields exists. detailFields gets a ref
		/// to this view's own ledger field, not to the caller's variable.
		/// </summary>
		public AccountRecordView(ref Ledger ledger)
		{
			this.InitializeComponent();
			this.ledger = ledger;
			this.detailFields.A(ref this.ledger);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
