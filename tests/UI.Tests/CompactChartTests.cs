/*
 * Builds a CompactChart with one label series and two data series in Coral and MediumPurple, and
 * sets it up as a vertical line chart. The primary axis is fixed by hand from -0.3 to 0.3 in steps
 * of 0.1. The chart is shown in a form, drawn to a bitmap, and each series colour must cover more
 * than 30 pixels. Count compares exact ARGB values, so only pixels drawn in the pure series colour
 * are counted, not blended ones.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.CompactChart;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The compact chart as the burette test results show it: error lines per target volume on a
    /// vertical line chart whose value axis is fixed at -0.3 to 0.3 %.
    /// </summary>
    public class CompactChartTests
    {
        [Fact]
        public void VerticalLineChartDrawsEachSeriesInItsColor()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                var chart = new CompactChart { Dock = DockStyle.Fill, BackColor = Color.White };
                // The name "Labels" is what XSeriesName refers to at 92, so these strings label
                // the three target volumes.
                chart.Series.Add(new SeriesLabels(Color.Empty, "Labels", new[] { "1 mL", "5 mL", "10 mL" }));
                chart.Series.Add(new SeriesByData(Color.Coral, "Systematic Error", new[] { -0.2, 0.1, 0.25 }) { DisplayType = SeriesDisplay.Primary });
                chart.Series.Add(new SeriesByData(Color.MediumPurple, "Random Error", new[] { 0.05, -0.1, 0.0 }) { DisplayType = SeriesDisplay.Primary });
                chart.Margin = new MarginPadding(40, 16, 20, 16);
                chart.ChartType = ChartType.Line;
                chart.LineChart.XSeriesName = "Labels";
                chart.LineChart.LineSize = 3;
                // With Manual computation the minimum, maximum and unit below fix the axis; every
                // data value, such as -0.2 or 0.25, lies inside -0.3 to 0.3.
                chart.LineChart.PrimaryAxis.AxisComputation = AxisComputation.Manual;
                chart.LineChart.PrimaryAxis.Minimum = -0.3;
                chart.LineChart.PrimaryAxis.Maximum = 0.3;
                chart.LineChart.PrimaryAxis.Unit = 0.1;
                chart.LineChart.Vertical = true;
                form.Controls.Add(chart);
                form.Show();
                Application.DoEvents();

                using (var bitmap = new Bitmap(400, 300))
                {
                    chart.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 300));
                    Assert.True(Count(bitmap, Color.Coral) > 30, "systematic error line");
                    Assert.True(Count(bitmap, Color.MediumPurple) > 30, "random error line");
                }
            }
        }

        static int Count(Bitmap bitmap, Color color)
        {
            int n = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            return n;
        }
    }
}
