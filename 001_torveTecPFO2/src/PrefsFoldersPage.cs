/*
 * Shows three folder paths (data, backup and reports), each in a captioned group holding a
 * read-only text box and a "..." browse button. Callers load paths with the internal setters and
 * read them back with the getters. Each text box is the only store for its path. The buttons
 * change a path only through a folder picker.
 */
using System;
using System.Windows.Forms;
using Borders;
using GroupPanel = ShadowDialogs.TitledGroupBox;

namespace torveTec.PFO2
{
    public class PrefsFoldersPage : Preferences.GradientPanel
    {
        #region Fields (10)

        private System.ComponentModel.IContainer components = null;
        private GroupPanel wdGroupBox1;
        private System.Windows.Forms.TextBox tbDataFolder;
        private System.Windows.Forms.Button btnDataFolder;
        private GroupPanel wdGroupBox2;
        private System.Windows.Forms.TextBox tbBackupFolder;
        private System.Windows.Forms.Button btnBackupFolder;
        private GroupPanel wdGroupBox3;
        private System.Windows.Forms.TextBox tbReportsFolder;
        private System.Windows.Forms.Button btnReportsFolder;

        #endregion Fields

        #region Disposal (1)

        /// <summary>
        /// Releases the component container only on an explicit dispose, then lets the base panel
        /// free its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }


            base.Dispose(disposing);

        }
        #endregion Disposal

        #region Methods (10)

        // Private Methods (1) 

