/*
 * Lets the user pick a backup folder and a base file name, previews the full file name, and
 * enables OK only when both are filled. The constructor attaches the change handlers before
 * presetting fields from the owner's Config, so the presets themselves run OnFolderChanged and
 * OnNameChanged. The caller passes the extension in and reads FolderPath, FullNameText and
 * AppendDate back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Borders;

namespace torveTec.PFO2
{
    public class BackupForm : OptionsFormBase
    {
	   FinanceForm   editor;
	   /// <summary>
	   /// Extension from the constructor; FileName reads and writes this same value, which goes
	   /// after the dot in the preview.
	   /// </summary>
	   string        Extension;

	   internal string FileName
	   {
		  get { return Extension; }
		  set { Extension = value; }
	   }

	   internal string FolderPath
	   {
		  get { return tbFolder.Text; }
		  set { tbFolder.Text = value; }
	   } // FolderPath

	   internal string FullNameText
	   {
		  get { return lblFullName.Text; }
	   }

	   internal bool AppendDate
	   {
		  get { return ckDate.Checked; }
		  set { ckDate.Checked = value; }
	   } // AppendDate

	   public BackupForm( FinanceForm owner, string ext )
	   {
		  InitializeComponent();

		  editor                 = owner;
		  Extension              = ext;

		  // These handlers must be attached before the presets below, or the preview label and OK
		  // state would stay unset.
		  btnFolder.Click       += new EventHandler( OnFolder );

		  ckDate.CheckedChanged += new EventHandler( OnCheck );

		  tbName.TextChanged    += new EventHandler( OnNameChanged );
		  tbFolder.TextChanged  += new EventHandler( OnFolderChanged );

		  // Preset
		  this.FolderPath       = editor.Config.BackupFolder;
		  this.AppendDate  	 = editor.Config.BackupAppendDate;
		  ckDate.Checked        = editor.Config.BackupAppendDate;
		  // The extension is stripped here and added back from FileName when the preview is built.
		  tbName.Text           = Path.GetFileNameWithoutExtension( editor.Config.DataFileName );

	   } // BackupForm

	   void OnFolder( object Sender, EventArgs e )
	   {
		  FolderBrowserDialog browser = new FolderBrowserDialog();

		  // The dialog opens at the configured folder, not the one shown; on Cancel the field
		  // keeps its text.
		  browser.SelectedPath        = editor.Config.BackupFolder;

		  if ( browser.ShowDialog() == DialogResult.OK )
			 tbFolder.Text             = browser.SelectedPath;
	   } // OnFolder

	   void OnCheck( object Sender, EventArgs e )
	   {
		  OnNameChanged( null, null );
	   } // OnCheck

	   void OnNameChanged( object Sender, EventArgs e )
	   {
		  string text                = tbName.Text;

		  // With name "ledger" and FileName "bak", this gives "ledger.bak", or with the box
		  // checked "ledger", a space, today's yyMMdd and ".bak".
		  lblFullName.Text           = string.Format( "{0}{1}.{2}",
									   text,
									   ckDate.Checked ? DateTime.Today.ToString( " yyMMdd" ) : "",
									   this.FileName );

		  OnReady();
	   } // OnNameChanged
	   
	   void OnFolderChanged( object Sender, EventArgs e )
	   {
		  OnReady();
	   }

	   void OnReady()
	   {
		  // Whitespace-only text still counts as filled.
		  OkButton.Enabled           = tbName.TextLength > 0 && tbFolder.TextLength > 0;
	   } // OnReady

	   #region インスペクタ管理フィールドの破棄

	   /// <summary> 
	   /// 必要なデザイナ変数です。 
	   /// </summary>
	   private System.ComponentModel.IContainer components = null;

	   /// <summary> 
	   /// 使用中のリソースをすべてクリーンアップします。
	   /// </summary>
	   protected override void Dispose( bool disposing )
	   {
		  if ( disposing && (components != null) )
		  {
			 components.Dispose();
		  }
		  base.Dispose( disposing );
	   } // Dispose

	   #endregion

	   #region インスペクタ管理 ː Windows フォーム デザイナで生成されたコード ː

	   private void InitializeComponent()
	   {
	         this.wdGroupBox1 = new ShadowDialogs.TitledGroupBox();
	         this.tbFolder = new System.Windows.Forms.TextBox();
	         this.btnFolder = new System.Windows.Forms.Button();
	         this.wdGroupBox2 = new ShadowDialogs.TitledGroupBox();
	         this.label1 = new System.Windows.Forms.Label();
	         this.lblFullName = new System.Windows.Forms.Label();
	         this.ckDate = new System.Windows.Forms.CheckBox();
	         this.tbName = new System.Windows.Forms.TextBox();
	         this.wdGroupBox1.SuspendLayout();
	         this.wdGroupBox2.SuspendLayout();
	         this.SuspendLayout();
	         // 
	         // bd
	         // 
	         this.OkButton.Enabled = false;
	         this.OkButton.Location = new System.Drawing.Point(133, 195);
	         // 
	         // be
	         // 
	         this.CancelButton.Location = new System.Drawing.Point(214, 195);
	         // 
	         // wdGroupBox1
	         // 
	         this.wdGroupBox1.SetImageAlignment(System.Drawing.ContentAlignment.MiddleCenter);
	         this.wdGroupBox1.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
	         this.wdGroupBox1.SetCaption("Backup Folder");
	         this.wdGroupBox1.Controls.Add(this.tbFolder);
	         this.wdGroupBox1.Controls.Add(this.btnFolder);
	         this.wdGroupBox1.SetEdges(BorderEdges.All);
	         this.wdGroupBox1.SetGradientAngle(0F);
	         this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
	         this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
	         this.wdGroupBox1.SetFillBackground(false);
	         this.wdGroupBox1.Location = new System.Drawing.Point(12, 12);
	         this.wdGroupBox1.Name = "wdGroupBox1";
	         this.wdGroupBox1.Size = new System.Drawing.Size(393, 64);
	         this.wdGroupBox1.TabIndex = 0;
	         this.wdGroupBox1.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
	         this.wdGroupBox1.SetRoundCorners(false);
	         // 
	         // tbFolder
	         // 
	         this.tbFolder.BackColor = System.Drawing.SystemColors.Window;
	         this.tbFolder.Location = new System.Drawing.Point(9, 26);
	         this.tbFolder.Name = "tbFolder";
	         this.tbFolder.ReadOnly = true;
	         this.tbFolder.Size = new System.Drawing.Size(310, 21);
	         this.tbFolder.TabIndex = 0;
	         // 
	         // btnFolder
	         // 
	         this.btnFolder.AutoSize = true;
	         this.btnFolder.ForeColor = System.Drawing.SystemColors.ControlText;
	         this.btnFolder.Location = new System.Drawing.Point(325, 25);
	         this.btnFolder.Name = "btnFolder";
	         this.btnFolder.Size = new System.Drawing.Size(57, 23);
	         this.btnFolder.TabIndex = 1;
	         this.btnFolder.Text = "&Browse";
	         this.btnFolder.UseVisualStyleBackColor = true;
	         // 
	         // wdGroupBox2
	         // 
	         this.wdGroupBox2.BackColor = System.Drawing.SystemColors.Control;
	         this.wdGroupBox2.SetImageAlignment(System.Drawing.ContentAlignment.MiddleRight);
	         this.wdGroupBox2.SetBorderColor(System.Drawing.SystemColors.ActiveBorder);
	         this.wdGroupBox2.SetCaption("Backup File");
	         this.wdGroupBox2.Controls.Add(this.label1);
	         this.wdGroupBox2.Controls.Add(this.lblFullName);
	         this.wdGroupBox2.Controls.Add(this.ckDate);
	         this.wdGroupBox2.Controls.Add(this.tbName);
	         this.wdGroupBox2.SetEdges(BorderEdges.All);
	         this.wdGroupBox2.SetGradientAngle(0F);
	         this.wdGroupBox2.SetGradientStartColor(System.Drawing.Color.Empty);
	         this.wdGroupBox2.SetGradientEndColor(System.Drawing.Color.Empty);
	         this.wdGroupBox2.SetFillBackground(false);
	         this.wdGroupBox2.Location = new System.Drawing.Point(12, 92);
	         this.wdGroupBox2.Name = "wdGroupBox2";
	         this.wdGroupBox2.Size = new System.Drawing.Size(393, 86);
	         this.wdGroupBox2.TabIndex = 1;
	         this.wdGroupBox2.SetCaptionAlignment(System.Windows.Forms.HorizontalAlignment.Left);
	         this.wdGroupBox2.SetRoundCorners(false);
	         // 
	         // label1
	         // 
	         this.label1.AutoSize = true;
	         this.label1.Location = new System.Drawing.Point(29, 32);
	         this.label1.Name = "label1";
	         this.label1.Size = new System.Drawing.Size(34, 13);
	         this.label1.TabIndex = 0;
	         this.label1.Text = "&Name";
	         // 
	         // lblFullName
	         // 
	         this.lblFullName.Location = new System.Drawing.Point(61, 55);
	         this.lblFullName.Name = "lblFullName";
	         this.lblFullName.Size = new System.Drawing.Size(271, 23);
	         this.lblFullName.TabIndex = 2;
	         this.lblFullName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	         // 
	         // ckDate
	         // 
	         this.ckDate.AutoSize = true;
	         this.ckDate.Location = new System.Drawing.Point(274, 30);
	         this.ckDate.Name = "ckDate";
	         this.ckDate.Size = new System.Drawing.Size(89, 17);
	         this.ckDate.TabIndex = 2;
	         this.ckDate.Text = "Append &Date";
	         this.ckDate.UseVisualStyleBackColor = true;
	         // 
	         // tbName
	         // 
	         this.tbName.Location = new System.Drawing.Point(71, 28);
	         this.tbName.Name = "tbName";
	         this.tbName.Size = new System.Drawing.Size(168, 21);
	         this.tbName.TabIndex = 1;
	         // 
	         // BackupForm
	         // 
	         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	         this.ClientSize = new System.Drawing.Size(416, 223);
	         this.Controls.Add(this.wdGroupBox2);
	         this.Controls.Add(this.wdGroupBox1);
	         this.Name = "BackupForm";
	         this.Text = "Backup";
	         this.Controls.SetChildIndex(this.CancelButton, 0);
	         this.Controls.SetChildIndex(this.OkButton, 0);
	         this.Controls.SetChildIndex(this.wdGroupBox1, 0);
	         this.Controls.SetChildIndex(this.wdGroupBox2, 0);
	         this.wdGroupBox1.ResumeLayout(false);
	         this.wdGroupBox1.PerformLayout();
	         this.wdGroupBox2.ResumeLayout(false);
	         this.wdGroupBox2.PerformLayout();
	         this.ResumeLayout(false);

	   } // InitializeComponent
	   private ShadowDialogs.TitledGroupBox wdGroupBox1;
	   private System.Windows.Forms.TextBox tbFolder;
	   private System.Windows.Forms.Button btnFolder;
	   private ShadowDialogs.TitledGroupBox wdGroupBox2;
	   private System.Windows.Forms.CheckBox ckDate;
	   private System.Windows.Forms.TextBox tbName;
	   private System.Windows.Forms.Label lblFullName;
	   private System.Windows.Forms.Label label1;

	   #endregion
    }
}
