/*
 * Builds a demo page with one of each ShadowDialogs control and returns it unparented. The page
 * holds a centred LabelPanel, a thin VerticalLine and two ImageButtons that differ only in edge
 * mask. A plain button opens a ShadowForm on each click. All bounds are fixed pixels.
 */
using System.Drawing;
using System.Windows.Forms;
using ShadowDialogs;

namespace Examples
{
    static partial class Program
    {
        /// <summary>003: ImageButton, LabelPanel, VerticalLine and ShadowForm.</summary>
        static Control ShadowDialogsPage()
        {
            Panel page = new Panel();
            page.Text = "003 ShadowDialogs";

            LabelPanel balance = new LabelPanel();
            balance.Text = "Balance: 1,250.00";
            balance.SetTextAlignment(StringAlignment.Center);
            balance.Bounds = new Rectangle(16, 16, 180, 22);

            VerticalLine line = new VerticalLine();
            // The 2 px wide line at x 212 divides the left column, which ends at 196, from the
            // buttons that start at 232.
            line.Bounds = new Rectangle(212, 12, 2, 120);

            ImageButton rounded = new ImageButton();
            rounded.Text = "Rounded button";
            // BorderEdges.All is given to this button and BorderEdges.Left to the next, so the two
            // show the same size side by side with different masks.
            rounded.SetEdgeMask(Borders.BorderEdges.All);
            rounded.Bounds = new Rectangle(232, 16, 130, 30);

            ImageButton left = new ImageButton();
            left.Text = "Left corners";
            left.SetEdgeMask(Borders.BorderEdges.Left);
            left.Bounds = new Rectangle(232, 56, 130, 30);

            Button shadow = new Button();
            shadow.Text = "Show a ShadowForm (click it to close)";
            shadow.Bounds = new Rectangle(16, 56, 180, 40);
            // Every click creates a new ShadowForm, centred on the screen and shown modeless.
            // Nothing here keeps, closes or disposes it.
            shadow.Click += delegate
            {
                ShadowForm form = new ShadowForm();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Show();
            };

            page.Controls.AddRange(new Control[] { balance, line, rounded, left, shadow });
            return page;
        }
    }
}
