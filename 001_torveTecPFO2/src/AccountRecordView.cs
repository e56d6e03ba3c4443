/*
 * Edits one record through a form whose properties hold no values of their own. Each getter and
 * setter forwards to a child control: the strings to textFields, the flags to flagFields, and the
 * ordering and label values to detailFields. The constructor builds the controls first and then
 * hands the ledger to detailFields. As a result, every property reads live control state.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ledger = torveTec.PFO2.CategorySelection;

namespace torveTec.PFO2
{
	public partial class AccountRecordView : OptionsFormBase
	{
		/// <summary>
		/// Kept as a field so the constructor can pass it by reference; detailFields receives a
		/// reference to this field, not to the caller's variable.
		/// </summary>
		private Ledger ledger;

		private IContainer components;

		/// <summary>
		/// Reads and writes the text held by textFields through its data-folder accessors; Notes
		/// and Code do the same through the backup and reports accessors.
		/// </summary>
		internal string Description
		{
			get
			{
				return this.textFields.GetDataFolder();
			}
			set
			{
				this.textFields.SetDataFolder(value);
			}
		}

		internal string Notes
		{
			get
			{
				return this.textFields.GetBackupFolder();
			}
			set
			{
				this.textFields.SetBackupFolder(value);
			}
		}

		internal string Code
		{
			get
			{
				return this.textFields.GetReportsFolder();
			}
			set
			{
				this.textFields.SetReportsFolder(value);
			}
		}

		internal bool IsActive
		{
			get
			{
				return this.flagFields.ShowTips;
			}
			set
			{
				this.flagFields.ShowTips = value;
			}
		}

		internal bool IsHidden
		{
			get
			{
				return this.flagFields.NoneRadioChecked;
			}
			set
			{
				this.flagFields.NoneRadioChecked = value;
			}
		}

		internal bool IsLocked
		{
			get
			{
				return this.flagFields.HomeRadioChecked;
			}
			set
			{
				this.flagFields.HomeRadioChecked = value;
			}
		}

		internal bool IsCleared
		{
			get
			{
				return this.flagFields.AutomaticProcessing;
			}
			set
			{
				this.flagFields.AutomaticProcessing = value;
			}
		}

		internal bool IsReconciled
		{
			get
			{
				return this.flagFields.ShowReminder;
			}
			set
			{
				this.flagFields.ShowReminder = value;
			}
		}

		/// <summary>
		/// An integer stored in detailFields as TransferCategoryID; the four string properties
		/// below map to its TxFrom and TxTo begin and end values.
		/// </summary>
		internal int SortOrder
		{
			get
			{
				return this.detailFields.TransferCategoryID;
			}
			set
			{
				this.detailFields.TransferCategoryID = value;
			}
		}

		internal string DisplayLabel
		{
			get
			{
				return this.detailFields.TxFromBegin;
			}
			set
			{
				this.detailFields.TxFromBegin = value;
			}
		}

		internal string Caption
		{
			get
			{
				return this.detailFields.TxFromEnd;
			}
			set
			{
				this.detailFields.TxFromEnd = value;
			}
		}

		internal string Tooltip
		{
			get
			{
				return this.detailFields.TxToBegin;
			}
			set
			{
				this.detailFields.TxToBegin = value;
			}
		}

		internal string Hint
		{
			get
			{
				return this.detailFields.TxToEnd;
			}
			set
			{
				this.detailFields.TxToEnd = value;
			}
		}

		public AccountRecordView(ref Ledger ledger)
		{
			this.InitializeComponent();
			this.ledger = ledger;
			this.detailFields.BindLedger(ref this.ledger);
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
