/*
 * Tests the pie chart control by calling its protected paint and mouse handlers through reflection
 * while it sits in a shown form. Show builds Measurement values into slices and paints once;
 * clicks and moves are then sent at canvas pixel positions. The click positions are worked out
 * from the geometry stated on Show: centre (100, 100), radius 94, angles clockwise from 3 o'clock.
 * Other tests check printing by pixel colour and the width change when the legend is collapsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Drawing;
using Charts;
using ColorCycling;
using Xunit;

namespace PFO2.Tests
{
    public class ChartsTests : UiTest
    {
        // A 200 px canvas leaves a pie of 188 px centred at (100, 100). Slices start at 3 o'clock
        // and run clockwise: with 50, 30, 20 the first covers the bottom half.
        static PieChart Show(params double[] values)
        {
            // The chart is wider than its 200 px canvas; the remaining width holds the legend.
            var chart = new PieChart { Size = new Size(400, 200) };
            var form = new Form { ClientSize = new Size(500, 250) };
            form.Controls.Add(chart);
            form.Show();
            var data = new ArrayList();
            foreach (double value in values)
                data.Add(new Measurement("Item " + value, value));
            chart.LoadSlices(data);
            // A paint is done before any mouse event, and the hover test repaints before it clicks
            // again, because hits follow the drawn layout.
            Paint(chart);
            return chart;
        }

        static void Paint(PieChart chart)
        {
            using (var bitmap = new Bitmap(200, 200))
            using (var g = Graphics.FromImage(bitmap))
                Raise(chart.Canvas, "OnPaint", new PaintEventArgs(g, chart.Canvas.ClientRectangle));
        }

        static void Raise(Control c, string method, EventArgs e)
        {
            // The method is looked up on Control by the exact type of e, so a MouseEventArgs finds
            // OnMouseDown or OnMouseMove and a PaintEventArgs finds OnPaint; Invoke still runs the
            // chart's own override.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        static void Mouse(PieChart chart, string method, int x, int y)
        {
            Raise(chart.Canvas, method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void LoadSlices_SkipsZeroesAndAClickReportsTheSliceUnderIt()
        {
            // The 0 value is dropped; the other three of the total 100 give fractions .5, .3 and
            // .2, covering 0–180°, 180–288° and 288–360°.
            PieChart chart = Show(50, 30, 0, 20);
            var clicked = new List<int>();
            chart.SliceSelected += (s, e) => clicked.Add(e.SliceIndex);

            // (100, 160) lies 60 px straight below the centre, at 90°, inside the first slice.
            Mouse(chart, "OnMouseDown", 100, 160);
            // (40, 80) has dx -60 and dy -20, at about 198° and 63 px out, so it is in the second
            // slice.
            Mouse(chart, "OnMouseDown", 40, 80);
            // (150, 60) has dx 50 and dy -40, at about 321° and 64 px out, so it is in the third
            // slice.
            Mouse(chart, "OnMouseDown", 150, 60);
            // (3, 197) lies about 137 px from the centre, beyond the 94 px radius, so it is
            // reported as -1.
            Mouse(chart, "OnMouseDown", 3, 197);

            Assert.Equal(3, chart.Slices.Count);
            Assert.Equal(new[] { .5f, .3f, .2f }, new[] { ((PieSlice)chart.Slices[0]).Fraction, ((PieSlice)chart.Slices[1]).Fraction, ((PieSlice)chart.Slices[2]).Fraction });
            Assert.Equal(new[] { 0, 1, 2, -1 }, clicked.ToArray());
            // The legend shows one row per slice.
            ListingControl legend = chart.Controls.OfType<ListingControl>().Single();
            Assert.Equal(3, legend.Items.Count);
            Assert.True(legend.List.Visible);
        }

        [Fact]
        public void HoverReportsTheSliceAndWithShowBorderPushesItOut()
        {
            PieChart chart = Show(50, 30, 20);
            chart.ShowBorder = true;
            var hovered = new List<int>();
            chart.SliceHovered += (s, e) => hovered.Add(e.SliceIndex);
            int clicked = 0;
            chart.SliceSelected += (s, e) => clicked = e.SliceIndex;

            // Just past the rim on the middle slice's mid angle (234 degrees).
            Mouse(chart, "OnMouseDown", 42, 21);
            Assert.Equal(-1, clicked);
            Mouse(chart, "OnMouseMove", 40, 80);
            // After the hover, the repaint draws the hovered slice pushed out, so the same point
            // now falls on it.
            Paint(chart);
            Mouse(chart, "OnMouseDown", 42, 21);
            Mouse(chart, "OnMouseMove", 3, 197);

            Assert.Equal(1, clicked);
            // The move to (3, 197), outside the pie, reports -1.
            Assert.Equal(new[] { 1, -1 }, hovered.ToArray());
        }

        [Fact]
        public void PrintChart_DrawsThePieAndALegendRowPerSliceInItsColour()
        {
            PieChart chart = Show(50, 30, 20);
            using (var bitmap = new Bitmap(600, 300))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                var page = new Rectangle(0, 0, 600, 300);
                chart.PrintChart(new PrintPageEventArgs(g, page, page, new PageSettings()), 0, 0, 600, 300);

                // (150, 250) lies in the lower half of the printed pie, so it must not be white.
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(150, 250).ToArgb());
                for (int row = 0; row < 3; row++)
                {
                    // Half-transparent palette colour over white, right of the last column.
                    Color expected = ColorPalette.Instance.ColorAt(row), actual = bitmap.GetPixel(598, row * 18 + 1);
                    Assert.InRange(actual.R, (expected.R + 255) / 2 - 2, (expected.R + 255) / 2 + 2);
                    Assert.InRange(actual.B, (expected.B + 255) / 2 - 2, (expected.B + 255) / 2 + 2);
                }
            }
        }

        [Fact]
        public void CollapsingTheLegendShrinksTheChartToItsCanvas()
        {
            PieChart chart = Show(50, 50);
            // With the legend collapsed, the chart shrinks to the width of its canvas alone.
            chart.SetLegendCollapsed = true;
            Assert.Equal(chart.Canvas.Width, chart.Width);
            chart.SetLegendCollapsed = false;
            // The next paint lays the shown legend out again.
            using (var bitmap = new Bitmap(400, 200))
            using (var g = Graphics.FromImage(bitmap))
                Raise(chart, "OnPaint", new PaintEventArgs(g, chart.ClientRectangle));
            // Once laid out again, the legend adds more than 50 px beside the canvas.
            Assert.True(chart.Width > chart.Canvas.Width + 50);
        }
    }
}
