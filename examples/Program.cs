using System;
using System.Windows.Forms;

namespace Examples
{
    /// <summary>
    /// Opens one window with a tab page per library part. Each page is built by a method in the
    /// part's own file (ShadowDialogsPage.cs, TabControlsPage.cs); a further part adds its file and
    /// one entry to Pages.
    /// </summary>
    static partial class Program
    {
        static readonly Func<Control>[] Pages = { BarChartsPage, ShadowDialogsPage, TabControlsPage, AppControlsPage };

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form window = new Form();
            window.Text = "PFO2 library examples";
            window.ClientSize = new System.Drawing.Size(520, 360);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            foreach (Func<Control> build in Pages)
            {
                Control content = build();
                TabPage page = new TabPage(content.Text);
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
                tabs.TabPages.Add(page);
            }
            window.Controls.Add(tabs);
            Application.Run(window);
        }
    }
}