        private void InitializeComponent()
        {

            this.wdGroupBox1 = new GroupPanel();
            this.tbDataFolder = new System.Windows.Forms.TextBox();
            this.btnDataFolder = new System.Windows.Forms.Button();
            this.wdGroupBox2 = new GroupPanel();
            this.tbBackupFolder = new System.Windows.Forms.TextBox();
            this.btnBackupFolder = new System.Windows.Forms.Button();
            this.wdGroupBox3 = new GroupPanel();
            this.tbReportsFolder = new System.Windows.Forms.TextBox();
            this.btnReportsFolder = new System.Windows.Forms.Button();
            this.wdGroupBox1.SuspendLayout();
            this.wdGroupBox2.SuspendLayout();
            this.wdGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // wdGroupBox1
            // 
            this.wdGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdGroupBox1.SetCaption("Data Folder");
            this.wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            this.wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
            this.wdGroupBox1.Controls.Add(this.tbDataFolder);
            this.wdGroupBox1.Controls.Add(this.btnDataFolder);
            this.wdGroupBox1.SetEdges(BorderEdges.All);
            this.wdGroupBox1.SetGradientAngle(0F);
            this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetFillBackground(false);
            this.wdGroupBox1.Location = new System.Drawing.Point(3, 36);
            this.wdGroupBox1.Name = "wdGroupBox1";
            this.wdGroupBox1.Size = new System.Drawing.Size(379, 50);
            this.wdGroupBox1.TabIndex = 0;
            this.wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
            this.wdGroupBox1.SetRoundCorners(false);
            // 
            // tbDataFolder
            // 
            this.tbDataFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDataFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbDataFolder.Location = new System.Drawing.Point(9, 18);
            this.tbDataFolder.Name = "tbDataFolder";
            this.tbDataFolder.ReadOnly = true;
            this.tbDataFolder.Size = new System.Drawing.Size(329, 20);
            this.tbDataFolder.TabIndex = 0;
            this.tbDataFolder.WordWrap = false;
            // 
            // btnDataFolder
            // 
            this.btnDataFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDataFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDataFolder.Location = new System.Drawing.Point(344, 18);
            this.btnDataFolder.Name = "btnDataFolder";
            this.btnDataFolder.Size = new System.Drawing.Size(27, 20);
            this.btnDataFolder.TabIndex = 1;
            this.btnDataFolder.Text = "...";
            this.btnDataFolder.UseVisualStyleBackColor = true;
            this.btnDataFolder.Click += new System.EventHandler(this.btnDataFolder_Click);
            // 
            // wdGroupBox2
            // 
            this.wdGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdGroupBox2.SetCaption("Backup Folder");
            this.wdGroupBox2.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            this.wdGroupBox2.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
            this.wdGroupBox2.Controls.Add(this.tbBackupFolder);
            this.wdGroupBox2.Controls.Add(this.btnBackupFolder);
            this.wdGroupBox2.SetEdges(BorderEdges.All);
            this.wdGroupBox2.SetGradientAngle(0F);
            this.wdGroupBox2.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox2.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox2.SetFillBackground(false);
            this.wdGroupBox2.Location = new System.Drawing.Point(3, 92);
            this.wdGroupBox2.Name = "wdGroupBox2";
            this.wdGroupBox2.Size = new System.Drawing.Size(379, 50);
            this.wdGroupBox2.TabIndex = 1;
            this.wdGroupBox2.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
            this.wdGroupBox2.SetRoundCorners(false);
            // 
            // tbBackupFolder
            // 
            this.tbBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBackupFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbBackupFolder.Location = new System.Drawing.Point(9, 18);
            this.tbBackupFolder.Name = "tbBackupFolder";
            this.tbBackupFolder.ReadOnly = true;
            this.tbBackupFolder.Size = new System.Drawing.Size(329, 20);
            this.tbBackupFolder.TabIndex = 0;
            this.tbBackupFolder.WordWrap = false;
            // 
            // btnBackupFolder
            // 
            this.btnBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackupFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBackupFolder.Location = new System.Drawing.Point(344, 18);
            this.btnBackupFolder.Name = "btnBackupFolder";
            this.btnBackupFolder.Size = new System.Drawing.Size(27, 20);
            this.btnBackupFolder.TabIndex = 1;
            this.btnBackupFolder.Text = "...";
            this.btnBackupFolder.UseVisualStyleBackColor = true;
            this.btnBackupFolder.Click += new System.EventHandler(this.btnBackupFolder_Click);
            // 
            // wdGroupBox3
            // 
            this.wdGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdGroupBox3.SetCaption("Reports Folder");
            this.wdGroupBox3.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
            this.wdGroupBox3.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
            this.wdGroupBox3.Controls.Add(this.tbReportsFolder);
            this.wdGroupBox3.Controls.Add(this.btnReportsFolder);
            this.wdGroupBox3.SetEdges(BorderEdges.All);
            this.wdGroupBox3.SetGradientAngle(0F);
            this.wdGroupBox3.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox3.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox3.SetFillBackground(false);
            this.wdGroupBox3.Location = new System.Drawing.Point(3, 148);
            this.wdGroupBox3.Name = "wdGroupBox3";
            this.wdGroupBox3.Size = new System.Drawing.Size(379, 50);
            this.wdGroupBox3.TabIndex = 2;
            this.wdGroupBox3.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
            this.wdGroupBox3.SetRoundCorners(false);
            // 
            // tbReportsFolder
            // 
            this.tbReportsFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbReportsFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbReportsFolder.Location = new System.Drawing.Point(9, 18);
            this.tbReportsFolder.Name = "tbReportsFolder";
            this.tbReportsFolder.ReadOnly = true;
            this.tbReportsFolder.Size = new System.Drawing.Size(329, 20);
            this.tbReportsFolder.TabIndex = 0;
            this.tbReportsFolder.WordWrap = false;
            // 
            // btnReportsFolder
            // 
            this.btnReportsFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReportsFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnReportsFolder.Location = new System.Drawing.Point(344, 18);
            this.btnReportsFolder.Name = "btnReportsFolder";
            this.btnReportsFolder.Size = new System.Drawing.Size(27, 20);
            this.btnReportsFolder.TabIndex = 1;
            this.btnReportsFolder.Text = "...";
            this.btnReportsFolder.UseVisualStyleBackColor = true;
            this.btnReportsFolder.Click += new System.EventHandler(this.btnReportsFolder_Click);
            // 
            // PrefsFoldersPage
            // 
            this.Caption = "Folders";
            this.HeaderHeight = 24;
            this.Controls.Add(this.wdGroupBox3);
            this.Controls.Add(this.wdGroupBox2);
            this.Controls.Add(this.wdGroupBox1);
            this.Name = "PrefsFoldersPage";
            this.Size = new System.Drawing.Size(385, 215);
            this.wdGroupBox1.ResumeLayout(false);
            this.wdGroupBox1.PerformLayout();
            this.wdGroupBox2.ResumeLayout(false);
            this.wdGroupBox2.PerformLayout();
            this.wdGroupBox3.ResumeLayout(false);
            this.wdGroupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        public PrefsFoldersPage()
        {
            // Must run before any getter or setter, because it creates the text boxes they all
            // use.
            InitializeComponent();
        }

        // Internal Methods (6) 

        internal string GetDataFolder()
        {
            // Returns whatever the box shows, with no check that the folder exists.
            return this.tbDataFolder.Text;
        }

        /// <summary>
        /// The box is read-only to the user, so this setter and the browse button are the only ways
        /// to change the path.
        /// </summary>
        internal void SetDataFolder(string value)
        {
            this.tbDataFolder.Text = value;
        }

        internal string GetBackupFolder()
        {
            return this.tbBackupFolder.Text;
        }

        internal void SetBackupFolder(string value)
        {
            this.tbBackupFolder.Text = value;
        }

        internal string GetReportsFolder()
        {
            return this.tbReportsFolder.Text;
        }

        internal void SetReportsFolder(string value)
        {
            this.tbReportsFolder.Text = value;
        }

        // Private Methods (3) 

        private void btnBackupFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Seeding the picker with the current path opens it at that folder; Cancel leaves the
            // path untouched.
            fbd.SelectedPath = this.GetBackupFolder();
            fbd.Description = "Select a location for your backup files.";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.SetBackupFolder(fbd.SelectedPath);
            }
        }

        private void btnDataFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = this.GetDataFolder();
            fbd.Description = "Select a location for your data files.";
            // Only an OK result writes the chosen folder back into the box.
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.SetDataFolder(fbd.SelectedPath);
            }
        }

        private void btnReportsFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = this.GetReportsFolder();
            // The reports picker follows the same pattern, differing only in its prompt text and
            // target box.
            fbd.Description = "Select a location for your saved reports.";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.SetReportsFolder(fbd.SelectedPath);
            }
        }
        #endregion Methods
    }
}
