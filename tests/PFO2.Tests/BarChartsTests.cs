/*
 * Tests the BarChart family: PairBarChart, TripleBarChart and LineChart. It covers value scaling,
 * the zero line, the tick exponent, hit testing for tooltips and clicks, print layout and dragging
 * the floater. Show docks a chart in a 300x220 form, loads its series and paints once into an
 * offscreen bitmap, which lays out the bounds the tests then read. Non-public properties and the
 * tooltip field are read by reflection. At turns a bar's bounds back into a mouse point.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using BarCharts;
using Xunit;

namespace PFO2.Tests
{
    public class BarChartsTests : UiTest
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Show<T>(T chart, ArrayList data) where T : BarChart
        {
            var form = new Form { ClientSize = new Size(300, 220) };
            chart.Dock = DockStyle.Fill;
            form.Controls.Add(chart);
            form.Show();
            chart.LoadSeries(data);
            // The off-screen paint is what computes each point's Bounds. The tests read them right
            // after Show.
            using (var bitmap = new Bitmap(chart.Width, chart.Height))
            using (var g = Graphics.FromImage(bitmap))
                Raise(chart, "OnPaint", new PaintEventArgs(g, chart.ClientRectangle));
            return chart;
        }

        static void Raise(Control c, string method, EventArgs e)
        {
            // The parameter type is given as e.GetType(), so the overload whose parameter matches
            // the argument's runtime type is chosen.
            typeof(Control).GetMethod(method, Hidden, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        static float Get(BarChart chart, string name)
        {
            return (float)typeof(BarChart).GetProperty(name, Hidden).GetValue(chart);
        }

        // The mouse at the centre of r, which the chart keeps relative to its zero line.
        static MouseEventArgs At(BarChart chart, RectangleF r)
        {
            // Bounds are relative to the zero line vertically and to the left padding
            // horizontally. With ZeroLevel 100 and a bar at Y -50, height 50, the mouse y is 75.
            return new MouseEventArgs(MouseButtons.Left, 1, chart.ChartPadding.Left + (int)(r.X + r.Width / 2),
                (int)(Get(chart, "ZeroLevel") + r.Y + r.Height / 2), 0);
        }

        static string Tip(BarChart chart)
        {
            // Reads the private toolTipHelper and asks it for the text it holds for the chart.
            return ((ToolTip)typeof(BarChart).GetField("toolTipHelper", Hidden).GetValue(chart)).GetToolTip(chart);
        }

        static float AreaHeight(BarChart chart)
        {
            // The plot area's height is the client height minus the top and bottom padding.
            return chart.ClientSize.Height - chart.ChartPadding.Vertical;
        }

        [Fact]
        public void PairBarChart_ScalesFromZeroAndAsksForTheHoveredBarsTip()
        {
            var bar = new DataPoint("b", 80);
            int hovered = -1;
            var chart = new PairBarChart();
            // The handler records the hovered index and also supplies the tip text through
            // SetText.
            chart.ItemClicked += (s, e) => { hovered = e.Index; e.SetText("tip " + e.Index); };
            Show(chart, new ArrayList { new DataPoint("a", 20), bar });

            // With both values positive the scale starts at 0, and the largest bar, 80, fills the
            // whole area height to two decimals.
            Assert.Equal(0f, Get(chart, "MinValue"));
            Assert.Equal(1f, Get(chart, "TickExponent"));
            Assert.Equal(AreaHeight(chart), bar.Bounds.Height, 2);

            Raise(chart, "OnMouseMove", At(chart, bar.Bounds));
            Assert.Equal(1, hovered);
            Assert.Equal("tip 1", Tip(chart));
        }

        [Fact]
        public void AllNegativeValues_HangBelowAZeroLineAtTheTop()
        {
            var bar = new DataPoint("b", -80);
            var chart = Show(new PairBarChart(), new ArrayList { new DataPoint("a", -20), bar });

            // With all values negative the zero line sits at the top padding, and the largest drop
            // starts at Y 0 and spans the full area.
            Assert.Equal(chart.ChartPadding.Top, Get(chart, "ZeroLevel"));
            Assert.Equal(0f, bar.Bounds.Y);
            Assert.Equal(AreaHeight(chart), bar.Bounds.Height, 2);

            // One negative value alone still spans a range, so the grid can be drawn.
            chart.LoadSeries(new ArrayList { new DataPoint("c", -30) });
            // Drawing must complete without throwing for a series of one negative value.
            using (Bitmap image = new Bitmap(chart.Width, chart.Height))
                chart.DrawToBitmap(image, new Rectangle(Point.Empty, chart.Size));
        }

        [Fact]
        public void Exponent_IsTheLargerSidesAndDropsBelow115Percent()
        {
            // For 110 and -250 the exponent comes from the larger side, 250, and is 2. For 110
            // alone it is 1.
            var chart = Show(new PairBarChart(), new ArrayList { new DataPoint("a", 110), new DataPoint("b", -250) });
            Assert.Equal(2f, Get(chart, "TickExponent"));
            chart.LoadSeries(new ArrayList { new DataPoint("a", 110) });
            Assert.Equal(1f, Get(chart, "TickExponent"));
        }

        [Fact]
        public void TripleBarChart_PutsZeroBetweenTheExtremesAndReportsTheClickedBar()
        {
            var item = new BarItem("2024-01-01", 50, -30);
            var chart = new TripleBarChart();
            SelectionEventArgs clicked = null;
            chart.SelectionChanged += (s, e) => clicked = e;
            Show(chart, new ArrayList { item, new BarItem("2024-02-01", 10, 20) });

            // For 50 and -30 the range is 80, so zero sits 50/80 of the area below the top
            // padding. For a 160 px area that is 100 px down.
            Assert.Equal(chart.ChartPadding.Top + AreaHeight(chart) * 50 / 80, Get(chart, "ZeroLevel"), 2);

            // BottomRect is the item's negative part and is reported with IsIncome false. TopRect
            // is reported as income.
            Raise(chart, "OnMouseDown", At(chart, item.BottomRect));
            Assert.Same(item, clicked.Item);
            Assert.False(clicked.IsIncome);
            Raise(chart, "OnMouseDown", At(chart, item.TopRect));
            Assert.True(clicked.IsIncome);
        }

        [Fact]
        public void LineChart_SpansItsVisibleValuesAndShowsTheHoveredValue()
        {
            var top = new VisibleDataPoint("Feb", 120);
            // The hidden series of 900s is left out of the scale, so MaxValue stays 120.
            var hidden = new ArrayList { new VisibleDataPoint("Jan", 900, false), new VisibleDataPoint("Feb", 900, false) };
            var chart = new LineChart { HighlightedIndex = 0 };
            Show(chart, new ArrayList { new ArrayList { new VisibleDataPoint("Jan", 100), top }, hidden });

            Assert.Equal(120f, Get(chart, "MaxValue"));
            // The highest point's bounds begin 2 px above the top padding.
            Assert.Equal(chart.ChartPadding.Top, Get(chart, "ZeroLevel") + top.Bounds.Y + 2, 2);

            Raise(chart, "OnMouseMove", At(chart, top.Bounds));
            // The tip shows the hovered value in the "N" number format.
            Assert.Equal(120d.ToString("N"), Tip(chart));
        }

        [Fact]
        public void PrintPage_LaysTheChartOutOnThePage()
        {
            var last = new VisibleDataPoint("Feb", 120);
            var chart = Show(new LineChart(), new ArrayList { new ArrayList { new VisibleDataPoint("Jan", 100), last } });
            // The on-screen x of the last point is kept. Printing onto the 900 px page recomputes
            // Bounds for the wider area, which puts the point at more than twice that x.
            float onScreen = last.Bounds.X;

            using (var bitmap = new Bitmap(900, 400))
            using (var g = Graphics.FromImage(bitmap))
                chart.PrintPage(new PrintPageEventArgs(g, new Rectangle(0, 0, 900, 400), new Rectangle(0, 0, 900, 400), new PageSettings()), 0, 0, 900, 400);

            Assert.True(last.Bounds.X > 2 * onScreen);
        }

        [Fact]
        public void Floater_StaysShownWhereItIsDragged()
        {
            var chart = Show(new PairBarChart(), new ArrayList { new DataPoint("a", 20) });
            var floater = chart.Floater;
            var start = floater.Location;

            // A press at x 5 and a release at x -15 drag the floater 20 px left. The click that
            // follows must leave it visible at the new spot.
            Raise(floater, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(floater, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -15, 5, 0));
            Raise(floater, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, -15, 5, 0));
            Raise(floater, "OnClick", EventArgs.Empty);

            Assert.Equal(new Point(start.X - 20, start.Y), floater.Location);
            Assert.True(floater.Visible);
        }
    }
}
