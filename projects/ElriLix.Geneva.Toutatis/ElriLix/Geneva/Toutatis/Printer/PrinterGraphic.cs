using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// Draws the curves of a printout in black on white into a bitmap file that the printer prints
    /// as an image (24 bits a pixel, so that a full-width graph stays under the printer's 1 MiB file limit).
    /// </summary>
    internal class PrinterGraphic
    {
        private const int Margin = 40;

        private readonly Rectangle _bounds;
        private readonly int _curveWidth;
        private readonly int _axisWidth;

        /// <summary>
        /// A graph of the printer's width (830 dots) and 400 dots high.
        /// </summary>
        public PrinterGraphic() : this(new Rectangle(0, 0, 830, 400), 2, 1)
        {
        }

        /// <param name="bounds">the size of the image</param>
        /// <param name="curveWidth">the pen width of the curves</param>
        /// <param name="axisWidth">the pen width of the axes and limits</param>
        public PrinterGraphic(Rectangle bounds, int curveWidth, int axisWidth)
        {
            _bounds = bounds;
            _curveWidth = curveWidth;
            _axisWidth = axisWidth;
        }

        /// <summary>
        /// Draws the titration curve of an operation, its derivative, or both.
        /// </summary>
        /// <returns>the path of the image, or an empty string when no curve is asked or present</returns>
        public string CreateGraph(SampleOperationResults operationResult, string name, bool printMeasurementCurve, bool printDerivativeCurve, InstrumentType instrumentType)
        {
            ResultCurve curve = operationResult == null ? null : operationResult.Curve;
            if (curve == null || (!printMeasurementCurve && !printDerivativeCurve))
            {
                return string.Empty;
            }

            List<double> x = curve.AbsisseType == CurveAbscisseType.Time ? curve.Times : curve.Volumes;
            int count = Math.Min(x.Count, curve.Ordinates.Count);
            if (count < 2)
            {
                return string.Empty;
            }

            string path = Path.Combine(Path.GetTempPath(), name + ".bmp");
            using (var bitmap = new Bitmap(_bounds.Width, _bounds.Height, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                Scale scale = null;
                if (printMeasurementCurve)
                {
                    scale = DrawLine(graphics, x.Take(count).ToList(), curve.Ordinates.Take(count).ToList(), DashStyle.Solid);
                }
                if (printDerivativeCurve)
                {
                    var derivativeX = new List<double>();
                    var derivative = new List<double>();
                    for (int i = 1; i < count; i++)
                    {
                        double dx = x[i] - x[i - 1];
                        if (dx != 0)
                        {
                            derivativeX.Add((x[i] + x[i - 1]) / 2);
                            derivative.Add((curve.Ordinates[i] - curve.Ordinates[i - 1]) / dx);
                        }
                    }
                    Scale derivativeScale = DrawLine(graphics, derivativeX, derivative, DashStyle.Dash);
                    scale = scale ?? derivativeScale; // the axes' values are the measurement curve's when it is printed
                }
                DrawAxes(graphics, curve.OrdinateType.ToString(), curve.AbsisseType.ToString(), scale);
                bitmap.Save(path, ImageFormat.Bmp);
            }
            return path;
        }

        /// <summary>
        /// Draws the points (x, y) as crosses, with the limits as horizontal lines when active.
        /// </summary>
        /// <param name="joinPoints">true to join the points by lines as well</param>
        public void CreateXYCrossGraph(List<double> x, List<double> y, string yUnit, string xUnit, string fileName,
                                       double upperBound, double lowerBound, bool active, bool joinPoints)
        {
            using (var bitmap = new Bitmap(_bounds.Width, _bounds.Height, PixelFormat.Format24bppRgb))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // A bound left at double.MaxValue (MinValue) is no limit, as the application editor reads it.
                List<double> limits = new[] { upperBound, lowerBound }.Where(bound => active && Math.Abs(Math.Abs(bound) - double.MaxValue) > 0.1).ToList();
                var scale = new Scale(x, y.Concat(limits).ToList(), PlotArea);
                DrawAxes(graphics, yUnit, xUnit, scale);
                using (var pen = new Pen(Color.Black, _curveWidth))
                {
                    PointF previous = PointF.Empty;
                    for (int i = 0; i < Math.Min(x.Count, y.Count); i++)
                    {
                        PointF point = scale.ToPoint(x[i], y[i]);
                        graphics.DrawLine(pen, point.X - 4, point.Y - 4, point.X + 4, point.Y + 4);
                        graphics.DrawLine(pen, point.X - 4, point.Y + 4, point.X + 4, point.Y - 4);
                        if (joinPoints && i > 0)
                        {
                            graphics.DrawLine(pen, previous, point);
                        }
                        previous = point;
                    }
                }
                if (active)
                {
                    using (var pen = new Pen(Color.Black, _axisWidth) { DashStyle = DashStyle.Dash })
                    {
                        foreach (double bound in limits)
                        {
                            float boundY = scale.ToPoint(0, bound).Y;
                            graphics.DrawLine(pen, PlotArea.Left, boundY, PlotArea.Right, boundY);
                            graphics.DrawString(bound.ToString(CultureInfo.CurrentCulture), SystemFonts.DefaultFont, Brushes.Black, PlotArea.Right - 60, boundY - 14);
                        }
                    }
                }
                bitmap.Save(fileName, ImageFormat.Bmp);
            }
        }

        private Rectangle PlotArea
        {
            get { return new Rectangle(_bounds.Left + Margin, _bounds.Top + Margin / 2, _bounds.Width - Margin * 3 / 2, _bounds.Height - Margin * 3 / 2); }
        }

        private void DrawAxes(Graphics graphics, string yLabel, string xLabel, Scale scale)
        {
            Rectangle area = PlotArea;
            using (var pen = new Pen(Color.Black, _axisWidth))
            {
                graphics.DrawLine(pen, area.Left, area.Top, area.Left, area.Bottom);
                graphics.DrawLine(pen, area.Left, area.Bottom, area.Right, area.Bottom);
            }
            graphics.DrawString(yLabel, SystemFonts.DefaultFont, Brushes.Black, _bounds.Left, _bounds.Top);
            // The x label amid the x axis; each axis' lowest and highest value at its ends, the y values left of the y axis.
            string[] ends = scale.Ends.Select(value => value.ToString("G4", CultureInfo.CurrentCulture)).ToArray();
            DrawText(graphics, xLabel, area.Left + area.Width / 2, area.Bottom + 4, 0.5f);
            DrawText(graphics, ends[0], area.Left, area.Bottom + 4, 0);
            DrawText(graphics, ends[1], area.Right, area.Bottom + 4, 1);
            DrawText(graphics, ends[2], area.Left - 6, area.Bottom - SystemFonts.DefaultFont.GetHeight(graphics), 1);
            DrawText(graphics, ends[3], area.Left - 6, area.Top, 1);
        }

        /// <summary>
        /// Writes the text at the height y, from x on (alignment 0), amid x (0.5) or up to x (1), by its measured width, within the image.
        /// </summary>
        private void DrawText(Graphics graphics, string text, float x, float y, float alignment)
        {
            float left = x - graphics.MeasureString(text, SystemFonts.DefaultFont).Width * alignment;
            graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, Math.Max(_bounds.Left, left), y);
        }

        /// <returns>the scale of the line (drawn when it has two points or more)</returns>
        private Scale DrawLine(Graphics graphics, List<double> x, List<double> y, DashStyle style)
        {
            var scale = new Scale(x, y, PlotArea);
            if (x.Count < 2)
            {
                return scale;
            }
            using (var pen = new Pen(Color.Black, _curveWidth) { DashStyle = style })
            {
                graphics.DrawLines(pen, x.Select((value, i) => scale.ToPoint(value, y[i])).ToArray());
            }
            return scale;
        }

        /// <summary>
        /// Maps values to the points of a plot area.
        /// </summary>
        private class Scale
        {
            private readonly double _minX, _minY, _rangeX, _rangeY;
            private readonly Rectangle _area;

            public Scale(List<double> x, List<double> y, Rectangle area)
            {
                _area = area;
                _minX = x.Count > 0 ? x.Min() : 0;
                _minY = y.Count > 0 ? y.Min() : 0;
                _rangeX = x.Count > 0 && x.Max() > _minX ? x.Max() - _minX : 1;
                _rangeY = y.Count > 0 && y.Max() > _minY ? y.Max() - _minY : 1;
            }

            /// <summary>The values at the ends of the axes: the lowest and highest x, then the lowest and highest y.</summary>
            public double[] Ends
            {
                get { return new[] { _minX, _minX + _rangeX, _minY, _minY + _rangeY }; }
            }

            public PointF ToPoint(double x, double y)
            {
                return new PointF((float)(_area.Left + (x - _minX) / _rangeX * _area.Width),
                                  (float)(_area.Bottom - (y - _minY) / _rangeY * _area.Height));
            }
        }
    }
}
