/*
 * Panel that paints itself through its Paint event with double buffering, which the pie chart uses
 * as the surface for slices and mouse hit testing.
 */
using System.Windows.Forms;

namespace Charts
{
  class CanvasPanel : Panel
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    public CanvasPanel()
    {
      InitializeComponent();
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }
  }
}
