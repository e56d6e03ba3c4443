/*
 * Builds the example page for the sliding tab strips: one strip that fills the page with its own
 * content panel, and a 150 px strip docked at the bottom, each given two labelled pages through
 * AddPages. Main uses the page's Text as the title of its tab.
 */
using System.Drawing;
using System.Windows.Forms;
using App.Controls;

namespace Examples
{
    static partial class Program
    {
        /// <summary>
        /// 006: a SlideTabStrip docked right and a BottomDockPanel below it. Hovering a tab slides
        /// its page out, the pin button keeps it open and the grip resizes it.
        /// </summary>
        static Control AppControlsPage()
        {
            Panel page = new Panel();
            page.Text = "006 AppControls";

            SlideTabStrip right = new SlideTabStrip();
            right.Dock = DockStyle.Fill;
            right.Content = new Panel();
            right.Content.Controls.Add(new Label { Text = "Content beside the slide-out", AutoSize = true, Location = new Point(12, 12) });
            // The strip is given a Content panel and also hosts that panel as a child, the same
            // way the tests build their strips.
            right.Controls.Add(right.Content);
            AddPages(right, "Accounts", "Categories");

            BottomDockPanel bottom = new BottomDockPanel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 150;
            AddPages(bottom, "Notes", "Totals");

            page.Controls.AddRange(new Control[] { right, bottom });
            return page;
        }

        static void AddPages(TabStrip strip, params string[] titles)
        {
            foreach (string title in titles)
            {
                App.Controls.TabPage tab = new App.Controls.TabPage();
                tab.Title = title;
                tab.Caption = title;
                tab.Controls.Add(new Label { Text = title + " page", AutoSize = true, Location = new Point(8, 8) });
                // Pages go to the strip through its PinHandler rather than its Controls; the tests
                // show that a page added this way is parented to the slide-out panel.
                strip.PinHandler.Add(tab);
            }
        }
    }
}
