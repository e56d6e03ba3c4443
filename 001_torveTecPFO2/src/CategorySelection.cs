namespace torveTec.PFO2 {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    [Serializable()]
    [XmlRoot("Finances")]
    [XmlSchemaProvider("GetTypedDataSetSchema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [System.ComponentModel.Design.HelpKeyword("vs.data.DataSet")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.ToolboxItem(true)]
    public class CategorySelection : System.Data.DataSet {
        private AccountsDataTable tableAccounts;
        private TransDataTable tableTrans;
        private CategoryDataTable tableCategory;
        private RecurDataTable tableRecur;
        private TransSplitDataTable tableTransSplit;
        private BudgetDataTable tableBudget;
        private ItransDataTable tableItrans;
        private IpricesDataTable tableIprices;
        private System.Data.DataRelation relationAccountsTrans;
        private System.Data.DataRelation relationAccountsRecur;
        private System.Data.DataRelation relationTransTransSplit;
        private System.Data.DataRelation relationAccountsBudget;
        private System.Data.DataRelation relationAccountsItrans;
        private System.Data.DataRelation relationAccountsIprices;
        private SchemaSerializationMode schemaSerializationMode = SchemaSerializationMode.IncludeSchema;
        [DebuggerNonUserCode()]
        public CategorySelection() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        [DebuggerNonUserCode()]
        protected CategorySelection(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            this.schemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.BindTables(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)) {
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(new System.Xml.XmlTextReader(new System.IO.StringReader(strSchema)));
                if ((ds.Tables["ACCOUNTS"] != null)) {
                    base.Tables.Add(new AccountsDataTable(ds.Tables["ACCOUNTS"]));
                }
                if ((ds.Tables["TRANS"] != null)) {
                    base.Tables.Add(new TransDataTable(ds.Tables["TRANS"]));
                }
                if ((ds.Tables["CATEGORY"] != null)) {
                    base.Tables.Add(new CategoryDataTable(ds.Tables["CATEGORY"]));
                }
                if ((ds.Tables["RECUR"] != null)) {
                    base.Tables.Add(new RecurDataTable(ds.Tables["RECUR"]));
                }
                if ((ds.Tables["TRANS_SPLIT"] != null)) {
                    base.Tables.Add(new TransSplitDataTable(ds.Tables["TRANS_SPLIT"]));
                }
                if ((ds.Tables["BUDGET"] != null)) {
                    base.Tables.Add(new BudgetDataTable(ds.Tables["BUDGET"]));
                }
                if ((ds.Tables["ITRANS"] != null)) {
                    base.Tables.Add(new ItransDataTable(ds.Tables["ITRANS"]));
                }
                if ((ds.Tables["IPRICES"] != null)) {
                    base.Tables.Add(new IpricesDataTable(ds.Tables["IPRICES"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.RebindTables();
            }
            else {
                this.ReadXmlSchema(new System.Xml.XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        public AccountsDataTable Accounts {
            get {
                return this.tableAccounts;
            }
        }
        public TransDataTable Trans {
            get {
                return this.tableTrans;
            }
        }
        public CategoryDataTable Category {
            get {
                return this.tableCategory;
            }
        }
        public RecurDataTable Recur {
            get {
                return this.tableRecur;
            }
        }
        public TransSplitDataTable TransSplit {
            get {
                return this.tableTransSplit;
            }
        }
        public BudgetDataTable Budget {
            get {
                return this.tableBudget;
            }
        }
        public ItransDataTable Itrans {
            get {
                return this.tableItrans;
            }
        }
        public IpricesDataTable Iprices {
            get {
                return this.tableIprices;
            }
        }
        public override SchemaSerializationMode SchemaSerializationMode {
            get {
                return this.schemaSerializationMode;
            }
            set {
                this.schemaSerializationMode = value;
            }
        }
        public new System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        public new System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        [DebuggerNonUserCode()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        [DebuggerNonUserCode()]
        public override System.Data.DataSet Clone() {
            CategorySelection cloneDS = ((CategorySelection)(base.Clone()));
            cloneDS.RebindTables();
            cloneDS.SchemaSerializationMode = this.SchemaSerializationMode;
            return cloneDS;
        }
        [DebuggerNonUserCode()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        [DebuggerNonUserCode()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        [DebuggerNonUserCode()]
        protected override void ReadXmlSerializable(System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["ACCOUNTS"] != null)) {
                    base.Tables.Add(new AccountsDataTable(ds.Tables["ACCOUNTS"]));
                }
                if ((ds.Tables["TRANS"] != null)) {
                    base.Tables.Add(new TransDataTable(ds.Tables["TRANS"]));
                }
                if ((ds.Tables["CATEGORY"] != null)) {
                    base.Tables.Add(new CategoryDataTable(ds.Tables["CATEGORY"]));
                }
                if ((ds.Tables["RECUR"] != null)) {
                    base.Tables.Add(new RecurDataTable(ds.Tables["RECUR"]));
                }
                if ((ds.Tables["TRANS_SPLIT"] != null)) {
                    base.Tables.Add(new TransSplitDataTable(ds.Tables["TRANS_SPLIT"]));
                }
                if ((ds.Tables["BUDGET"] != null)) {
                    base.Tables.Add(new BudgetDataTable(ds.Tables["BUDGET"]));
                }
                if ((ds.Tables["ITRANS"] != null)) {
                    base.Tables.Add(new ItransDataTable(ds.Tables["ITRANS"]));
                }
                if ((ds.Tables["IPRICES"] != null)) {
                    base.Tables.Add(new IpricesDataTable(ds.Tables["IPRICES"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.RebindTables();
            }
            else {
                this.ReadXml(reader);
                this.RebindTables();
            }
        }
        [DebuggerNonUserCode()]
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new System.Xml.XmlTextReader(stream), null);
        }
        [DebuggerNonUserCode()]
        internal void RebindTables() {
            this.BindTables(true);
        }
        [DebuggerNonUserCode()]
        internal void BindTables(bool initTable) {
            this.tableAccounts = ((AccountsDataTable)(base.Tables["ACCOUNTS"]));
            if ((initTable == true)) {
                if ((this.tableAccounts != null)) {
                    this.tableAccounts.BindColumns();
                }
            }
            this.tableTrans = ((TransDataTable)(base.Tables["TRANS"]));
            if ((initTable == true)) {
                if ((this.tableTrans != null)) {
                    this.tableTrans.BindColumns();
                }
            }
            this.tableCategory = ((CategoryDataTable)(base.Tables["CATEGORY"]));
            if ((initTable == true)) {
                if ((this.tableCategory != null)) {
                    this.tableCategory.BindColumns();
                }
            }
            this.tableRecur = ((RecurDataTable)(base.Tables["RECUR"]));
            if ((initTable == true)) {
                if ((this.tableRecur != null)) {
                    this.tableRecur.BindColumns();
                }
            }
            this.tableTransSplit = ((TransSplitDataTable)(base.Tables["TRANS_SPLIT"]));
            if ((initTable == true)) {
                if ((this.tableTransSplit != null)) {
                    this.tableTransSplit.BindColumns();
                }
            }
            this.tableBudget = ((BudgetDataTable)(base.Tables["BUDGET"]));
            if ((initTable == true)) {
                if ((this.tableBudget != null)) {
                    this.tableBudget.BindColumns();
                }
            }
            this.tableItrans = ((ItransDataTable)(base.Tables["ITRANS"]));
            if ((initTable == true)) {
                if ((this.tableItrans != null)) {
                    this.tableItrans.BindColumns();
                }
            }
            this.tableIprices = ((IpricesDataTable)(base.Tables["IPRICES"]));
            if ((initTable == true)) {
                if ((this.tableIprices != null)) {
                    this.tableIprices.BindColumns();
                }
            }
            this.relationAccountsTrans = this.Relations["FK_ACCOUNTS_TRANS"];
            this.relationAccountsRecur = this.Relations["FK_ACCOUNTS_RECUR"];
            this.relationTransTransSplit = this.Relations["FK_TRANS_TRANS_SPLIT"];
            this.relationAccountsBudget = this.Relations["FK_ACCOUNTS_BudgetAccount"];
            this.relationAccountsItrans = this.Relations["FK_ACCOUNTS_ITRANS"];
            this.relationAccountsIprices = this.Relations["FK_ACCOUNTS_IPRICES"];
        }
        [DebuggerNonUserCode()]
        private void InitClass() {
            this.DataSetName = "Finances";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/Finances.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            this.tableAccounts = new AccountsDataTable();
            base.Tables.Add(this.tableAccounts);
            this.tableTrans = new TransDataTable();
            base.Tables.Add(this.tableTrans);
            this.tableCategory = new CategoryDataTable();
            base.Tables.Add(this.tableCategory);
            this.tableRecur = new RecurDataTable();
            base.Tables.Add(this.tableRecur);
            this.tableTransSplit = new TransSplitDataTable();
            base.Tables.Add(this.tableTransSplit);
            this.tableBudget = new BudgetDataTable();
            base.Tables.Add(this.tableBudget);
            this.tableItrans = new ItransDataTable();
            base.Tables.Add(this.tableItrans);
            this.tableIprices = new IpricesDataTable();
            base.Tables.Add(this.tableIprices);
            System.Data.ForeignKeyConstraint fkc;
            fkc = new System.Data.ForeignKeyConstraint("FK_ACCOUNTS_TRANS", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableTrans.AccountIdColumn});
            this.tableTrans.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_ACCOUNTS_RECUR", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableRecur.AccountIdColumn});
            this.tableRecur.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_TRANS_TRANS_SPLIT", new System.Data.DataColumn[] {
                        this.tableTrans.IdColumn}, new System.Data.DataColumn[] {
                        this.tableTransSplit.TrIdColumn});
            this.tableTransSplit.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_ACCOUNTS_BudgetAccount", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableBudget.AccountIdColumn});
            this.tableBudget.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_ACCOUNTS_ITRANS", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableItrans.InvIdColumn});
            this.tableItrans.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_ACCOUNTS_IPRICES", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableIprices.InvIdColumn});
            this.tableIprices.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            this.relationAccountsTrans = new System.Data.DataRelation("FK_ACCOUNTS_TRANS", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableTrans.AccountIdColumn}, false);
            this.Relations.Add(this.relationAccountsTrans);
            this.relationAccountsRecur = new System.Data.DataRelation("FK_ACCOUNTS_RECUR", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableRecur.AccountIdColumn}, false);
            this.Relations.Add(this.relationAccountsRecur);
            this.relationTransTransSplit = new System.Data.DataRelation("FK_TRANS_TRANS_SPLIT", new System.Data.DataColumn[] {
                        this.tableTrans.IdColumn}, new System.Data.DataColumn[] {
                        this.tableTransSplit.TrIdColumn}, false);
            this.Relations.Add(this.relationTransTransSplit);
            this.relationAccountsBudget = new System.Data.DataRelation("FK_ACCOUNTS_BudgetAccount", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableBudget.AccountIdColumn}, false);
            this.Relations.Add(this.relationAccountsBudget);
            this.relationAccountsItrans = new System.Data.DataRelation("FK_ACCOUNTS_ITRANS", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableItrans.InvIdColumn}, false);
            this.Relations.Add(this.relationAccountsItrans);
            this.relationAccountsIprices = new System.Data.DataRelation("FK_ACCOUNTS_IPRICES", new System.Data.DataColumn[] {
                        this.tableAccounts.IdColumn}, new System.Data.DataColumn[] {
                        this.tableIprices.InvIdColumn}, false);
            this.Relations.Add(this.relationAccountsIprices);
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeAccounts() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeTrans() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeCategory() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeRecur() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeTransSplit() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeBudget() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeItrans() {
            return false;
        }
        [DebuggerNonUserCode()]
        private bool ShouldSerializeIprices() {
            return false;
        }
        [DebuggerNonUserCode()]
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.RebindTables();
            }
        }
        [DebuggerNonUserCode()]
        public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(System.Xml.Schema.XmlSchemaSet xs) {
            CategorySelection ds = new CategorySelection();
            System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
            System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            System.Xml.Schema.XmlSchemaAny any = new System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
        [DebuggerNonUserCode()]
        private static System.Xml.Schema.XmlSchemaComplexType BuildTableSchema(System.Xml.Schema.XmlSchemaSet xs, string tableTypeName) {
            System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
            System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
            CategorySelection ds = new CategorySelection();
            xs.Add(ds.GetSchemaSerializable());
            System.Xml.Schema.XmlSchemaAny any1 = new System.Xml.Schema.XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);
            System.Xml.Schema.XmlSchemaAny any2 = new System.Xml.Schema.XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);
            System.Xml.Schema.XmlSchemaAttribute attribute1 = new System.Xml.Schema.XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);
            System.Xml.Schema.XmlSchemaAttribute attribute2 = new System.Xml.Schema.XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = tableTypeName;
            type.Attributes.Add(attribute2);
            type.Particle = sequence;
            return type;
        }
        [DebuggerNonUserCode()]
        private static void CopyTableSettings(System.Data.DataTable target, System.Data.DataTable table) {
            target.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                target.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                target.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                target.Namespace = table.Namespace;
            }
            target.Prefix = table.Prefix;
            target.MinimumCapacity = table.MinimumCapacity;
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AccountsDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnName;
            private System.Data.DataColumn columnBalance;
            private System.Data.DataColumn columnFlags;
            private System.Data.DataColumn columnParentId;
            private System.Data.DataColumn columnBank;
            private System.Data.DataColumn columnCode;
            private System.Data.DataColumn columnNumber;
            private System.Data.DataColumn columnWeb;
            private System.Data.DataColumn columnDescription;
            private System.Data.DataColumn columnNote;
            private System.Data.DataColumn columnLastTrans;
            private System.Data.DataColumn columnLastRecon;
            private System.Data.DataColumn columnActype;
            public event AccountsRowChangeEventHandler AccountsRowChanging;
            public event AccountsRowChangeEventHandler AccountsRowChanged;
            public event AccountsRowChangeEventHandler AccountsRowDeleting;
            public event AccountsRowChangeEventHandler AccountsRowDeleted;
            [DebuggerNonUserCode()]
            public AccountsDataTable() {
                this.TableName = "ACCOUNTS";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal AccountsDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected AccountsDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            public System.Data.DataColumn BalanceColumn {
                get {
                    return this.columnBalance;
                }
            }
            public System.Data.DataColumn FlagsColumn {
                get {
                    return this.columnFlags;
                }
            }
            public System.Data.DataColumn ParentIdColumn {
                get {
                    return this.columnParentId;
                }
            }
            public System.Data.DataColumn BankColumn {
                get {
                    return this.columnBank;
                }
            }
            public System.Data.DataColumn CodeColumn {
                get {
                    return this.columnCode;
                }
            }
            public System.Data.DataColumn NumberColumn {
                get {
                    return this.columnNumber;
                }
            }
            public System.Data.DataColumn WebColumn {
                get {
                    return this.columnWeb;
                }
            }
            public System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            public System.Data.DataColumn NoteColumn {
                get {
                    return this.columnNote;
                }
            }
            public System.Data.DataColumn LastTransColumn {
                get {
                    return this.columnLastTrans;
                }
            }
            public System.Data.DataColumn LastReconColumn {
                get {
                    return this.columnLastRecon;
                }
            }
            public System.Data.DataColumn ActypeColumn {
                get {
                    return this.columnActype;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public TransactionRow this[int index] {
                get {
                    return ((TransactionRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(TransactionRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public TransactionRow AddAccountsRow(string name, decimal balance, int flags, int parentId, string bank, string code, string number, string web, string description, string note, System.DateTime lastTrans, System.DateTime lastRecon, int actype) {
                TransactionRow rowAccounts = ((TransactionRow)(this.NewRow()));
                rowAccounts.ItemArray = new object[] {
                        null,
                        name,
                        balance,
                        flags,
                        parentId,
                        bank,
                        code,
                        number,
                        web,
                        description,
                        note,
                        lastTrans,
                        lastRecon,
                        actype};
                this.Rows.Add(rowAccounts);
                return rowAccounts;
            }
            [DebuggerNonUserCode()]
            public TransactionRow FindById(int id) {
                return ((TransactionRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                AccountsDataTable cln = ((AccountsDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new AccountsDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnName = base.Columns["NAME"];
                this.columnBalance = base.Columns["BALANCE"];
                this.columnFlags = base.Columns["FLAGS"];
                this.columnParentId = base.Columns["PARENT_ID"];
                this.columnBank = base.Columns["BANK"];
                this.columnCode = base.Columns["CODE"];
                this.columnNumber = base.Columns["NUMBER"];
                this.columnWeb = base.Columns["WEB"];
                this.columnDescription = base.Columns["DECSRIPTION"];
                this.columnNote = base.Columns["NOTE"];
                this.columnLastTrans = base.Columns["LAST_TRANS"];
                this.columnLastRecon = base.Columns["LAST_RECON"];
                this.columnActype = base.Columns["ACTYPE"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnName = new System.Data.DataColumn("NAME", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnBalance = new System.Data.DataColumn("BALANCE", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnBalance);
                this.columnFlags = new System.Data.DataColumn("FLAGS", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlags);
                this.columnParentId = new System.Data.DataColumn("PARENT_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentId);
                this.columnBank = new System.Data.DataColumn("BANK", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnBank);
                this.columnCode = new System.Data.DataColumn("CODE", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCode);
                this.columnNumber = new System.Data.DataColumn("NUMBER", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnWeb = new System.Data.DataColumn("WEB", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnWeb);
                this.columnDescription = new System.Data.DataColumn("DECSRIPTION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnNote = new System.Data.DataColumn("NOTE", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnNote);
                this.columnLastTrans = new System.Data.DataColumn("LAST_TRANS", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastTrans);
                this.columnLastRecon = new System.Data.DataColumn("LAST_RECON", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastRecon);
                this.columnActype = new System.Data.DataColumn("ACTYPE", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnActype);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnBalance.DefaultValue = ((decimal)(0));
                this.columnFlags.DefaultValue = ((int)(0));
                this.columnParentId.DefaultValue = ((int)(-1));
            }
            [DebuggerNonUserCode()]
            public TransactionRow NewAccountsRow() {
                return ((TransactionRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new TransactionRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(TransactionRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.AccountsRowChanged != null)) {
                    this.AccountsRowChanged(this, new AccountsRowChangeEvent(((TransactionRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.AccountsRowChanging != null)) {
                    this.AccountsRowChanging(this, new AccountsRowChangeEvent(((TransactionRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.AccountsRowDeleted != null)) {
                    this.AccountsRowDeleted(this, new AccountsRowChangeEvent(((TransactionRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.AccountsRowDeleting != null)) {
                    this.AccountsRowDeleting(this, new AccountsRowChangeEvent(((TransactionRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(TransactionRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "ACCOUNTSDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnAccountId;
            private System.Data.DataColumn columnTrDate;
            private System.Data.DataColumn columnRef;
            private System.Data.DataColumn columnDescription;
            private System.Data.DataColumn columnCategory;
            private System.Data.DataColumn columnFlags;
            private System.Data.DataColumn columnAmount;
            private System.Data.DataColumn columnTxId;
            private System.Data.DataColumn columnCleared;
            private System.Data.DataColumn columnNote;
            private System.Data.DataColumn columnItxId;
            public event TransRowChangeEventHandler TransRowChanging;
            public event TransRowChangeEventHandler TransRowChanged;
            public event TransRowChangeEventHandler TransRowDeleting;
            public event TransRowChangeEventHandler TransRowDeleted;
            [DebuggerNonUserCode()]
            public TransDataTable() {
                this.TableName = "TRANS";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal TransDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected TransDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn AccountIdColumn {
                get {
                    return this.columnAccountId;
                }
            }
            public System.Data.DataColumn TrDateColumn {
                get {
                    return this.columnTrDate;
                }
            }
            public System.Data.DataColumn RefColumn {
                get {
                    return this.columnRef;
                }
            }
            public System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            public System.Data.DataColumn CategoryColumn {
                get {
                    return this.columnCategory;
                }
            }
            public System.Data.DataColumn FlagsColumn {
                get {
                    return this.columnFlags;
                }
            }
            public System.Data.DataColumn AmountColumn {
                get {
                    return this.columnAmount;
                }
            }
            public System.Data.DataColumn TxIdColumn {
                get {
                    return this.columnTxId;
                }
            }
            public System.Data.DataColumn ClearedColumn {
                get {
                    return this.columnCleared;
                }
            }
            public System.Data.DataColumn NoteColumn {
                get {
                    return this.columnNote;
                }
            }
            public System.Data.DataColumn ItxIdColumn {
                get {
                    return this.columnItxId;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public SummaryRow this[int index] {
                get {
                    return ((SummaryRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(SummaryRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public SummaryRow AddTransRow(TransactionRow parentAccountsRow, System.DateTime trDate, string reference, string description, int category, int flags, decimal amount, int txId, byte cleared, string note, int itxId) {
                SummaryRow rowTrans = ((SummaryRow)(this.NewRow()));
                rowTrans.ItemArray = new object[] {
                        null,
                        parentAccountsRow[0],
                        trDate,
                        reference,
                        description,
                        category,
                        flags,
                        amount,
                        txId,
                        cleared,
                        note,
                        itxId};
                this.Rows.Add(rowTrans);
                return rowTrans;
            }
            [DebuggerNonUserCode()]
            public SummaryRow FindById(int id) {
                return ((SummaryRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                TransDataTable cln = ((TransDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new TransDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnAccountId = base.Columns["AC_ID"];
                this.columnTrDate = base.Columns["TRDATE"];
                this.columnRef = base.Columns["REF"];
                this.columnDescription = base.Columns["DESCRIPTION"];
                this.columnCategory = base.Columns["CAT"];
                this.columnFlags = base.Columns["FLAGS"];
                this.columnAmount = base.Columns["AMOUNT"];
                this.columnTxId = base.Columns["TX_ID"];
                this.columnCleared = base.Columns["CLR"];
                this.columnNote = base.Columns["NOTE"];
                this.columnItxId = base.Columns["ITX_ID"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnAccountId = new System.Data.DataColumn("AC_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountId);
                this.columnTrDate = new System.Data.DataColumn("TRDATE", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrDate);
                this.columnRef = new System.Data.DataColumn("REF", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRef);
                this.columnDescription = new System.Data.DataColumn("DESCRIPTION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnCategory = new System.Data.DataColumn("CAT", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategory);
                this.columnFlags = new System.Data.DataColumn("FLAGS", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlags);
                this.columnAmount = new System.Data.DataColumn("AMOUNT", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAmount);
                this.columnTxId = new System.Data.DataColumn("TX_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTxId);
                this.columnCleared = new System.Data.DataColumn("CLR", typeof(byte), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCleared);
                this.columnNote = new System.Data.DataColumn("NOTE", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnNote);
                this.columnItxId = new System.Data.DataColumn("ITX_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnItxId);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnAccountId.DefaultValue = ((int)(-1));
                this.columnFlags.DefaultValue = ((int)(0));
                this.columnAmount.DefaultValue = ((decimal)(0));
                this.columnTxId.DefaultValue = ((int)(-1));
                this.columnCleared.DefaultValue = ((byte)(0));
            }
            [DebuggerNonUserCode()]
            public SummaryRow NewTransRow() {
                return ((SummaryRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new SummaryRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(SummaryRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TransRowChanged != null)) {
                    this.TransRowChanged(this, new TransRowChangeEvent(((SummaryRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TransRowChanging != null)) {
                    this.TransRowChanging(this, new TransRowChangeEvent(((SummaryRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TransRowDeleted != null)) {
                    this.TransRowDeleted(this, new TransRowChangeEvent(((SummaryRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TransRowDeleting != null)) {
                    this.TransRowDeleting(this, new TransRowChangeEvent(((SummaryRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(SummaryRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "TRANSDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CategoryDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnParentId;
            private System.Data.DataColumn columnName;
            public event CategoryRowChangeEventHandler CategoryRowChanging;
            public event CategoryRowChangeEventHandler CategoryRowChanged;
            public event CategoryRowChangeEventHandler CategoryRowDeleting;
            public event CategoryRowChangeEventHandler CategoryRowDeleted;
            [DebuggerNonUserCode()]
            public CategoryDataTable() {
                this.TableName = "CATEGORY";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal CategoryDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected CategoryDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn ParentIdColumn {
                get {
                    return this.columnParentId;
                }
            }
            public System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public AccountRow this[int index] {
                get {
                    return ((AccountRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(AccountRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public AccountRow AddCategoryRow(int parentId, string name) {
                AccountRow rowCategory = ((AccountRow)(this.NewRow()));
                rowCategory.ItemArray = new object[] {
                        null,
                        parentId,
                        name};
                this.Rows.Add(rowCategory);
                return rowCategory;
            }
            [DebuggerNonUserCode()]
            public AccountRow FindById(int id) {
                return ((AccountRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                CategoryDataTable cln = ((CategoryDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new CategoryDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnParentId = base.Columns["PARENT_ID"];
                this.columnName = base.Columns["NAME"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnParentId = new System.Data.DataColumn("PARENT_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnParentId);
                this.columnName = new System.Data.DataColumn("NAME", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnParentId.DefaultValue = ((int)(-1));
            }
            [DebuggerNonUserCode()]
            public AccountRow NewCategoryRow() {
                return ((AccountRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new AccountRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(AccountRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CategoryRowChanged != null)) {
                    this.CategoryRowChanged(this, new CategoryRowChangeEvent(((AccountRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CategoryRowChanging != null)) {
                    this.CategoryRowChanging(this, new CategoryRowChangeEvent(((AccountRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CategoryRowDeleted != null)) {
                    this.CategoryRowDeleted(this, new CategoryRowChangeEvent(((AccountRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CategoryRowDeleting != null)) {
                    this.CategoryRowDeleting(this, new CategoryRowChangeEvent(((AccountRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(AccountRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "CATEGORYDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class RecurDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnAccountId;
            private System.Data.DataColumn columnDueDate;
            private System.Data.DataColumn columnRef;
            private System.Data.DataColumn columnDescription;
            private System.Data.DataColumn columnCategory;
            private System.Data.DataColumn columnFlags;
            private System.Data.DataColumn columnAmount;
            private System.Data.DataColumn columnTxToAccount;
            private System.Data.DataColumn columnTrType;
            private System.Data.DataColumn columnNote;
            private System.Data.DataColumn columnRemind;
            private System.Data.DataColumn columnEvery;
            private System.Data.DataColumn columnSplit;
            private System.Data.DataColumn columnAuto;
            public event RecurRowChangeEventHandler RecurRowChanging;
            public event RecurRowChangeEventHandler RecurRowChanged;
            public event RecurRowChangeEventHandler RecurRowDeleting;
            public event RecurRowChangeEventHandler RecurRowDeleted;
            [DebuggerNonUserCode()]
            public RecurDataTable() {
                this.TableName = "RECUR";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal RecurDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected RecurDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn AccountIdColumn {
                get {
                    return this.columnAccountId;
                }
            }
            public System.Data.DataColumn DueDateColumn {
                get {
                    return this.columnDueDate;
                }
            }
            public System.Data.DataColumn RefColumn {
                get {
                    return this.columnRef;
                }
            }
            public System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            public System.Data.DataColumn CategoryColumn {
                get {
                    return this.columnCategory;
                }
            }
            public System.Data.DataColumn FlagsColumn {
                get {
                    return this.columnFlags;
                }
            }
            public System.Data.DataColumn AmountColumn {
                get {
                    return this.columnAmount;
                }
            }
            public System.Data.DataColumn TxToAccountColumn {
                get {
                    return this.columnTxToAccount;
                }
            }
            public System.Data.DataColumn TrTypeColumn {
                get {
                    return this.columnTrType;
                }
            }
            public System.Data.DataColumn NoteColumn {
                get {
                    return this.columnNote;
                }
            }
            public System.Data.DataColumn RemindColumn {
                get {
                    return this.columnRemind;
                }
            }
            public System.Data.DataColumn EveryColumn {
                get {
                    return this.columnEvery;
                }
            }
            public System.Data.DataColumn SplitColumn {
                get {
                    return this.columnSplit;
                }
            }
            public System.Data.DataColumn AutoColumn {
                get {
                    return this.columnAuto;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public RecurRow this[int index] {
                get {
                    return ((RecurRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(RecurRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public RecurRow AddRecurRow(TransactionRow parentAccountsRow, System.DateTime dueDate, string reference, string description, int category, int flags, decimal amount, int txToAccount, byte trType, string note, int remind, int every, int split, bool auto) {
                RecurRow rowRecur = ((RecurRow)(this.NewRow()));
                rowRecur.ItemArray = new object[] {
                        null,
                        parentAccountsRow[0],
                        dueDate,
                        reference,
                        description,
                        category,
                        flags,
                        amount,
                        txToAccount,
                        trType,
                        note,
                        remind,
                        every,
                        split,
                        auto};
                this.Rows.Add(rowRecur);
                return rowRecur;
            }
            [DebuggerNonUserCode()]
            public RecurRow FindById(int id) {
                return ((RecurRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                RecurDataTable cln = ((RecurDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new RecurDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnAccountId = base.Columns["AC_ID"];
                this.columnDueDate = base.Columns["DUE_DATE"];
                this.columnRef = base.Columns["REF"];
                this.columnDescription = base.Columns["DESCRIPTION"];
                this.columnCategory = base.Columns["CAT"];
                this.columnFlags = base.Columns["FLAGS"];
                this.columnAmount = base.Columns["AMOUNT"];
                this.columnTxToAccount = base.Columns["TX_TO_AC"];
                this.columnTrType = base.Columns["TR_TYPE"];
                this.columnNote = base.Columns["NOTE"];
                this.columnRemind = base.Columns["REMIND"];
                this.columnEvery = base.Columns["EVERY"];
                this.columnSplit = base.Columns["SPLIT"];
                this.columnAuto = base.Columns["AUTO"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnAccountId = new System.Data.DataColumn("AC_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountId);
                this.columnDueDate = new System.Data.DataColumn("DUE_DATE", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDueDate);
                this.columnRef = new System.Data.DataColumn("REF", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRef);
                this.columnDescription = new System.Data.DataColumn("DESCRIPTION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnCategory = new System.Data.DataColumn("CAT", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategory);
                this.columnFlags = new System.Data.DataColumn("FLAGS", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlags);
                this.columnAmount = new System.Data.DataColumn("AMOUNT", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAmount);
                this.columnTxToAccount = new System.Data.DataColumn("TX_TO_AC", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTxToAccount);
                this.columnTrType = new System.Data.DataColumn("TR_TYPE", typeof(byte), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrType);
                this.columnNote = new System.Data.DataColumn("NOTE", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnNote);
                this.columnRemind = new System.Data.DataColumn("REMIND", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRemind);
                this.columnEvery = new System.Data.DataColumn("EVERY", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnEvery);
                this.columnSplit = new System.Data.DataColumn("SPLIT", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnSplit);
                this.columnAuto = new System.Data.DataColumn("AUTO", typeof(bool), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuto);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnAccountId.DefaultValue = ((int)(-1));
                this.columnFlags.DefaultValue = ((int)(0));
                this.columnAmount.DefaultValue = ((decimal)(0));
                this.columnTxToAccount.AllowDBNull = false;
                this.columnTxToAccount.DefaultValue = ((int)(-1));
                this.columnTrType.DefaultValue = ((byte)(0));
                this.columnSplit.DefaultValue = ((int)(-1));
            }
            [DebuggerNonUserCode()]
            public RecurRow NewRecurRow() {
                return ((RecurRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new RecurRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(RecurRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.RecurRowChanged != null)) {
                    this.RecurRowChanged(this, new RecurRowChangeEvent(((RecurRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.RecurRowChanging != null)) {
                    this.RecurRowChanging(this, new RecurRowChangeEvent(((RecurRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.RecurRowDeleted != null)) {
                    this.RecurRowDeleted(this, new RecurRowChangeEvent(((RecurRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.RecurRowDeleting != null)) {
                    this.RecurRowDeleting(this, new RecurRowChangeEvent(((RecurRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(RecurRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "RECURDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransSplitDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnTrId;
            private System.Data.DataColumn columnCategory;
            private System.Data.DataColumn columnNote;
            private System.Data.DataColumn columnAmount;
            private System.Data.DataColumn columnRecurId;
            public event TransSplitRowChangeEventHandler TransSplitRowChanging;
            public event TransSplitRowChangeEventHandler TransSplitRowChanged;
            public event TransSplitRowChangeEventHandler TransSplitRowDeleting;
            public event TransSplitRowChangeEventHandler TransSplitRowDeleted;
            [DebuggerNonUserCode()]
            public TransSplitDataTable() {
                this.TableName = "TRANS_SPLIT";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal TransSplitDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected TransSplitDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn TrIdColumn {
                get {
                    return this.columnTrId;
                }
            }
            public System.Data.DataColumn CategoryColumn {
                get {
                    return this.columnCategory;
                }
            }
            public System.Data.DataColumn NoteColumn {
                get {
                    return this.columnNote;
                }
            }
            public System.Data.DataColumn AmountColumn {
                get {
                    return this.columnAmount;
                }
            }
            public System.Data.DataColumn RecurIdColumn {
                get {
                    return this.columnRecurId;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public TransSplitRow this[int index] {
                get {
                    return ((TransSplitRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(TransSplitRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public TransSplitRow AddTransSplitRow(SummaryRow parentTransRow, int category, string note, decimal amount, int recurId) {
                TransSplitRow rowTransSplit = ((TransSplitRow)(this.NewRow()));
                rowTransSplit.ItemArray = new object[] {
                        null,
                        parentTransRow[0],
                        category,
                        note,
                        amount,
                        recurId};
                this.Rows.Add(rowTransSplit);
                return rowTransSplit;
            }
            [DebuggerNonUserCode()]
            public TransSplitRow FindById(int id) {
                return ((TransSplitRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                TransSplitDataTable cln = ((TransSplitDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new TransSplitDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnTrId = base.Columns["TR_ID"];
                this.columnCategory = base.Columns["CAT"];
                this.columnNote = base.Columns["NOTE"];
                this.columnAmount = base.Columns["AMOUNT"];
                this.columnRecurId = base.Columns["RECUR_ID"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnTrId = new System.Data.DataColumn("TR_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrId);
                this.columnCategory = new System.Data.DataColumn("CAT", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategory);
                this.columnNote = new System.Data.DataColumn("NOTE", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnNote);
                this.columnAmount = new System.Data.DataColumn("AMOUNT", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAmount);
                this.columnRecurId = new System.Data.DataColumn("RECUR_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecurId);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnAmount.DefaultValue = ((decimal)(0));
            }
            [DebuggerNonUserCode()]
            public TransSplitRow NewTransSplitRow() {
                return ((TransSplitRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new TransSplitRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(TransSplitRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.TransSplitRowChanged != null)) {
                    this.TransSplitRowChanged(this, new TransSplitRowChangeEvent(((TransSplitRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.TransSplitRowChanging != null)) {
                    this.TransSplitRowChanging(this, new TransSplitRowChangeEvent(((TransSplitRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.TransSplitRowDeleted != null)) {
                    this.TransSplitRowDeleted(this, new TransSplitRowChangeEvent(((TransSplitRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.TransSplitRowDeleting != null)) {
                    this.TransSplitRowDeleting(this, new TransSplitRowChangeEvent(((TransSplitRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(TransSplitRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "TRANS_SPLITDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BudgetDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnAccountId;
            private System.Data.DataColumn columnCategory;
            private System.Data.DataColumn columnGoal;
            private System.Data.DataColumn columnPeriod;
            private System.Data.DataColumn columnStartDate;
            public event BudgetRowChangeEventHandler BudgetRowChanging;
            public event BudgetRowChangeEventHandler BudgetRowChanged;
            public event BudgetRowChangeEventHandler BudgetRowDeleting;
            public event BudgetRowChangeEventHandler BudgetRowDeleted;
            [DebuggerNonUserCode()]
            public BudgetDataTable() {
                this.TableName = "BUDGET";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal BudgetDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected BudgetDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn AccountIdColumn {
                get {
                    return this.columnAccountId;
                }
            }
            public System.Data.DataColumn CategoryColumn {
                get {
                    return this.columnCategory;
                }
            }
            public System.Data.DataColumn GoalColumn {
                get {
                    return this.columnGoal;
                }
            }
            public System.Data.DataColumn PeriodColumn {
                get {
                    return this.columnPeriod;
                }
            }
            public System.Data.DataColumn StartDateColumn {
                get {
                    return this.columnStartDate;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public BudgetRow this[int index] {
                get {
                    return ((BudgetRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(BudgetRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public BudgetRow AddBudgetRow(TransactionRow parentAccountsRow, int category, decimal goal, int period, System.DateTime startDate) {
                BudgetRow rowBudget = ((BudgetRow)(this.NewRow()));
                rowBudget.ItemArray = new object[] {
                        null,
                        parentAccountsRow[0],
                        category,
                        goal,
                        period,
                        startDate};
                this.Rows.Add(rowBudget);
                return rowBudget;
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                BudgetDataTable cln = ((BudgetDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new BudgetDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnAccountId = base.Columns["AC_ID"];
                this.columnCategory = base.Columns["CAT"];
                this.columnGoal = base.Columns["GOAL"];
                this.columnPeriod = base.Columns["PERIOD"];
                this.columnStartDate = base.Columns["STARTDATE"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnAccountId = new System.Data.DataColumn("AC_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccountId);
                this.columnCategory = new System.Data.DataColumn("CAT", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategory);
                this.columnGoal = new System.Data.DataColumn("GOAL", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnGoal);
                this.columnPeriod = new System.Data.DataColumn("PERIOD", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeriod);
                this.columnStartDate = new System.Data.DataColumn("STARTDATE", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnStartDate);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, false));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnAccountId.AllowDBNull = false;
                this.columnPeriod.AllowDBNull = false;
                this.columnPeriod.DefaultValue = ((int)(-1));
            }
            [DebuggerNonUserCode()]
            public BudgetRow NewBudgetRow() {
                return ((BudgetRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new BudgetRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(BudgetRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.BudgetRowChanged != null)) {
                    this.BudgetRowChanged(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.BudgetRowChanging != null)) {
                    this.BudgetRowChanging(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.BudgetRowDeleted != null)) {
                    this.BudgetRowDeleted(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.BudgetRowDeleting != null)) {
                    this.BudgetRowDeleting(this, new BudgetRowChangeEvent(((BudgetRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(BudgetRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "BUDGETDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ItransDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnInvId;
            private System.Data.DataColumn columnTrDate;
            private System.Data.DataColumn columnTrType;
            private System.Data.DataColumn columnDescription;
            private System.Data.DataColumn columnPrice;
            private System.Data.DataColumn columnQty;
            private System.Data.DataColumn columnAmount;
            private System.Data.DataColumn columnTrValue;
            private System.Data.DataColumn columnCftxId;
            public event ItransRowChangeEventHandler ItransRowChanging;
            public event ItransRowChangeEventHandler ItransRowChanged;
            public event ItransRowChangeEventHandler ItransRowDeleting;
            public event ItransRowChangeEventHandler ItransRowDeleted;
            [DebuggerNonUserCode()]
            public ItransDataTable() {
                this.TableName = "ITRANS";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal ItransDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected ItransDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn InvIdColumn {
                get {
                    return this.columnInvId;
                }
            }
            public System.Data.DataColumn TrDateColumn {
                get {
                    return this.columnTrDate;
                }
            }
            public System.Data.DataColumn TrTypeColumn {
                get {
                    return this.columnTrType;
                }
            }
            public System.Data.DataColumn DescriptionColumn {
                get {
                    return this.columnDescription;
                }
            }
            public System.Data.DataColumn PriceColumn {
                get {
                    return this.columnPrice;
                }
            }
            public System.Data.DataColumn QtyColumn {
                get {
                    return this.columnQty;
                }
            }
            public System.Data.DataColumn AmountColumn {
                get {
                    return this.columnAmount;
                }
            }
            public System.Data.DataColumn TrValueColumn {
                get {
                    return this.columnTrValue;
                }
            }
            public System.Data.DataColumn CftxIdColumn {
                get {
                    return this.columnCftxId;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public ItransRow this[int index] {
                get {
                    return ((ItransRow)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(ItransRow row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public ItransRow AddItransRow(TransactionRow parentAccountsRow, System.DateTime trDate, int trType, string description, decimal price, decimal qty, decimal amount, decimal trValue, int cftxId) {
                ItransRow rowItrans = ((ItransRow)(this.NewRow()));
                rowItrans.ItemArray = new object[] {
                        null,
                        parentAccountsRow[0],
                        trDate,
                        trType,
                        description,
                        price,
                        qty,
                        amount,
                        trValue,
                        cftxId};
                this.Rows.Add(rowItrans);
                return rowItrans;
            }
            [DebuggerNonUserCode()]
            public ItransRow FindById(int id) {
                return ((ItransRow)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                ItransDataTable cln = ((ItransDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new ItransDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnInvId = base.Columns["INV_ID"];
                this.columnTrDate = base.Columns["TRDATE"];
                this.columnTrType = base.Columns["TRTYPE"];
                this.columnDescription = base.Columns["DESCRIPTION"];
                this.columnPrice = base.Columns["PRICE"];
                this.columnQty = base.Columns["QTY"];
                this.columnAmount = base.Columns["AMOUNT"];
                this.columnTrValue = base.Columns["TRVALUE"];
                this.columnCftxId = base.Columns["CFTX_ID"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnInvId = new System.Data.DataColumn("INV_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnInvId);
                this.columnTrDate = new System.Data.DataColumn("TRDATE", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrDate);
                this.columnTrType = new System.Data.DataColumn("TRTYPE", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrType);
                this.columnDescription = new System.Data.DataColumn("DESCRIPTION", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnPrice = new System.Data.DataColumn("PRICE", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrice);
                this.columnQty = new System.Data.DataColumn("QTY", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnQty);
                this.columnAmount = new System.Data.DataColumn("AMOUNT", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAmount);
                this.columnTrValue = new System.Data.DataColumn("TRVALUE", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrValue);
                this.columnCftxId = new System.Data.DataColumn("CFTX_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCftxId);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
                this.columnInvId.DefaultValue = ((int)(-1));
            }
            [DebuggerNonUserCode()]
            public ItransRow NewItransRow() {
                return ((ItransRow)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new ItransRow(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(ItransRow);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ItransRowChanged != null)) {
                    this.ItransRowChanged(this, new ItransRowChangeEvent(((ItransRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ItransRowChanging != null)) {
                    this.ItransRowChanging(this, new ItransRowChangeEvent(((ItransRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ItransRowDeleted != null)) {
                    this.ItransRowDeleted(this, new ItransRowChangeEvent(((ItransRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ItransRowDeleting != null)) {
                    this.ItransRowDeleting(this, new ItransRowChangeEvent(((ItransRow)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(ItransRow row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "ITRANSDataTable");
            }
        }
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class IpricesDataTable : System.Data.DataTable, System.Collections.IEnumerable {
            private System.Data.DataColumn columnId;
            private System.Data.DataColumn columnInvId;
            private System.Data.DataColumn columnTrDate;
            private System.Data.DataColumn columnPrice;
            private System.Data.DataColumn columnQtyHeld;
            public event IpricesRowChangeEventHandler IpricesRowChanging;
            public event IpricesRowChangeEventHandler IpricesRowChanged;
            public event IpricesRowChangeEventHandler IpricesRowDeleting;
            public event IpricesRowChangeEventHandler IpricesRowDeleted;
            [DebuggerNonUserCode()]
            public IpricesDataTable() {
                this.TableName = "IPRICES";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            [DebuggerNonUserCode()]
            internal IpricesDataTable(System.Data.DataTable table) {
                CopyTableSettings(this, table);
            }
            [DebuggerNonUserCode()]
            protected IpricesDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.BindColumns();
            }
            public System.Data.DataColumn IdColumn {
                get {
                    return this.columnId;
                }
            }
            public System.Data.DataColumn InvIdColumn {
                get {
                    return this.columnInvId;
                }
            }
            public System.Data.DataColumn TrDateColumn {
                get {
                    return this.columnTrDate;
                }
            }
            public System.Data.DataColumn PriceColumn {
                get {
                    return this.columnPrice;
                }
            }
            public System.Data.DataColumn QtyHeldColumn {
                get {
                    return this.columnQtyHeld;
                }
            }
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            public TransactionRecord this[int index] {
                get {
                    return ((TransactionRecord)(this.Rows[index]));
                }
            }
            [DebuggerNonUserCode()]
            public void AddRow(TransactionRecord row) {
                this.Rows.Add(row);
            }
            [DebuggerNonUserCode()]
            public TransactionRecord AddIpricesRow(TransactionRow parentAccountsRow, System.DateTime trDate, decimal price, decimal qtyHeld) {
                TransactionRecord rowIprices = ((TransactionRecord)(this.NewRow()));
                rowIprices.ItemArray = new object[] {
                        null,
                        parentAccountsRow[0],
                        trDate,
                        price,
                        qtyHeld};
                this.Rows.Add(rowIprices);
                return rowIprices;
            }
            [DebuggerNonUserCode()]
            public TransactionRecord FindById(int id) {
                return ((TransactionRecord)(this.Rows.Find(new object[] {
                            id})));
            }
            [DebuggerNonUserCode()]
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            [DebuggerNonUserCode()]
            public override System.Data.DataTable Clone() {
                IpricesDataTable cln = ((IpricesDataTable)(base.Clone()));
                cln.BindColumns();
                return cln;
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataTable CreateInstance() {
                return new IpricesDataTable();
            }
            [DebuggerNonUserCode()]
            internal void BindColumns() {
                this.columnId = base.Columns["ID"];
                this.columnInvId = base.Columns["INV_ID"];
                this.columnTrDate = base.Columns["TRDATE"];
                this.columnPrice = base.Columns["PRICE"];
                this.columnQtyHeld = base.Columns["QTY_HELD"];
            }
            [DebuggerNonUserCode()]
            private void InitClass() {
                this.columnId = new System.Data.DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnId);
                this.columnInvId = new System.Data.DataColumn("INV_ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnInvId);
                this.columnTrDate = new System.Data.DataColumn("TRDATE", typeof(System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrDate);
                this.columnPrice = new System.Data.DataColumn("PRICE", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrice);
                this.columnQtyHeld = new System.Data.DataColumn("QTY_HELD", typeof(decimal), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnQtyHeld);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnId}, true));
                this.columnId.AutoIncrement = true;
                this.columnId.AllowDBNull = false;
                this.columnId.Unique = true;
            }
            [DebuggerNonUserCode()]
            public TransactionRecord NewIpricesRow() {
                return ((TransactionRecord)(this.NewRow()));
            }
            [DebuggerNonUserCode()]
            protected override System.Data.DataRow NewRowFromBuilder(System.Data.DataRowBuilder builder) {
                return new TransactionRecord(builder);
            }
            [DebuggerNonUserCode()]
            protected override System.Type GetRowType() {
                return typeof(TransactionRecord);
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.IpricesRowChanged != null)) {
                    this.IpricesRowChanged(this, new IpricesRowChangeEvent(((TransactionRecord)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.IpricesRowChanging != null)) {
                    this.IpricesRowChanging(this, new IpricesRowChangeEvent(((TransactionRecord)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.IpricesRowDeleted != null)) {
                    this.IpricesRowDeleted(this, new IpricesRowChangeEvent(((TransactionRecord)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.IpricesRowDeleting != null)) {
                    this.IpricesRowDeleting(this, new IpricesRowChangeEvent(((TransactionRecord)(e.Row)), e.Action));
                }
            }
            [DebuggerNonUserCode()]
            public void RemoveRow(TransactionRecord row) {
                this.Rows.Remove(row);
            }
            [DebuggerNonUserCode()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                return BuildTableSchema(xs, "IPRICESDataTable");
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransactionRow : System.Data.DataRow {
            private AccountsDataTable tableAccounts;
            [DebuggerNonUserCode()]
            internal TransactionRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAccounts = ((AccountsDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableAccounts.IdColumn]));
                }
                set {
                    this[this.tableAccounts.IdColumn] = value;
                }
            }
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.NameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'NAME\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.NameColumn] = value;
                }
            }
            public decimal Balance {
                get {
                    try {
                        return ((decimal)(this[this.tableAccounts.BalanceColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'BALANCE\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.BalanceColumn] = value;
                }
            }
            public int Flags {
                get {
                    try {
                        return ((int)(this[this.tableAccounts.FlagsColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FLAGS\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.FlagsColumn] = value;
                }
            }
            public int ParentId {
                get {
                    try {
                        return ((int)(this[this.tableAccounts.ParentIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'PARENT_ID\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.ParentIdColumn] = value;
                }
            }
            public string Bank {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.BankColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'BANK\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.BankColumn] = value;
                }
            }
            public string Code {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.CodeColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CODE\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.CodeColumn] = value;
                }
            }
            public string Number {
                get {
                    if (this.IsNumberNull()) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tableAccounts.NumberColumn]));
                }
                set {
                    this[this.tableAccounts.NumberColumn] = value;
                }
            }
            public string Web {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.WebColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'WEB\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.WebColumn] = value;
                }
            }
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.DescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DECSRIPTION\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.DescriptionColumn] = value;
                }
            }
            public string Note {
                get {
                    try {
                        return ((string)(this[this.tableAccounts.NoteColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'NOTE\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.NoteColumn] = value;
                }
            }
            public System.DateTime LastTrans {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableAccounts.LastTransColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'LAST_TRANS\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.LastTransColumn] = value;
                }
            }
            public System.DateTime LastRecon {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableAccounts.LastReconColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'LAST_RECON\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.LastReconColumn] = value;
                }
            }
            public int AccountType {
                get {
                    try {
                        return ((int)(this[this.tableAccounts.ActypeColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'ACTYPE\' in table \'ACCOUNTS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccounts.ActypeColumn] = value;
                }
            }
            [DebuggerNonUserCode()]
            public bool IsNameNull() {
                return this.IsNull(this.tableAccounts.NameColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNameNull() {
                this[this.tableAccounts.NameColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsBalanceNull() {
                return this.IsNull(this.tableAccounts.BalanceColumn);
            }
            [DebuggerNonUserCode()]
            public void SetBalanceNull() {
                this[this.tableAccounts.BalanceColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsFlagsNull() {
                return this.IsNull(this.tableAccounts.FlagsColumn);
            }
            [DebuggerNonUserCode()]
            public void SetFlagsNull() {
                this[this.tableAccounts.FlagsColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsParentIdNull() {
                return this.IsNull(this.tableAccounts.ParentIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetParentIdNull() {
                this[this.tableAccounts.ParentIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsBankNull() {
                return this.IsNull(this.tableAccounts.BankColumn);
            }
            [DebuggerNonUserCode()]
            public void SetBankNull() {
                this[this.tableAccounts.BankColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsCodeNull() {
                return this.IsNull(this.tableAccounts.CodeColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCodeNull() {
                this[this.tableAccounts.CodeColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableAccounts.NumberColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNumberNull() {
                this[this.tableAccounts.NumberColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsWebNull() {
                return this.IsNull(this.tableAccounts.WebColumn);
            }
            [DebuggerNonUserCode()]
            public void SetWebNull() {
                this[this.tableAccounts.WebColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableAccounts.DescriptionColumn);
            }
            [DebuggerNonUserCode()]
            public void SetDescriptionNull() {
                this[this.tableAccounts.DescriptionColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNoteNull() {
                return this.IsNull(this.tableAccounts.NoteColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNoteNull() {
                this[this.tableAccounts.NoteColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsLastTransNull() {
                return this.IsNull(this.tableAccounts.LastTransColumn);
            }
            [DebuggerNonUserCode()]
            public void SetLastTransNull() {
                this[this.tableAccounts.LastTransColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsLastReconNull() {
                return this.IsNull(this.tableAccounts.LastReconColumn);
            }
            [DebuggerNonUserCode()]
            public void SetLastReconNull() {
                this[this.tableAccounts.LastReconColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAccountTypeNull() {
                return this.IsNull(this.tableAccounts.ActypeColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAccountTypeNull() {
                this[this.tableAccounts.ActypeColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public TransactionRecord[] GetIpricesRows() {
                return ((TransactionRecord[])(this.GetChildRows(this.Table.ChildRelations["FK_ACCOUNTS_IPRICES"])));
            }
            [DebuggerNonUserCode()]
            public ItransRow[] GetItransRows() {
                return ((ItransRow[])(this.GetChildRows(this.Table.ChildRelations["FK_ACCOUNTS_ITRANS"])));
            }
            [DebuggerNonUserCode()]
            public BudgetRow[] GetBudgetRows() {
                return ((BudgetRow[])(this.GetChildRows(this.Table.ChildRelations["FK_ACCOUNTS_BudgetAccount"])));
            }
            [DebuggerNonUserCode()]
            public RecurRow[] GetRecurRows() {
                return ((RecurRow[])(this.GetChildRows(this.Table.ChildRelations["FK_ACCOUNTS_RECUR"])));
            }
            [DebuggerNonUserCode()]
            public SummaryRow[] GetTransRows() {
                return ((SummaryRow[])(this.GetChildRows(this.Table.ChildRelations["FK_ACCOUNTS_TRANS"])));
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SummaryRow : System.Data.DataRow {
            private TransDataTable tableTrans;
            [DebuggerNonUserCode()]
            internal SummaryRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTrans = ((TransDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableTrans.IdColumn]));
                }
                set {
                    this[this.tableTrans.IdColumn] = value;
                }
            }
            public int AccountId {
                get {
                    try {
                        return ((int)(this[this.tableTrans.AccountIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AC_ID\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.AccountIdColumn] = value;
                }
            }
            public System.DateTime TrDate {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableTrans.TrDateColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TRDATE\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.TrDateColumn] = value;
                }
            }
            public string Reference {
                get {
                    if (this.IsReferenceNull()) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tableTrans.RefColumn]));
                }
                set {
                    this[this.tableTrans.RefColumn] = value;
                }
            }
            public string Description {
                get {
                    if (this.IsDescriptionNull()) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tableTrans.DescriptionColumn]));
                }
                set {
                    this[this.tableTrans.DescriptionColumn] = value;
                }
            }
            public int Category {
                get {
                    try {
                        return ((int)(this[this.tableTrans.CategoryColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CAT\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.CategoryColumn] = value;
                }
            }
            public int Flags {
                get {
                    try {
                        return ((int)(this[this.tableTrans.FlagsColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FLAGS\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.FlagsColumn] = value;
                }
            }
            public decimal Amount {
                get {
                    try {
                        return ((decimal)(this[this.tableTrans.AmountColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AMOUNT\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.AmountColumn] = value;
                }
            }
            public int TxId {
                get {
                    try {
                        return ((int)(this[this.tableTrans.TxIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TX_ID\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.TxIdColumn] = value;
                }
            }
            public byte Cleared {
                get {
                    try {
                        return ((byte)(this[this.tableTrans.ClearedColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CLR\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.ClearedColumn] = value;
                }
            }
            public string Note {
                get {
                    if (this.IsNoteNull()) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tableTrans.NoteColumn]));
                }
                set {
                    this[this.tableTrans.NoteColumn] = value;
                }
            }
            public int ItxId {
                get {
                    try {
                        return ((int)(this[this.tableTrans.ItxIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'ITX_ID\' in table \'TRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTrans.ItxIdColumn] = value;
                }
            }
            public TransactionRow Account {
                get {
                    return ((TransactionRow)(this.GetParentRow(this.Table.ParentRelations["FK_ACCOUNTS_TRANS"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ACCOUNTS_TRANS"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsAccountIdNull() {
                return this.IsNull(this.tableTrans.AccountIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAccountIdNull() {
                this[this.tableTrans.AccountIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrDateNull() {
                return this.IsNull(this.tableTrans.TrDateColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrDateNull() {
                this[this.tableTrans.TrDateColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsReferenceNull() {
                return this.IsNull(this.tableTrans.RefColumn);
            }
            [DebuggerNonUserCode()]
            public void SetReferenceNull() {
                this[this.tableTrans.RefColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableTrans.DescriptionColumn);
            }
            [DebuggerNonUserCode()]
            public void SetDescriptionNull() {
                this[this.tableTrans.DescriptionColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsCategoryNull() {
                return this.IsNull(this.tableTrans.CategoryColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCategoryNull() {
                this[this.tableTrans.CategoryColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsFlagsNull() {
                return this.IsNull(this.tableTrans.FlagsColumn);
            }
            [DebuggerNonUserCode()]
            public void SetFlagsNull() {
                this[this.tableTrans.FlagsColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAmountNull() {
                return this.IsNull(this.tableTrans.AmountColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAmountNull() {
                this[this.tableTrans.AmountColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTxIdNull() {
                return this.IsNull(this.tableTrans.TxIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTxIdNull() {
                this[this.tableTrans.TxIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsClearedNull() {
                return this.IsNull(this.tableTrans.ClearedColumn);
            }
            [DebuggerNonUserCode()]
            public void SetClearedNull() {
                this[this.tableTrans.ClearedColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNoteNull() {
                return this.IsNull(this.tableTrans.NoteColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNoteNull() {
                this[this.tableTrans.NoteColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsItxIdNull() {
                return this.IsNull(this.tableTrans.ItxIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetItxIdNull() {
                this[this.tableTrans.ItxIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public TransSplitRow[] GetTransSplitRows() {
                return ((TransSplitRow[])(this.GetChildRows(this.Table.ChildRelations["FK_TRANS_TRANS_SPLIT"])));
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AccountRow : System.Data.DataRow {
            private CategoryDataTable tableCategory;
            [DebuggerNonUserCode()]
            internal AccountRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCategory = ((CategoryDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableCategory.IdColumn]));
                }
                set {
                    this[this.tableCategory.IdColumn] = value;
                }
            }
            public int ParentId {
                get {
                    try {
                        return ((int)(this[this.tableCategory.ParentIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'PARENT_ID\' in table \'CATEGORY\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCategory.ParentIdColumn] = value;
                }
            }
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCategory.NameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'NAME\' in table \'CATEGORY\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCategory.NameColumn] = value;
                }
            }
            [DebuggerNonUserCode()]
            public bool IsParentIdNull() {
                return this.IsNull(this.tableCategory.ParentIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetParentIdNull() {
                this[this.tableCategory.ParentIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCategory.NameColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNameNull() {
                this[this.tableCategory.NameColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class RecurRow : System.Data.DataRow {
            private RecurDataTable tableRecur;
            [DebuggerNonUserCode()]
            internal RecurRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRecur = ((RecurDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableRecur.IdColumn]));
                }
                set {
                    this[this.tableRecur.IdColumn] = value;
                }
            }
            public int AccountId {
                get {
                    try {
                        return ((int)(this[this.tableRecur.AccountIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AC_ID\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.AccountIdColumn] = value;
                }
            }
            public System.DateTime DueDate {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableRecur.DueDateColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DUE_DATE\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.DueDateColumn] = value;
                }
            }
            public string Reference {
                get {
                    try {
                        return ((string)(this[this.tableRecur.RefColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'REF\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.RefColumn] = value;
                }
            }
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tableRecur.DescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DESCRIPTION\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.DescriptionColumn] = value;
                }
            }
            public int Category {
                get {
                    try {
                        return ((int)(this[this.tableRecur.CategoryColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CAT\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.CategoryColumn] = value;
                }
            }
            public int Flags {
                get {
                    try {
                        return ((int)(this[this.tableRecur.FlagsColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FLAGS\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.FlagsColumn] = value;
                }
            }
            public decimal Amount {
                get {
                    try {
                        return ((decimal)(this[this.tableRecur.AmountColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AMOUNT\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.AmountColumn] = value;
                }
            }
            public int TxToAccount {
                get {
                    return ((int)(this[this.tableRecur.TxToAccountColumn]));
                }
                set {
                    this[this.tableRecur.TxToAccountColumn] = value;
                }
            }
            public byte TrType {
                get {
                    try {
                        return ((byte)(this[this.tableRecur.TrTypeColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TR_TYPE\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.TrTypeColumn] = value;
                }
            }
            public string Note {
                get {
                    try {
                        return ((string)(this[this.tableRecur.NoteColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'NOTE\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.NoteColumn] = value;
                }
            }
            public int Remind {
                get {
                    try {
                        return ((int)(this[this.tableRecur.RemindColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'REMIND\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.RemindColumn] = value;
                }
            }
            public int Every {
                get {
                    try {
                        return ((int)(this[this.tableRecur.EveryColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'EVERY\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.EveryColumn] = value;
                }
            }
            public int Split {
                get {
                    try {
                        return ((int)(this[this.tableRecur.SplitColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SPLIT\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.SplitColumn] = value;
                }
            }
            public bool Auto {
                get {
                    try {
                        return ((bool)(this[this.tableRecur.AutoColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AUTO\' in table \'RECUR\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRecur.AutoColumn] = value;
                }
            }
            public TransactionRow Account {
                get {
                    return ((TransactionRow)(this.GetParentRow(this.Table.ParentRelations["FK_ACCOUNTS_RECUR"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ACCOUNTS_RECUR"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsAccountIdNull() {
                return this.IsNull(this.tableRecur.AccountIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAccountIdNull() {
                this[this.tableRecur.AccountIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsDueDateNull() {
                return this.IsNull(this.tableRecur.DueDateColumn);
            }
            [DebuggerNonUserCode()]
            public void SetDueDateNull() {
                this[this.tableRecur.DueDateColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsReferenceNull() {
                return this.IsNull(this.tableRecur.RefColumn);
            }
            [DebuggerNonUserCode()]
            public void SetReferenceNull() {
                this[this.tableRecur.RefColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableRecur.DescriptionColumn);
            }
            [DebuggerNonUserCode()]
            public void SetDescriptionNull() {
                this[this.tableRecur.DescriptionColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsCategoryNull() {
                return this.IsNull(this.tableRecur.CategoryColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCategoryNull() {
                this[this.tableRecur.CategoryColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsFlagsNull() {
                return this.IsNull(this.tableRecur.FlagsColumn);
            }
            [DebuggerNonUserCode()]
            public void SetFlagsNull() {
                this[this.tableRecur.FlagsColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAmountNull() {
                return this.IsNull(this.tableRecur.AmountColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAmountNull() {
                this[this.tableRecur.AmountColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrTypeNull() {
                return this.IsNull(this.tableRecur.TrTypeColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrTypeNull() {
                this[this.tableRecur.TrTypeColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNoteNull() {
                return this.IsNull(this.tableRecur.NoteColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNoteNull() {
                this[this.tableRecur.NoteColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsRemindNull() {
                return this.IsNull(this.tableRecur.RemindColumn);
            }
            [DebuggerNonUserCode()]
            public void SetRemindNull() {
                this[this.tableRecur.RemindColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsEveryNull() {
                return this.IsNull(this.tableRecur.EveryColumn);
            }
            [DebuggerNonUserCode()]
            public void SetEveryNull() {
                this[this.tableRecur.EveryColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsSplitNull() {
                return this.IsNull(this.tableRecur.SplitColumn);
            }
            [DebuggerNonUserCode()]
            public void SetSplitNull() {
                this[this.tableRecur.SplitColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAutoNull() {
                return this.IsNull(this.tableRecur.AutoColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAutoNull() {
                this[this.tableRecur.AutoColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransSplitRow : System.Data.DataRow {
            private TransSplitDataTable tableTransSplit;
            [DebuggerNonUserCode()]
            internal TransSplitRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTransSplit = ((TransSplitDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableTransSplit.IdColumn]));
                }
                set {
                    this[this.tableTransSplit.IdColumn] = value;
                }
            }
            public int TrId {
                get {
                    try {
                        return ((int)(this[this.tableTransSplit.TrIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TR_ID\' in table \'TRANS_SPLIT\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTransSplit.TrIdColumn] = value;
                }
            }
            public int Category {
                get {
                    try {
                        return ((int)(this[this.tableTransSplit.CategoryColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CAT\' in table \'TRANS_SPLIT\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTransSplit.CategoryColumn] = value;
                }
            }
            public string Note {
                get {
                    try {
                        return ((string)(this[this.tableTransSplit.NoteColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'NOTE\' in table \'TRANS_SPLIT\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTransSplit.NoteColumn] = value;
                }
            }
            public decimal Amount {
                get {
                    try {
                        return ((decimal)(this[this.tableTransSplit.AmountColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AMOUNT\' in table \'TRANS_SPLIT\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTransSplit.AmountColumn] = value;
                }
            }
            public int RecurId {
                get {
                    try {
                        return ((int)(this[this.tableTransSplit.RecurIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'RECUR_ID\' in table \'TRANS_SPLIT\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTransSplit.RecurIdColumn] = value;
                }
            }
            public SummaryRow Transaction {
                get {
                    return ((SummaryRow)(this.GetParentRow(this.Table.ParentRelations["FK_TRANS_TRANS_SPLIT"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_TRANS_TRANS_SPLIT"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsTrIdNull() {
                return this.IsNull(this.tableTransSplit.TrIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrIdNull() {
                this[this.tableTransSplit.TrIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsCategoryNull() {
                return this.IsNull(this.tableTransSplit.CategoryColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCategoryNull() {
                this[this.tableTransSplit.CategoryColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsNoteNull() {
                return this.IsNull(this.tableTransSplit.NoteColumn);
            }
            [DebuggerNonUserCode()]
            public void SetNoteNull() {
                this[this.tableTransSplit.NoteColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAmountNull() {
                return this.IsNull(this.tableTransSplit.AmountColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAmountNull() {
                this[this.tableTransSplit.AmountColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsRecurIdNull() {
                return this.IsNull(this.tableTransSplit.RecurIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetRecurIdNull() {
                this[this.tableTransSplit.RecurIdColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BudgetRow : System.Data.DataRow {
            private BudgetDataTable tableBudget;
            [DebuggerNonUserCode()]
            internal BudgetRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBudget = ((BudgetDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableBudget.IdColumn]));
                }
                set {
                    this[this.tableBudget.IdColumn] = value;
                }
            }
            public int AccountId {
                get {
                    return ((int)(this[this.tableBudget.AccountIdColumn]));
                }
                set {
                    this[this.tableBudget.AccountIdColumn] = value;
                }
            }
            public int Category {
                get {
                    try {
                        return ((int)(this[this.tableBudget.CategoryColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CAT\' in table \'BUDGET\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBudget.CategoryColumn] = value;
                }
            }
            public decimal Goal {
                get {
                    try {
                        return ((decimal)(this[this.tableBudget.GoalColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'GOAL\' in table \'BUDGET\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBudget.GoalColumn] = value;
                }
            }
            public int Period {
                get {
                    return ((int)(this[this.tableBudget.PeriodColumn]));
                }
                set {
                    this[this.tableBudget.PeriodColumn] = value;
                }
            }
            public System.DateTime StartDate {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableBudget.StartDateColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'STARTDATE\' in table \'BUDGET\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBudget.StartDateColumn] = value;
                }
            }
            public TransactionRow Account {
                get {
                    return ((TransactionRow)(this.GetParentRow(this.Table.ParentRelations["FK_ACCOUNTS_BudgetAccount"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ACCOUNTS_BudgetAccount"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsCategoryNull() {
                return this.IsNull(this.tableBudget.CategoryColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCategoryNull() {
                this[this.tableBudget.CategoryColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsGoalNull() {
                return this.IsNull(this.tableBudget.GoalColumn);
            }
            [DebuggerNonUserCode()]
            public void SetGoalNull() {
                this[this.tableBudget.GoalColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsStartDateNull() {
                return this.IsNull(this.tableBudget.StartDateColumn);
            }
            [DebuggerNonUserCode()]
            public void SetStartDateNull() {
                this[this.tableBudget.StartDateColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ItransRow : System.Data.DataRow {
            private ItransDataTable tableItrans;
            [DebuggerNonUserCode()]
            internal ItransRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableItrans = ((ItransDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableItrans.IdColumn]));
                }
                set {
                    this[this.tableItrans.IdColumn] = value;
                }
            }
            public int InvId {
                get {
                    try {
                        return ((int)(this[this.tableItrans.InvIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'INV_ID\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.InvIdColumn] = value;
                }
            }
            public System.DateTime TrDate {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableItrans.TrDateColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TRDATE\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.TrDateColumn] = value;
                }
            }
            public int TrType {
                get {
                    try {
                        return ((int)(this[this.tableItrans.TrTypeColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TRTYPE\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.TrTypeColumn] = value;
                }
            }
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tableItrans.DescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'DESCRIPTION\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.DescriptionColumn] = value;
                }
            }
            public decimal Price {
                get {
                    try {
                        return ((decimal)(this[this.tableItrans.PriceColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'PRICE\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.PriceColumn] = value;
                }
            }
            public decimal Qty {
                get {
                    try {
                        return ((decimal)(this[this.tableItrans.QtyColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'QTY\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.QtyColumn] = value;
                }
            }
            public decimal Amount {
                get {
                    try {
                        return ((decimal)(this[this.tableItrans.AmountColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AMOUNT\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.AmountColumn] = value;
                }
            }
            public decimal TrValue {
                get {
                    try {
                        return ((decimal)(this[this.tableItrans.TrValueColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TRVALUE\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.TrValueColumn] = value;
                }
            }
            public int CftxId {
                get {
                    try {
                        return ((int)(this[this.tableItrans.CftxIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'CFTX_ID\' in table \'ITRANS\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableItrans.CftxIdColumn] = value;
                }
            }
            public TransactionRow Account {
                get {
                    return ((TransactionRow)(this.GetParentRow(this.Table.ParentRelations["FK_ACCOUNTS_ITRANS"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ACCOUNTS_ITRANS"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsInvIdNull() {
                return this.IsNull(this.tableItrans.InvIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetInvIdNull() {
                this[this.tableItrans.InvIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrDateNull() {
                return this.IsNull(this.tableItrans.TrDateColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrDateNull() {
                this[this.tableItrans.TrDateColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrTypeNull() {
                return this.IsNull(this.tableItrans.TrTypeColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrTypeNull() {
                this[this.tableItrans.TrTypeColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableItrans.DescriptionColumn);
            }
            [DebuggerNonUserCode()]
            public void SetDescriptionNull() {
                this[this.tableItrans.DescriptionColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsPriceNull() {
                return this.IsNull(this.tableItrans.PriceColumn);
            }
            [DebuggerNonUserCode()]
            public void SetPriceNull() {
                this[this.tableItrans.PriceColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsQtyNull() {
                return this.IsNull(this.tableItrans.QtyColumn);
            }
            [DebuggerNonUserCode()]
            public void SetQtyNull() {
                this[this.tableItrans.QtyColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsAmountNull() {
                return this.IsNull(this.tableItrans.AmountColumn);
            }
            [DebuggerNonUserCode()]
            public void SetAmountNull() {
                this[this.tableItrans.AmountColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrValueNull() {
                return this.IsNull(this.tableItrans.TrValueColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrValueNull() {
                this[this.tableItrans.TrValueColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsCftxIdNull() {
                return this.IsNull(this.tableItrans.CftxIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetCftxIdNull() {
                this[this.tableItrans.CftxIdColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransactionRecord : System.Data.DataRow {
            private IpricesDataTable tableIprices;
            [DebuggerNonUserCode()]
            internal TransactionRecord(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableIprices = ((IpricesDataTable)(this.Table));
            }
            public int Id {
                get {
                    return ((int)(this[this.tableIprices.IdColumn]));
                }
                set {
                    this[this.tableIprices.IdColumn] = value;
                }
            }
            public int InvId {
                get {
                    try {
                        return ((int)(this[this.tableIprices.InvIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'INV_ID\' in table \'IPRICES\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableIprices.InvIdColumn] = value;
                }
            }
            public System.DateTime TrDate {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableIprices.TrDateColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TRDATE\' in table \'IPRICES\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableIprices.TrDateColumn] = value;
                }
            }
            public decimal Price {
                get {
                    try {
                        return ((decimal)(this[this.tableIprices.PriceColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'PRICE\' in table \'IPRICES\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableIprices.PriceColumn] = value;
                }
            }
            public decimal QtyHeld {
                get {
                    try {
                        return ((decimal)(this[this.tableIprices.QtyHeldColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'QTY_HELD\' in table \'IPRICES\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableIprices.QtyHeldColumn] = value;
                }
            }
            public TransactionRow Account {
                get {
                    return ((TransactionRow)(this.GetParentRow(this.Table.ParentRelations["FK_ACCOUNTS_IPRICES"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_ACCOUNTS_IPRICES"]);
                }
            }
            [DebuggerNonUserCode()]
            public bool IsInvIdNull() {
                return this.IsNull(this.tableIprices.InvIdColumn);
            }
            [DebuggerNonUserCode()]
            public void SetInvIdNull() {
                this[this.tableIprices.InvIdColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsTrDateNull() {
                return this.IsNull(this.tableIprices.TrDateColumn);
            }
            [DebuggerNonUserCode()]
            public void SetTrDateNull() {
                this[this.tableIprices.TrDateColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsPriceNull() {
                return this.IsNull(this.tableIprices.PriceColumn);
            }
            [DebuggerNonUserCode()]
            public void SetPriceNull() {
                this[this.tableIprices.PriceColumn] = System.Convert.DBNull;
            }
            [DebuggerNonUserCode()]
            public bool IsQtyHeldNull() {
                return this.IsNull(this.tableIprices.QtyHeldColumn);
            }
            [DebuggerNonUserCode()]
            public void SetQtyHeldNull() {
                this[this.tableIprices.QtyHeldColumn] = System.Convert.DBNull;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AccountsRowChangeEvent : System.EventArgs {
            private TransactionRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public AccountsRowChangeEvent(TransactionRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TransactionRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransRowChangeEvent : System.EventArgs {
            private SummaryRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public TransRowChangeEvent(SummaryRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public SummaryRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CategoryRowChangeEvent : System.EventArgs {
            private AccountRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public CategoryRowChangeEvent(AccountRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public AccountRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class RecurRowChangeEvent : System.EventArgs {
            private RecurRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public RecurRowChangeEvent(RecurRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public RecurRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TransSplitRowChangeEvent : System.EventArgs {
            private TransSplitRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public TransSplitRowChangeEvent(TransSplitRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TransSplitRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BudgetRowChangeEvent : System.EventArgs {
            private BudgetRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public BudgetRowChangeEvent(BudgetRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public BudgetRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ItransRowChangeEvent : System.EventArgs {
            private ItransRow eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public ItransRowChangeEvent(ItransRow row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public ItransRow Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class IpricesRowChangeEvent : System.EventArgs {
            private TransactionRecord eventRow;
            private System.Data.DataRowAction eventAction;
            [DebuggerNonUserCode()]
            public IpricesRowChangeEvent(TransactionRecord row, System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            public TransactionRecord Row {
                get {
                    return this.eventRow;
                }
            }
            public System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        public delegate void TransRowChangeEventHandler(object sender, TransRowChangeEvent e);
        public delegate void RecurRowChangeEventHandler(object sender, RecurRowChangeEvent e);
        public delegate void BudgetRowChangeEventHandler(object sender, BudgetRowChangeEvent e);
        public delegate void IpricesRowChangeEventHandler(object sender, IpricesRowChangeEvent e);
        public delegate void AccountsRowChangeEventHandler(object sender, AccountsRowChangeEvent e);
        public delegate void CategoryRowChangeEventHandler(object sender, CategoryRowChangeEvent e);
        public delegate void TransSplitRowChangeEventHandler(object sender, TransSplitRowChangeEvent e);
        public delegate void ItransRowChangeEventHandler(object sender, ItransRowChangeEvent e);
    }
}
