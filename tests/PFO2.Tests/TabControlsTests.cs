using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TabControls;
using Xunit;

namespace PFO2.Tests
{
    public class TabControlsTests : UiTest
    {
        [Fact]
        public void TabHostSelectsTheClickedTabAndArrowsWrap()
        {
            TabHost host = new TabHost { Size = new System.Drawing.Size(300, 200), SlopeStyle = TabSlopeStyle.SlopeRight };
            TabItem first = new TabItem { Name = "first", Caption = "Accounts" }, second = new TabItem { Name = "second", Caption = "Reports" };
            Label body = new Label();
            first.Controls.Add(body);
            host.TabPages.AddRange(new[] { first, second });
            int selected = 0;
            host.TabSelected += delegate { selected++; };
            using (Ui.Host(host))
            {
                Assert.Equal(0, host.SelectedIndex);
                // The pages lie one on another; Mono does not cut the front one to its Region, so it shows
                // the header behind it and a click there comes to the front page.
                Rectangle header = Ui.Field<Rectangle>(second, "rect_Tab");
                using (Bitmap front = new Bitmap(host.Width, host.Height))
                {
                    first.DrawToBitmap(front, new Rectangle(Point.Empty, front.Size));
                    Assert.Contains(Enumerable.Range(header.Left, header.Width), x => front.GetPixel(x, header.Height / 2).GetBrightness() < 0.3f);
                }
                // The click lands just right of the front tab's slope, where the header behind shows, and the
                // pointer has moved on before the click is handled.
                Point click = new Point(Ui.Field<Rectangle>(first, "rect_Tab").Right - 2, 2);
                Cursor.Position = first.PointToScreen(new Point(5, 100));
                Ui.Call(host.GetChildAtPoint(host.PointToClient(second.PointToScreen(click))), "OnClick", new MouseEventArgs(MouseButtons.Left, 1, click.X, click.Y, 0));
                Assert.Equal(1, host.SelectedIndex);
                Assert.Equal(0, host.Controls.GetChildIndex(second));
                Assert.False(body.Visible);
                Assert.Equal(2, selected);

                Assert.True((bool)Ui.Call(second, "ProcessDialogKey", Keys.Right));
                Assert.Equal(0, host.SelectedIndex);
                Assert.True(body.Visible);
            }
        }

        [Fact]
        public void RemovingTabsKeepsTheSelectionOnATabThatIsLeft()
        {
            TabHost host = new TabHost { Size = new System.Drawing.Size(300, 200) };
            TabItem first = new TabItem { Name = "first" }, second = new TabItem { Name = "second" }, third = new TabItem { Name = "third" };
            host.TabPages.AddRange(new[] { first, second, third });
            using (Ui.Host(host))
            {
                host.SelectTab(2);
                host.TabPages.RemoveTab(first);
                Assert.Equal(1, host.SelectedIndex);
                host.TabPages.RemoveTab(third);
                Assert.Equal(0, host.SelectedIndex);
                Assert.Equal(0, host.Controls.GetChildIndex(second));
                host.Size = new System.Drawing.Size(320, 220); // a resize refreshes the selected tab
            }
        }
    }
}
