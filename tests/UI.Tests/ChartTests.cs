/*
 * Renders a UIChart on a white host panel in a shown form, copies the host into a bitmap and
 * checks the result. LineChart builds the chart from a numeric argument series and a red line
 * value series. Draw lays the chart over the whole client size, shows the form and snapshots it.
 * The test then reads the Y axis visible range and the chart area from the drawn chart, and counts
 * reddish pixels inside that area.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UICharts;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The XY chart of UICharts as the graphic library's XYChart uses it: a line of values over numeric arguments, in a host control.
    /// </summary>
    public class ChartTests
    {
        /// <summary>
        /// The form is disposed on leaving the using block, but the returned bitmap belongs to the
        /// caller, who must dispose it.
        /// </summary>
        static Bitmap Draw(UIChart chart, int width, int height)
        {
            using (var form = new Form { ClientSize = new Size(width, height) })
            {
                var host = new UIElementPanelControl { Dock = DockStyle.Fill, BackColor = Color.White };
                chart.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, width, height);
                host.Children.Add(chart);
                form.Controls.Add(host);
                form.Show();
                // DoEvents processes the pending window messages after Show, so the form can lay
                // out and paint before DrawToBitmap.
                Application.DoEvents();
                var bitmap = new Bitmap(width, height);
                host.DrawToBitmap(bitmap, new Rectangle(0, 0, width, height));
                return bitmap;
            }
        }

        static UIChart LineChart(double[] x, double[] y)
        {
            var chart = new UIChart();
            // Color.Empty with DisplayType.Arguments makes x the argument series, while y at 36 is
            // the series drawn as the line.
            var arguments = new NumericSeries(Color.Empty, "X", x) { DisplayType = DisplayType.Arguments };
            var values = new NumericSeries(Color.Red, "Y", y) { ViewType = ViewType.Line };
            chart.Series.Add(arguments);
            chart.Series.Add(values);
            chart.AxisY.RangeMode = RangeMode.AutoRangeWithOverhang;
            return chart;
        }

        [Fact]
        public void LineOfValuesIsDrawnInsideTheAutoRangedAxes()
        {
            double[] x = { 0, 1, 2, 3, 4, 5 };
            double[] y = { 10, 40, 20, 80, 30, 60 };
            UIChart chart = LineChart(x, y);
            using (Bitmap bitmap = Draw(chart, 320, 240))
            {
                ValueRange range = chart.AxisY.VisibleRange;
                // With y from 10 to 80, the visible range must at least span both extremes,
                // whatever overhang is added.
                Assert.True(range.m_min <= 10 && range.m_max >= 80, "value axis " + range);
                Rectangle area = chart.ChartArea;
                Assert.True(area.Width > 100 && area.Height > 100, "chart area " + area);
                int red = 0;
                for (int i = area.Left; i < area.Right; i++)
                    for (int j = area.Top; j < area.Bottom; j++)
                    {
                        Color c = bitmap.GetPixel(i, j);
                        // The thresholds accept pure Color.Red (255, 0, 0) and nearby shades, so
                        // smoothed edge pixels of the curve also count.
                        if (c.R > 200 && c.G < 80 && c.B < 80) red++;
                    }
                Assert.True(red > 50, "red pixels of the curve: " + red);
            }
        }
    }
}
