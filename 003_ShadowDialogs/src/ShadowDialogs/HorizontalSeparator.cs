/*
 * A non-tabbable control with a transparent back color that paints one 3D line along its top edge
 * and sets its own height to 2 pixels each time it paints. The border style defaults to Etched,
 * and its setter invalidates so the line is redrawn in the new style. The lock flag is stored and
 * returned but not read by the painting code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ShadowDialogs
{
    public class HorizontalSeparator : UserControl
    {
        private bool isLocked;
        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Border3DStyle GetBorderStyle()
        {
            return this.borderStyle;
        }

        public void SetBorderStyle(System.Windows.Forms.Border3DStyle value)
        {
            this.borderStyle = value;
            this.Invalidate();
        }

        public bool GetIsLocked()
        {
            return this.isLocked;
        }

        public void SetIsLocked(bool value)
        {
            this.isLocked = value;
        }

        private System.Windows.Forms.Border3DStyle borderStyle = System.Windows.Forms.Border3DStyle.Etched;

        public HorizontalSeparator()
            : base()
        {
            InitializeComponent();
            // With UserPaint and AllPaintingInWmPaint, OnPaint alone draws the control, into an
            // off-screen buffer.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = Color.Transparent;
            this.TabStop = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // This overrides the 226x12 size set in InitializeComponent and any size a parent
            // assigns, so once painted the control is 2 pixels tall.
            this.Height = 2;
            // Border3DSide.Top draws only the upper edge, across the full width.
            ControlPaint.DrawBorder3D(e.Graphics, 0, 0, this.Width, 2
                , this.GetBorderStyle(), Border3DSide.Top);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "wdHorzLine";
            this.Size = new System.Drawing.Size(226, 12);
            this.ResumeLayout(false);
        }
    }
}
