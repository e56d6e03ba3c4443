/*
 * Holds three small WinForms types. ColorComboBox is an owner-drawn drop-down list that paints a
 * coloured flag for each ItemColor index. ReportPicker raises Picked, with the screen point under
 * its pick button, when that button is clicked. PickerEventArgs carries that point and the control
 * that raised the event.
 */
namespace torveTec.PFO2
{
using System;
using System.Drawing;
using torveTec;
using System.ComponentModel;
using System.Windows.Forms;
    using System.Drawing.Drawing2D;

public class ColorComboBox : System.Windows.Forms.ComboBox
{
        private IContainer components;
        private SolidBrush _brush;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The mapping is positional: item n stands for the ItemColor whose value is n, so items
        /// must be added in enum order.
        /// </summary>
        internal ItemColor SelectedColor
        {
            get { return (ItemColor)SelectedIndex; }
            set { SelectedIndex = (int)value; }
        }

        /// <summary>
        /// A black brush created on first read, whose Color each OnDrawItem call overwrites. The
        /// setter only acts on null: it disposes the existing brush and clears the field so the
        /// next read makes a new one. Non-null values are ignored.
        /// </summary>
        private SolidBrush _BrushForLines
        {
            get
            {
                if (_brush == null)
                {
                    _brush = new SolidBrush(Color.Black);
                }

                return _brush;
            }
            set
            {
                if (value == null && _brush != null)
                {
                    _brush.Dispose(); _brush = value;
                }
            }
        }

        public ColorComboBox()
        {
            InitializeComponent();
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// None, -1 and any index without a listed colour draw just the background and return
        /// before base.OnDrawItem.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            switch ((ItemColor)e.Index)
            {
                case ItemColor.None:
                    return;
                case ItemColor.Red:
                    _BrushForLines.Color = Color.Red;
                    break;
                case ItemColor.Green:
                    _BrushForLines.Color = Color.DarkSeaGreen;
                    break;
                case ItemColor.Blue:
                    _BrushForLines.Color = Color.CornflowerBlue;
                    break;
                case ItemColor.Yellow:
                    _BrushForLines.Color = Color.Yellow;
                    break;
                default:
                    return;
            }
            Rectangle rc = e.Bounds;
            using (GraphicsPath gp = GetTriangle(rc))
            {
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.DrawPath(Pens.Gray, gp);
                e.Graphics.FillPath(_BrushForLines, gp);
            }
            
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Offsets are relative to the item's top-left: a stem from (2,13) up to (2,3), then a
        /// triangle out to (8,6) and back to (2,9), which FillPath closes. Items need to be at
        /// least 14 pixels high to hold it.
        /// </summary>
        GraphicsPath GetTriangle(Rectangle rc)
        {
            GraphicsPath p = new GraphicsPath();
            p.AddLine(rc.Left + 2, rc.Top + 13, rc.Left + 2, rc.Top + 3);
            p.AddLine(rc.Left + 2, rc.Top + 3, rc.Left + 8, rc.Top + 6);
            p.AddLine(rc.Left + 8, rc.Top + 6, rc.Left + 2, rc.Top + 9);
            return p;
        }

}

public class ReportPicker : ReportPickerBase
{
    private IContainer components;
    public ReportPicker()
    {
        InitializeComponent();
    }

    public event PickerHandler Picked;

    /// <summary>
    /// The popup point is the pick button's bottom-left in screen coordinates, so a popup can open
    /// just below it. Picked is raised before the base handling.
    /// </summary>
    protected override void OnPickClicked()
    {
        Point p = this.PointToScreen(new Point(this.pickButton.Left,
            this.pickButton.Bottom));
        PickerEventArgs e2 = new PickerEventArgs(p, this);
        this.OnPicked(e2);
        base.OnPickClicked();
    }

    private void OnPicked(PickerEventArgs e)
    {
        if (Picked != null)
        {
            Picked(this, e);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.mainHeaderBar1.SuspendLayout();
        this.SuspendLayout();
        this.mainHeaderBar1.SetCaption("Report &Options");
        this.pickButton.Text = "Z";
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = "RptPickerOptions";
        this.mainHeaderBar1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}

public class PickerEventArgs : EventArgs
{
    private Point m_ptPopupTarget;
    private Control m_control;

    public PickerEventArgs(Point ptPopupTarget, Control rptPickerOptions)
    {
        m_ptPopupTarget = ptPopupTarget;
        m_control = rptPickerOptions;
    }

    public Control AnchorControl
    {
        get { return m_control; }
        set { m_control = value; }
    }

    public Point Location
    {
        get { return m_ptPopupTarget; }
        set { m_ptPopupTarget = value; }
    }
}
}
