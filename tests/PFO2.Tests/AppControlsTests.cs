/*
 * Checks where the bar, the slide-out panel POut and the content end up for LeftDockPanel and
 * BottomDockPanel, each hosted in a window. Page adds pages to a strip. Ui.Call and Ui.Field reach
 * private members. Until waits out the slide animation by pumping messages until a position
 * condition holds or three seconds pass. Most tests first slide a page out, by hovering its tab or
 * calling SelectTabAt, and then check pinning, grip drags, the collapse timers or the layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Controls;
using Xunit;
using TabPage = App.Controls.TabPage;

namespace PFO2.Tests
{
    public class AppControlsTests : UiTest
    {
        static TabPage Page(TabStrip strip, string title)
        {
            TabPage page = new TabPage { Title = title };
            // Caption is set after the page is already in the strip.
            strip.PinHandler.Add(page);
            page.Caption = title;
            return page;
        }

        /// <summary>
        /// Header has no public getter, so it is called by name; the control it returns is the
        /// page's tab on the bar.
        /// </summary>
        static Control Tab(TabPage page) { return (Control)Ui.Call(page, "get_Header"); }

        // Runs the slide timers until the panel has arrived.
        static void Until(Func<bool> arrived)
        {
            // The 5 ms sleep lets the slide timers fall due. The 3 s deadline keeps a stuck
            // animation from hanging the run, and the assert after the loop reports that case.
            for (DateTime end = DateTime.Now.AddSeconds(3); !arrived() && DateTime.Now < end; System.Threading.Thread.Sleep(5))
                Application.DoEvents();
            Assert.True(arrived());
        }

        static LeftDockPanel Left()
        {
            // At 400x240 there is room for the bar, the slide-out panel and the content beside it.
            LeftDockPanel dock = new LeftDockPanel { Size = new Size(400, 240) };
            dock.Content = new Panel();
            dock.Controls.Add(dock.Content);
            return dock;
        }

        [Fact]
        public void HoveringATabSlidesItsPageOutAndExpandHidesItBehindTheBar()
        {
            LeftDockPanel dock = Left();
            TabPage accounts = Page(dock, "Accounts"), categories = Page(dock, "Categories");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                // Before any hover the panel is slid in, with its right edge level with the bar's
                // right edge.
                Assert.Equal(dock.Bar.Width, dock.POut.Right);
                // The hover both selects the page and starts the slide: the strip's Text follows
                // the page title, and only that page is enabled.
                Ui.Call(Tab(categories), "OnMouseHover", EventArgs.Empty);
                Assert.Equal("Categories", dock.Text);
                Assert.True(categories.Enabled && !accounts.Enabled);
                // The page is out once POut's left edge has reached the bar's right edge.
                Until(() => dock.POut.Left == dock.Bar.Width);
                // The header's title runs from the left margin up to the pin button.
                using (Bitmap header = new Bitmap(dock.POut.Width, dock.POut.Height))
                    dock.POut.DrawToBitmap(header, new Rectangle(Point.Empty, header.Size));
                // The bitmap draw above runs the header's paint, so ThumbBounds is read after it
                // has been laid out.
                Rectangle title = (Rectangle)Ui.Call(dock, "get_ThumbBounds");
                Assert.Equal(((Control)Ui.Call(dock, "get_Button")).Left, title.Right);

                // Expand puts the page away at once, so POut is back behind the bar without
                // waiting in Until.
                dock.Expand();
                Assert.Equal(dock.Bar.Width, dock.POut.Right);
            }
        }

        [Fact]
        public void TabsAddedLaterStackBelowAndTabWidthFixesTheirLength()
        {
            LeftDockPanel dock = Left();
            TabPage first = Page(dock, "Accounts");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                // TabWidth 90 fixes the tab's length along the bar, whatever its title.
                TabPage second = new TabPage { Title = "Fixed", TabWidth = 90 };
                dock.PinHandler.Add(second);
                Assert.Same(dock.POut, second.Parent);
                // The second tab starts Spacing below the first one, spans the bar's width and is
                // 90 px long.
                Assert.Equal(new Rectangle(0, Tab(first).Bottom + dock.Spacing, dock.Bar.Width, 90), Tab(second).Bounds);
            }
        }

        [Fact]
        public void PinningPutsTheContentBesideThePageAndTheWidthStays()
        {
            LeftDockPanel dock = Left();
            Page(dock, "Accounts");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                // BarWidth is kept so the test can show that pinning and then unpinning leave it
                // unchanged.
                int width = dock.BarWidth;
                dock.SelectTabAt(0);
                Until(() => dock.POut.Left == dock.Bar.Width);
                // Once pinned, the content starts at POut's right edge and still ends at the
                // strip's right edge. Once unpinned, it starts at the bar's edge again.
                dock.TogglePin();
                Assert.True(dock.Vertical);
                Assert.Equal(dock.POut.Right, dock.Content.Left);
                Assert.Equal(dock.Width, dock.Content.Right);

                dock.TogglePin();
                Assert.Equal(dock.Bar.Width, dock.Content.Left);
                Assert.Equal(width, dock.BarWidth);
            }
        }

        [Fact]
        public void DraggingTheGripSetsTheWidthWithinMinAndMax()
        {
            LeftDockPanel dock = Left();
            Page(dock, "Accounts");
            int changed = 0;
            dock.PinChanged += delegate { changed++; };
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                dock.SelectTabAt(0);
                Until(() => dock.POut.Left == dock.Bar.Width);
                // The grip is pressed 3 px inside POut's right edge. A release at 500 ends at 150
                // and a release at 0 ends at 75, the limits the test expects, while a release at
                // 100 gives 102.
                int[] releases = { 500, 0, 100 }, widths = { 150, 75, 102 };
                for (int i = 0; i < releases.Length; i++)
                {
                    Ui.Call(dock.POut, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, dock.POut.Width - 3, 50, 0));
                    Ui.Call(dock.POut, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, releases[i], 50, 0));
                    Assert.Equal(widths[i], dock.BarWidth);
                }
                // PinChanged is raised once for each of the three drags.
                Assert.Equal(3, changed);

                // Only the grip starts a drag.
                Ui.Call(dock.POut, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 50, 0));
                Ui.Call(dock.POut, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 140, 50, 0));
                // The press at x 10 is away from the grip, so this release leaves the width at
                // 102.
                Assert.Equal(102, dock.BarWidth);
            }
        }

        [Fact]
        public void AClosedWindowsStripNoLongerCollapses()
        {
            LeftDockPanel dock = Left();
            Page(dock, "Accounts");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                dock.SelectTabAt(0);
                Until(() => dock.POut.Left == dock.Bar.Width);
                // The collapse timer runs once the page is out, so the check after disposal has a
                // running timer to see stopped.
                Assert.True(Ui.Field<Timer>(dock, "collapseTimer").Enabled);
            }
            // The collapse timer would otherwise tick on the disposed strip.
            Assert.False(Ui.Field<Timer>(dock, "collapseTimer").Enabled);
        }

        [Fact]
        public void AStripLeftWithNoPagesStillCollapsesWhenThePointerIsAway()
        {
            LeftDockPanel dock = Left();
            TabPage accounts = Page(dock, "Accounts");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                dock.SelectTabAt(0);
                Until(() => dock.POut.Left == dock.Bar.Width);
                // Removing the only page leaves the strip with no pages while its panel is still
                // out.
                dock.PinHandler.Remove(accounts);
                // The pointer is placed 20 px beyond the strip's bottom right corner, away from
                // it.
                Cursor.Position = dock.PointToScreen(new Point(dock.Width + 20, dock.Height + 20));
                // The timer handler is called directly instead of being waited for. With the
                // pointer away, it starts the slide-in timer even though the strip has no pages.
                typeof(TabStrip).GetMethod("OnTimerTick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dock, new object[] { null, EventArgs.Empty });
                Assert.True(Ui.Field<Timer>(dock, "slideInTimer").Enabled);
            }
        }

        [Fact]
        public void BottomDockPanelSlidesItsPageUpAboveTheTabRow()
        {
            BottomDockPanel dock = new BottomDockPanel { Size = new Size(400, 240) };
            TabPage chart = Page(dock, "Chart");
            using (Ui.Host(dock))
            {
                Application.DoEvents();
                // With a bottom dock, the bar is a PinSize-high row along the bottom edge, and
                // POut waits with its top at the bar's top.
                Assert.Equal(new Rectangle(0, dock.Height - dock.PinSize, dock.Width, dock.PinSize), dock.Bar.Bounds);
                Assert.Equal(dock.Bar.Top, dock.POut.Top);
                Ui.Call(Tab(chart), "OnMouseHover", EventArgs.Empty);
                // The page is out once POut's bottom meets the bar's top, and the tab is PinSize
                // high.
                Until(() => dock.POut.Bottom == dock.Bar.Top);
                Assert.Equal(dock.PinSize, Tab(chart).Height);
            }
        }
    }
}
