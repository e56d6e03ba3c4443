/*
 * Builds a TabHost with right-sloped tabs, adding one TabItem per caption in the array's order.
 * Each item carries a label naming its page, and the host itself is returned as the page.
 */
using System.Drawing;
using System.Windows.Forms;
using TabControls;

namespace Examples
{
    static partial class Program
    {
        /// <summary>008: a TabHost with three tabs, sloped to the right.</summary>
        static Control TabControlsPage()
        {
            TabHost host = new TabHost();
            host.Text = "008 TabControls";
            host.SlopeStyle = TabSlopeStyle.SlopeRight;
            foreach (string caption in new[] { "Accounts", "Budgets", "Reports" })
            {
                TabItem tab = new TabItem();
                // Name and Caption both take the caption string, so each tab can be looked up by
                // the same text it shows.
                tab.Name = caption;
                tab.Caption = caption;
                Label text = new Label();
                text.Text = caption + " page";
                text.Location = new Point(12, 36);
                tab.Controls.Add(text);
                host.TabPages.AddTab(tab);
            }
            return host;
        }
    }
}
