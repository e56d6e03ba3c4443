/*
 * Shows a modal message box: a Show overload wraps the message in fixed RTF for a read-only
 * RichTextBox, sets the title, chooses which of three buttons are visible and how they are
 * labelled, sets the icon and a sizable border, then returns the result of ShowDialog.
 * ArrangeControls centres the visible buttons, centres the icon against the message group and
 * stretches the separator across the client width. It runs on every resize and again on first
 * show, after Show has set button visibility. The message sits inside a TitledGroupBox, and a
 * mouse press on it moves focus to another control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using torveTec.miriLor.Properties;

namespace ShadowDialogs
{
	public class MessageDialog:System.Windows.Forms.Form
	{
		#region Variables
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonNo;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.PictureBox pictureIcon;
		private System.Windows.Forms.RichTextBox richTextMessage;
		private TitledGroupBox groupMessage;
		private HorizontalSeparator separatorLine;

        /// <summary>
        /// SetMessage joins these four pieces in this order around the message: the header declares
        /// Verdana as font 0 and Courier New as font 1, the colour table adds red, green and blue
        /// as entries 1 to 3, the paragraph selects font 0 at 8 point in the default colour and
        /// centred, and the end closes the group the header opened.
        /// </summary>
        const string RtfHeader ="{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Verdana;}{\\f1\\fmodern\\fprq1\\fcharset0 Courier New;}}";
        const string RtfColorTable =@"{\colortbl;\red255\green0\blue0;\red0\green128\blue0;\red0\green0\blue255;}";
        const string RtfParagraph =@"\viewkind4\uc1\pard\f0\fs16\cf0\qc";
        const string RtfEnd =@"\cf0\fs16}";
		

		private bool toolWindowCaption=false;
		public bool ToolWindowCaption()
		{
			return toolWindowCaption;
		}

		public void SetToolWindowCaption(bool value)
		{
			toolWindowCaption=value;
		}


		private bool sizable=false;

		public bool Sizable()
		{
			return sizable;
		}

		public void SetSizable(bool value)
		{
			sizable=value;

			// Only the border style changes here; ToolWindowCaption decides between the
			// tool-window and normal variant, so it must be set before this is called.
			if(value)
				FormBorderStyle=ToolWindowCaption()?FormBorderStyle.SizableToolWindow:FormBorderStyle.Sizable;
			else
				FormBorderStyle=ToolWindowCaption()?FormBorderStyle.FixedToolWindow:FormBorderStyle.FixedDialog;
		}

		private MessageIcon dialogIcon=MessageIcon.Question;

		// Gets/Sets Message box icon at left side of dialog.
		private MessageIcon DialogIcon()
		{
			return dialogIcon;
		}

		private void SetDialogIcon(MessageIcon value)
		{
			dialogIcon=value;

			// None hides the picture and widens the group leftward to the picture's left edge
			// while keeping its right edge: with the designer layout the group goes from x 66,
			// width 234 to x 12, width 288.
			if(dialogIcon==MessageIcon.None)
			{
				pictureIcon.Hide();
				groupMessage.Size=new Size(groupMessage.Right-pictureIcon.Left,groupMessage.Height);
				groupMessage.Location=new Point(pictureIcon.Left,groupMessage.Top);
			}
			else if(dialogIcon==MessageIcon.Question)
			{
				pictureIcon.Image=(Image)ImageResources.QuestionImage;
			}
			else if(dialogIcon==MessageIcon.Info)
			{
				pictureIcon.Image=(Image)ImageResources.InfoImage;
			}
			else if(dialogIcon==MessageIcon.Sad)
			{
				pictureIcon.Image=(Image)ImageResources.SadImage;
			}
		}

		private MessageButtons dialogButtons=MessageButtons.OKCancel;
		// Gets/Sets the buttons configuration.
		private MessageButtons DialogButtons()
		{
			return dialogButtons;
		}

		private void SetDialogButtons(MessageButtons value)
		{
			dialogButtons=value;

			if(dialogButtons==MessageButtons.OK)
			{
				buttonOK.Text="OK";
				buttonOK.Visible=true;
				buttonNo.Visible=buttonCancel.Visible=false;

				// Only this case sets AcceptButton and CancelButton, so Enter and Esc both close
				// with OK; the other cases leave both as they were.
				AcceptButton=CancelButton=buttonOK;
			}
			else if(dialogButtons==MessageButtons.OKCancel)
			{
				buttonOK.Text="OK";
				buttonCancel.Text="Cancel";
				buttonOK.Visible=buttonCancel.Visible=true;
				buttonNo.Visible=false;
			}
			else if(dialogButtons==MessageButtons.YesNo)
			{
				// buttonOK keeps DialogResult.OK, so pressing Yes or Retry still returns OK from
				// Show.
				buttonOK.Text="Yes";
				buttonNo.Text="No";
				buttonOK.Visible=buttonNo.Visible=true;
				buttonCancel.Visible=false;
			}
			else if(dialogButtons==MessageButtons.YesNoCancel)
			{
				buttonOK.Text="Yes";
				buttonNo.Text="No";
				buttonCancel.Text="Cancel";
				buttonOK.Visible=buttonNo.Visible=buttonCancel.Visible=true;
			}
			else if(dialogButtons==MessageButtons.RetryCancel)
			{
				buttonOK.Text="Retry";
				buttonCancel.Text="Cancel";
				buttonOK.Visible=buttonCancel.Visible=true;
				buttonNo.Visible=false;
			}
		}
        #endregion

		public MessageDialog()
		{
			InitializeComponent();

			richTextMessage.MouseDown+=new MouseEventHandler(OnMessageMouseDown);
			richTextMessage.Cursor=Cursors.Arrow;
			richTextMessage.TabStop=false;
		}
		
		/// <summary>
		/// Moves focus to the next control, including ones without a tab stop and wrapping around,
		/// so the read-only text does not hold focus after a click.
		/// </summary>
		private void OnMessageMouseDown(object sender, MouseEventArgs e)
		{
			SelectNextControl(this,true,false,true,true);
		}

		// OnResize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			ArrangeControls();
		}

		// OnShown
		protected override void OnShown(EventArgs e)
		{
			// Runs before base.OnShown so the buttons are already placed when Shown handlers run.
			ArrangeControls();

			base.OnShown (e);
		}

		/// <summary>
		/// The outer Width is used for centring: with all three 75-pixel buttons, num is
		/// 75+6+75+6+75 = 237, so a 320-wide form puts OK at 41, No at 122 and Cancel at 203.
		/// </summary>
		private void ArrangeControls()
		{
			// Center buttons

			int num=buttonOK.Width;

			if(buttonNo.Visible)
				num+=6+buttonNo.Width;

			if(buttonCancel.Visible)
				num+=6+buttonCancel.Width;

			buttonOK.Location=new Point((Width-num)/2,buttonOK.Location.Y);

			if(buttonNo.Visible)
				buttonNo.Location=new Point(buttonOK.Right+6,buttonNo.Location.Y);
		
			if(buttonCancel.Visible)
				buttonCancel.Location=new Point((buttonNo.Visible?buttonNo.Right:buttonOK.Right)+6,buttonCancel.Location.Y);

			// Center pic
			pictureIcon.Location=new Point(pictureIcon.Location.X,groupMessage.Top+(groupMessage.Height-pictureIcon.Height)/2);

			// Buttons Line
			separatorLine.Location=new Point(0,separatorLine.Location.Y);
			separatorLine.Width=ClientSize.Width;
		}

		//
		///<summary>
		///<para>To set RichTextBox Content.</para>
		///</summary>
		//
		private void SetMessage(string value)
		{
			var sb = new StringBuilder();
			sb.Append(RtfHeader);
			sb.Append(RtfColorTable);
            sb.Append(RtfParagraph);
			
			sb.Append(" ");
			// The verbatim pattern matches the two characters backslash and n, not a newline
			// character, and turns each into an RTF paragraph break; a null message throws here.
			sb.Append(value.Replace(@"\n",@"\par "));
			sb.Append(@"\par");
			sb.Append(RtfEnd);


            richTextMessage.Rtf = sb.ToString();
		}

		public DialogResult Show(string msg, string title)
		{
            return this.Show(msg,title,MessageButtons.OK,MessageIcon.Question);
		}

		public DialogResult Show(string msg, string title, MessageButtons buttons)
		{
            return this.Show(msg, title, buttons, MessageIcon.Question);
		}

		public DialogResult Show(string msg, string title, MessageButtons buttons, MessageIcon icon)
		{
            return this.Show(msg, title, buttons, icon, false);
		}

		/// <summary>
		/// Steps run in order and the dialog is modal; RTL is not read by the shown code.
		/// </summary>
		public DialogResult Show(string msg, string title, MessageButtons buttons, MessageIcon icon, bool RTL)
		{
			richTextMessage.SelectionProtected=true;
			SetMessage(msg);
			
			Text=title;
			
			SetDialogButtons(buttons);
			
			SetDialogIcon(icon);
			
			SetSizable(true);
				
			return ShowDialog();
		}

		#region Windows Form Designer generated code
        // Required designer variable.
		private System.ComponentModel.IContainer components = null;

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );

		}

		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.pictureIcon = new System.Windows.Forms.PictureBox();
			this.separatorLine=new HorizontalSeparator();
			this.groupMessage=new TitledGroupBox();
			this.richTextMessage = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
			this.groupMessage.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(202, 96);
			this.buttonCancel.Name = "button3";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "button3";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonNo
			// 
			this.buttonNo.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom));
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(117, 96);
			this.buttonNo.Name = "button2";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.TabIndex = 6;
			this.buttonNo.Text = "button2";
			this.buttonNo.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom  ));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(36, 96);
			this.buttonOK.Name = "button1";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "button1";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// pictureIcon
			// 
			this.pictureIcon.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left));
			this.pictureIcon.BackgroundImageLayout =System.Windows.Forms.ImageLayout.Center;
			this.pictureIcon.Location = new System.Drawing.Point(12, 20);
			this.pictureIcon.Name = "pictureBox1";
			this.pictureIcon.Size = new System.Drawing.Size(48, 48);
			this.pictureIcon.TabIndex = 5;
			this.pictureIcon.TabStop = false;
			// 
			// separatorLine
			// 
			this.separatorLine.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom));
			this.separatorLine.BackColor = System.Drawing.Color.Transparent;
			this.separatorLine.SetIsLocked(false);
			this.separatorLine.Location = new System.Drawing.Point(20, 86);
			this.separatorLine.Name = "wdHorzLine1";
			this.separatorLine.Size = new System.Drawing.Size(270, 2);
			this.separatorLine.SetBorderStyle(Border3DStyle.Etched);
			this.separatorLine.TabIndex = 10;
			this.separatorLine.TabStop = false;
			// 
			// groupMessage
			// 
			this.groupMessage.Anchor = (AnchorStyles)((System.Windows.Forms.AnchorStyles.Top )|
				(System.Windows.Forms.AnchorStyles.Bottom )|
				(System.Windows.Forms.AnchorStyles.Left )|
				(System.Windows.Forms.AnchorStyles.Right ));
			this.groupMessage.SetImageAlignment(ContentAlignment.MiddleCenter);
			this.groupMessage.SetBorderColor(SystemColors.ActiveBorder);
			this.groupMessage.SetCaption((string)null);
			this.groupMessage.Controls.Add(this.richTextMessage);
			this.groupMessage.SetEdges(Borders.BorderEdges.None);
			this.groupMessage.SetGradientAngle(0f);
			this.groupMessage.SetGradientStartColor(Color.Empty);
			this.groupMessage.SetGradientEndColor(Color.Empty);
			this.groupMessage.SetFillBackground(false);
			this.groupMessage.Location = new System.Drawing.Point(66, 12);
			this.groupMessage.Name = "wdGroupBoxRTF";
			this.groupMessage.Padding = new System.Windows.Forms.Padding(1);
			this.groupMessage.Size = new System.Drawing.Size(234, 64);
			this.groupMessage.TabIndex = 9;
			this.groupMessage.SetCaptionAlignment(HorizontalAlignment.Left);
			this.groupMessage.SetRoundCorners(false);
			// 
			// richTextMessage
			// 
			this.richTextMessage.BackColor =Color.White;
			this.richTextMessage.BorderStyle =BorderStyle.None;
			this.richTextMessage.Dock =DockStyle.Fill;
			this.richTextMessage.Location = new System.Drawing.Point(4, 3);
			this.richTextMessage.Name = "richTextBox1";
			this.richTextMessage.ReadOnly = true;
			this.richTextMessage.Size = new System.Drawing.Size(226, 58);
			this.richTextMessage.TabIndex = 8;
			this.richTextMessage.TabStop = false;
			this.richTextMessage.Text = "";
			// 
			// wdMsgBox
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 126);
			this.Controls.Add(this.separatorLine);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupMessage);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.pictureIcon);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 160);
			this.Name = "wdMsgBox";
			this.ShowInTaskbar = false;
			this.StartPosition =FormStartPosition.CenterScreen;
			this.Text = "wdMsgBox";
			((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
			this.groupMessage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
