namespace torveTec.PFO2
{
    partial class CategoryManagerControl
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnPromote;
        private System.Windows.Forms.Button btnMakeSub;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private torveTec.PFO2.CategoryTreeView categoryTree;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Panel editPanel;
        private System.Windows.Forms.TextBox tbEdit;
        private System.Windows.Forms.ToolTip toolTip;
        
        /// <summary>
        /// Disposes resources used by the control.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnPromote = new System.Windows.Forms.Button();
            this.btnMakeSub = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.editPanel = new System.Windows.Forms.Panel();
            this.tbEdit = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.categoryTree = new torveTec.PFO2.CategoryTreeView();
            this.editPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPromote
            // 
            this.btnPromote.Image = torveTec.PFO2.Properties.Resources.CatMgrL;
            this.btnPromote.Location = new System.Drawing.Point(8, 97);
            this.btnPromote.Name = "btnPromote";
            this.btnPromote.Size = new System.Drawing.Size(25, 23);
            this.btnPromote.TabIndex = 11;
            this.toolTip.SetToolTip(this.btnPromote, "Make top level");
            this.btnPromote.UseVisualStyleBackColor = true;
            // 
            // btnMakeSub
            // 
            this.btnMakeSub.Image = torveTec.PFO2.Properties.Resources.CatMgrR;
            this.btnMakeSub.Location = new System.Drawing.Point(8, 68);
            this.btnMakeSub.Name = "btnMakeSub";
            this.btnMakeSub.Size = new System.Drawing.Size(25, 23);
            this.btnMakeSub.TabIndex = 10;
            this.toolTip.SetToolTip(this.btnMakeSub, "Make sub category");
            this.btnMakeSub.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Image = torveTec.PFO2.Properties.Resources.CatMgrDn;
            this.btnDown.Location = new System.Drawing.Point(8, 38);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(25, 23);
            this.btnDown.TabIndex = 9;
            this.btnDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.btnDown, "Navigate item down");
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Image = torveTec.PFO2.Properties.Resources.CatMgrUp;
            this.btnUp.Location = new System.Drawing.Point(8, 9);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(25, 23);
            this.btnUp.TabIndex = 8;
            this.btnUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.btnUp, "Navigate item up");
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // lblPath
            // 
            this.lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
            this.lblPath.Location = new System.Drawing.Point(39, 184);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(174, 18);
            this.lblPath.TabIndex = 13;
            this.lblPath.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(256, 130);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 16;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(256, 92);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.editPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editPanel.Controls.Add(this.tbEdit);
            this.editPanel.Location = new System.Drawing.Point(224, 9);
            this.editPanel.Name = "panel1";
            this.editPanel.Size = new System.Drawing.Size(138, 52);
            this.editPanel.TabIndex = 17;
            // 
            // tbEdit
            // 
            this.tbEdit.Location = new System.Drawing.Point(2, 3);
            this.tbEdit.Name = "tbEdit";
            this.tbEdit.Size = new System.Drawing.Size(134, 20);
            this.tbEdit.TabIndex = 0;
            this.tbEdit.Visible = false;
            this.tbEdit.WordWrap = false;
            // 
            // catListCtrl1
            // 
            this.categoryTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
            this.categoryTree.Location = new System.Drawing.Point(39, 9);
            this.categoryTree.Name = "catListCtrl1";
            this.categoryTree.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.categoryTree.Size = new System.Drawing.Size(174, 175);
            this.categoryTree.TabIndex = 12;
            // 
            // CategoryMgrCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editPanel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.categoryTree);
            this.Controls.Add(this.btnPromote);
            this.Controls.Add(this.btnMakeSub);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Name = "CategoryMgrCtrl";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Size = new System.Drawing.Size(370, 208);
            this.editPanel.ResumeLayout(false);
            this.editPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Properties
        private App.Drawing.TreeListView Tree {
        	get { return categoryTree.arListBox; }
        }
        public bool ShowBorder {
            get { return this.showBorder; }
            set { this.showBorder = value; }
        }
        public System.Drawing.Color BorderColor {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }
        #endregion
    }
}
