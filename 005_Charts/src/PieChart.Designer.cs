using System.Drawing;
using System.Windows.Forms;
using App.Drawing;
using LegendColumn = App.Drawing.ColumnHeaderButton;

namespace Charts
{
  public partial class PieChart
  {
    // The legend: one row per slice, drawn by PieControl_DrawItem under the name, percent and
    // value columns.
    private ListingControl legendList;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._primaryPanel = new CanvasPanel();
      this.legendButton = new Button();
      this.legendList = new ListingControl();
      this._nameColumn = new LegendColumn("Name", "Name", true, true, false, -1, StringAlignment.Near);
      this._percentColumn = new LegendColumn("Percent", "%", true, true, false, -1, StringAlignment.Far);
      this._valueColumn = new LegendColumn("Value", "Value", true, true, false, -1, StringAlignment.Far);
      this._primaryPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _primaryPanel
      // 
      this._primaryPanel.Controls.Add(this.legendButton);
      this._primaryPanel.Location = new Point(0, 0);
      this._primaryPanel.Name = "_primaryPanel";
      this._primaryPanel.Size = new Size(150, 150);
      // 
      // legendButton: top right corner of the canvas, outside the round pie
      // 
      this.legendButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.legendButton.FlatStyle = FlatStyle.Flat;
      this.legendButton.FlatAppearance.BorderSize = 0;
      this.legendButton.Location = new Point(134, 0);
      this.legendButton.Name = "legendButton";
      this.legendButton.Size = new Size(16, 16);
      // 
      // legendList
      // 
      this.legendList.Columns.Add(this._nameColumn);
      this.legendList.Columns.Add(this._percentColumn);
      this.legendList.Columns.Add(this._valueColumn);
      // Lays the headers out again on each resize, after LoadSlices has set the column widths.
      this.legendList.AutoScaleColumns = true;
      this.legendList.Location = new Point(155, 0);
      this.legendList.Name = "legendList";
      this.legendList.Size = new Size(150, 150);
      // 
      // PieChart
      // 
      this.Controls.Add(this._primaryPanel);
      this.Controls.Add(this.legendList);
      this.Name = "PieChart";
      this.Size = new Size(310, 150);
      this._primaryPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
