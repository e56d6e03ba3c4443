/*
 * Shows one tip at a time in a read-only rich text box, with buttons to step back and forth. The
 * constructor stores the start index and calls LoadTips, which reads Tips.rtf from the application
 * folder, one tip per non-empty line, and picks a random tip when the index is -1. ShowTip wraps
 * the current line in a fixed RTF header and footer before display, and Previous and Next move the
 * index round the list. When the file is absent, both buttons are disabled and an error text is
 * shown instead.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ShadowDialogs
{
    /// <summary>
    /// Shows tips read from the Tips.rtf file next to the application.
    /// </summary>
    public class TipsForm : System.Windows.Forms.Form
    {
        #region RTF document prefix and postfix strings
        /// <summary>
        /// Header, colour table and body start are wrapped round every tip, so a tip line only
        /// needs RTF body text and can switch colour with \cf1 to \cf3.
        /// </summary>
        private const string RTF_Prefix = @"{\rtf1\ansi\ansicpg1252\deff0\deflang2057{\fonttbl{\f0\fswiss\fprq2\fcharset0 Verdana;}{\f1\fmodern\fprq1\fcharset0 Courier New;}}";
        private const string RTF_Colors = @"{\colortbl ;\red255\green0\blue0;\red0\green128\blue0;\red0\green0\blue255;}";
        private const string RTF_Start = @"\viewkind4\uc1\pard\f0\fs16\cf0";
        private const string RTF_Finish = @"\cf0\fs16}";
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private HorizontalSeparator wdHorzLine1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel _panelTop;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.CheckBox chkStart;
        private TitledGroupBox wdGroupBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private TitledGroupBox wdGroupBox2;

        /// <summary>
        /// Only mirrors the check box; nothing in this form saves the setting.
        /// </summary>
        public bool ShowAtStartup { get { return chkStart.Checked; } }

        public void SetShowAtStartup(bool show) { chkStart.Checked = show; }

        ArrayList _colTips = new ArrayList();
        /// <summary>
        /// The constructor overwrites this with the start index, and LoadTips replaces -1 with a
        /// random index.
        /// </summary>
        int _tipIndex = -1;

        public TipsForm(string title, int startIndex)
        {
            InitializeComponent();

            this.Text = title;
            _tipIndex = startIndex;

            btnNext.Click += new EventHandler(btnNext_Click);
            btnPrev.Click += new EventHandler(btnPrev_Click);
            richTextBox1.MouseDown += new MouseEventHandler(richTextBox1_MouseDown);

            LoadTips();
        }

        void richTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes focus from the text box to another control on the form, so clicking the tip
            // text leaves focus elsewhere.
            SelectNextControl(this, true, false, true, true);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Moves back one tip and wraps from the first tip to the last. When the list is empty,
            // nothing happens.
            if (_colTips.Count == 0) return;
            _tipIndex = (_tipIndex == 0) ? _colTips.Count - 1 : _tipIndex - 1;
            ShowTip(false);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (_colTips.Count == 0) return;
            // Wraps from the last tip to the first: with 5 tips, index 4 goes to 0.
            _tipIndex = (_tipIndex < _colTips.Count - 1) ? _tipIndex + 1 : 0;
            ShowTip(false);
        }

        private void LoadTips()
        {
            string file = string.Format("{0}\\Tips.rtf", System.Windows.Forms.Application.StartupPath);
            if (File.Exists(file))
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    while (sr.Peek() >= 0)
                    {
                        string tip = sr.ReadLine();
                        // Blank lines are skipped so they never become empty tips; a line holding
                        // only spaces is still kept.
                        if (tip == string.Empty) continue;
                        _colTips.Add(tip);
                    }
                }
                // A file with no non-empty lines shows nothing; the buttons stay enabled but their
                // handlers return on an empty list.
                if (_colTips.Count > 0)
                {
                    if (_tipIndex == -1)
                    {
                        Random rnd = new Random();
                        // The upper bound is exclusive, so any index from 0 to Count - 1 can be
                        // picked.
                        _tipIndex = rnd.Next(0, _colTips.Count);
                    }
                    ShowTip(false);
                }
            }
            else
            {
                btnPrev.Enabled = btnNext.Enabled = false;
                ShowTip(true);
            }
        }

        private void ShowTip(bool error)
        {
            System.Text.StringBuilder RTF = new System.Text.StringBuilder();
            RTF.Append(RTF_Prefix);
            RTF.Append(RTF_Colors);
            RTF.Append(RTF_Start);
            if (error)
            {
                RTF.Append(@"\i\b Oops \b0\i0 - Tips file missing.");
            }
            else
            {
                // The space ends the preceding \cf0 control word, so a tip starting with a letter
                // or digit is not read as part of it.
                RTF.Append(@" ");
                string RT = _colTips[_tipIndex] as string;
                // A literal backslash-n in the file becomes an RTF paragraph break, letting one
                // line hold several paragraphs.
                RTF.Append(RT.Replace(@"\n", @"\par "));
            }
            RTF.Append(RTF_Finish);
            richTextBox1.Rtf = RTF.ToString();
        }

        #region [ Class dispose ]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // Dispose
        #endregion

        #region [ Visual ]
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this._panelTop = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.chkStart = new System.Windows.Forms.CheckBox();
            this.wdGroupBox1 = new TitledGroupBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.wdHorzLine1 = new HorizontalSeparator();
            this.wdGroupBox2 = new TitledGroupBox();
            this._panelTop.SuspendLayout();
            this.wdGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Did you know ...";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(190, 183);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // _panelTop
            // 
            this._panelTop.BackColor = System.Drawing.Color.WhiteSmoke;
            this._panelTop.Controls.Add(this.label1);
            this._panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._panelTop.Location = new System.Drawing.Point(0, 0);
            this._panelTop.Name = "_panelTop";
            this._panelTop.Size = new System.Drawing.Size(272, 35);
            this._panelTop.TabIndex = 9;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnNext.Location = new System.Drawing.Point(99, 183);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next tip";
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnPrev.Location = new System.Drawing.Point(8, 183);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 23);
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "Previous tip";
            this.btnPrev.UseVisualStyleBackColor = true;
            // 
            // chkStart
            // 
            this.chkStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkStart.AutoSize = true;
            this.chkStart.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStart.Location = new System.Drawing.Point(161, 160);
            this.chkStart.Name = "chkStart";
            this.chkStart.Size = new System.Drawing.Size(103, 17);
            this.chkStart.TabIndex = 4;
            this.chkStart.Text = "Show at start up";
            this.chkStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkStart.UseVisualStyleBackColor = true;
            // 
            // wdGroupBox1
            // 
            this.wdGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdGroupBox1.SetImageAlignment(ContentAlignment.MiddleCenter);
            this.wdGroupBox1.SetBorderColor(SystemColors.ActiveBorder);
            this.wdGroupBox1.SetCaption("");
            this.wdGroupBox1.Controls.Add(this.richTextBox1);
            this.wdGroupBox1.SetEdges(Borders.BorderEdges.None);
            this.wdGroupBox1.SetGradientAngle(0F);
            this.wdGroupBox1.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox1.SetFillBackground(false);
            this.wdGroupBox1.Location = new System.Drawing.Point(12, 48);
            this.wdGroupBox1.Name = "wdGroupBox1";
            this.wdGroupBox1.Size = new System.Drawing.Size(248, 101);
            this.wdGroupBox1.TabIndex = 3;
            this.wdGroupBox1.SetCaptionAlignment(HorizontalAlignment.Left);
            this.wdGroupBox1.SetRoundCorners(false);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.richTextBox1.Location = new System.Drawing.Point(3, 2);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(242, 97);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = "";
            // 
            // wdHorzLine1
            // 
            this.wdHorzLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdHorzLine1.BackColor = System.Drawing.Color.Transparent;
            this.wdHorzLine1.SetIsLocked(false);
            this.wdHorzLine1.Location = new System.Drawing.Point(1, 167);
            this.wdHorzLine1.Name = "wdHorzLine1";
            this.wdHorzLine1.Size = new System.Drawing.Size(274, 2);
            this.wdHorzLine1.SetBorderStyle(System.Windows.Forms.Border3DStyle.Etched);
            this.wdHorzLine1.TabIndex = 11;
            this.wdHorzLine1.TabStop = false;
            // 
            // wdGroupBox2
            // 
            this.wdGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wdGroupBox2.SetImageAlignment(ContentAlignment.MiddleCenter);
            this.wdGroupBox2.SetBorderColor(SystemColors.ActiveBorder);
            this.wdGroupBox2.SetCaption("");
            this.wdGroupBox2.SetEdges(Borders.BorderEdges.None);
            this.wdGroupBox2.SetGradientAngle(0F);
            this.wdGroupBox2.SetGradientStartColor(System.Drawing.Color.Empty);
            this.wdGroupBox2.SetGradientEndColor(System.Drawing.Color.Empty);
            this.wdGroupBox2.SetFillBackground(false);
            this.wdGroupBox2.Location = new System.Drawing.Point(12, 48);
            this.wdGroupBox2.Name = "wdGroupBox2";
            this.wdGroupBox2.Size = new System.Drawing.Size(248, 63);
            this.wdGroupBox2.TabIndex = 13;
            this.wdGroupBox2.SetCaptionAlignment(HorizontalAlignment.Left);
            this.wdGroupBox2.SetRoundCorners(false);
            // 
            // TipsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(272, 213);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.wdGroupBox1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.chkStart);
            this.Controls.Add(this.wdHorzLine1);
            this.Controls.Add(this._panelTop);
            this.Controls.Add(this.wdGroupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(280, 230);
            this.Name = "wdTips2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "wdTips2";
            this._panelTop.ResumeLayout(false);
            this._panelTop.PerformLayout();
            this.wdGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        } // Visual
        #endregion
    } // TipsForm
} // ShadowDialogs
