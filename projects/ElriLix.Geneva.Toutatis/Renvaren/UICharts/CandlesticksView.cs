/*
 * Draws a financial series as candlesticks, OHLC bars, Heiken-Ashi candles, a close-price line or
 * a step line. OnCalculatePoints turns bars into pixel points whose Y is the close. For the
 * candle-style types it also fills the parallel m_OHL array with open, high and low pixel rows;
 * the line types set m_OHL to null. OnPaint uses that null to choose plain polyline drawing.
 * Otherwise it reads BarWidth, which also sets the half-width m_barWidth2 that the draw functions
 * need, and then picks a draw delegate from the bar width and chart type.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Renvaren.UICharts
{
   /// <summary>
   /// Displays series as Candlesticks.
   /// </summary>
   public class CandlesticksView : SeriesView
   {
      CandlestickType m_candlestickType;
      /// <summary>
      /// Delegate that paints one bar; GetDrawCandelstick reassigns it on every candle-style paint.
      /// </summary>
      DrawCandelstick DrawCandelstick;
      /// <summary>
      /// Brushes fill candle bodies, while the matching pens below draw wicks and bar ticks; the
      /// color setters keep each brush and pen pair the same color.
      /// </summary>
      System.Drawing.SolidBrush m_bearBrush = new SolidBrush(Color.Red);
      System.Drawing.SolidBrush m_bullBrush = new SolidBrush(Color.Green);
      /// <summary>
      /// Only read in GetDrawCandelstick: when both are non-empty, the borderless
      /// DrawCandelstickFunc is chosen.
      /// </summary>
      System.Drawing.Color m_colorBarBull2 = System.Drawing.Color.Empty;
      System.Drawing.Color m_colorBarBear2 = System.Drawing.Color.Empty;
      System.Drawing.Pen m_bearPen = new Pen(Color.Red);
      System.Drawing.Pen m_bullPen = new Pen(Color.Green);
      System.Drawing.Pen m_dojiPen = new Pen(Color.Blue);
      /// <summary>
      /// Starts as Color.Empty, whose alpha is 0, so GetDrawCandelstick uses the borderless draw
      /// function until BorderColor is given a visible color.
      /// </summary>
      System.Drawing.Pen m_borderPen = new Pen(Color.Empty);
      int m_GapWidth = 10;
      int m_minGapWidth = 1;
      /// <summary>
      /// Pixels drawn on each side of the bar's center column; set as a side effect of the BarWidth
      /// getter and read by DrawBarChart and the candle draw functions.
      /// </summary>
      int m_barWidth2;
      /// <summary>
      /// Parallel to Points: entry i holds the open, high and low pixel Y of point i, whose own Y
      /// is the close. Null means line or step-line mode.
      /// </summary>
      OHL[] m_OHL;

      /// <summary>
      /// Initializes a new instance of the CandlesticksView class.
      /// </summary>
      /// <param name="series">A reference to a Series object that contains data for this view.</param>
      /// <param name="type">A CandlestickType of the chart.</param>
      public CandlesticksView(Series series, CandlestickType type)
      : base(series)
      {
         m_candlestickType = type;
         BullColor = System.Drawing.Color.Green;
         BearColor = System.Drawing.Color.Red;
      }
      /// <summary>
      /// Gets the default location of the points.
      /// </summary>
      protected override PointLocation DefaultPointLocation()
      {
         return PointLocation.BetweenTickmarks;
      }
      /// <summary>
      /// Gets or sets the color of a Doji candlestick.
      /// </summary>
      public System.Drawing.Color DojiColor
      {
         get { return m_dojiPen.Color; }
         set
         {
            if (m_dojiPen.Color != value)
            {
               m_dojiPen.Color = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "DojiColor");
            }
         }
      }
      /// <summary>
      /// Gets or sets the bull color of the bar.
      /// </summary>
      public System.Drawing.Color BullColor
      {
         get { return m_bullBrush.Color; }
         set
         {
            if (m_bullBrush.Color != value)
            {
               m_bullBrush.Color = value;
               m_bullPen.Color = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "BullColor");
            }
         }
      }
      /// <summary>
      /// Gets or sets the bear color of the bar.
      /// </summary>
      public System.Drawing.Color BearColor
      {
         get { return m_bearBrush.Color; }
         set
         {
            if (m_bearBrush.Color != value)
            {
               m_bearBrush.Color = value;
               m_bearPen.Color = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "BearColor");
            }
         }
      }
      /// <summary>
      ///  Gets or sets the border color of the bar.
      /// </summary>
      public System.Drawing.Color BorderColor
      {
         get { return m_borderPen.Color; }
         set
         {
            if (m_borderPen.Color != value)
            {
               m_borderPen.Color = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "BorderColor");
            }
         }
      }
      /// <summary>
      /// Gets or sets chart representation of Candlestick data.
      /// </summary>
      [System.ComponentModel.DefaultValue(CandlestickType.Candlesticks)]
      public CandlestickType CandlestickType
      {
         get { return m_candlestickType; }
         set
         {
            if (m_candlestickType != value)
            {
               OnVisibleArgumentRangeChanged();
               // OnPaint rebuilds the delegate before drawing, so clearing it here only drops the
               // one built for the old type.
               DrawCandelstick = null;
               m_candlestickType = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "CandlestickType");
            }
         }
      }
      /// <summary>
      /// The gap width is percentage of the PointWidth that will be occupied with the space between two bars
      /// </summary>
      [System.ComponentModel.DefaultValue(10)]
      public int GapWidth
      {
         get { return m_GapWidth; }
         set
         {
            // Percentage of the point width, so values are clamped to 0..100; for example, 150 is
            // stored as 100.
            if (value < 0) value = 0;
            else if (value > 100) value = 100;
            if (m_GapWidth != value)
            {
               m_GapWidth = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "GapWidth");
            }
         }
      }
      /// <summary>
      /// Gets or sets the minimum width of the the area between two bars if the GapWidth causes that the width of the space is less then the MinimalGapWidth.
      /// </summary>
      [System.ComponentModel.DefaultValue(1)]
      public int MinimalGapWidth
      {
         get { return m_minGapWidth; }
         set
         {
            // Not clamped, unlike GapWidth; BarWidth uses it as a floor on the gap.
            if (m_minGapWidth != value)
            {
               m_minGapWidth = value;
               OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinimalGapWidth");
            }
         }
      }

      /// <summary>
      /// Example with point width 20 and GapWidth 10: the gap is (int)(20*10/100) = 2, which is at
      /// least the minimum of 1, so the raw bar is 18 px. m_barWidth2 becomes (18-1)/2 = 8, making
      /// the bar 17 px: 8 px on each side of the center pixel. With point width 3, the gap of 0 is
      /// raised to 1, leaving 2 px, which gives m_barWidth2 = 0 and a 1 px bar.
      /// </summary>
      internal int BarWidth
      {
         get
         {
            int withspace = 0;
            float width = m_pointWidth;
            if (m_GapWidth > 0)
               withspace = (int)(width * m_GapWidth / 100);
            if (withspace < m_minGapWidth)
               withspace = m_minGapWidth;
            float barwidth = width - withspace;
            int barWidth = barwidth < 1 ? 1 : (int)barwidth;
            // Forcing an odd width lets the body span xCenter - m_barWidth2 to xCenter +
            // m_barWidth2 symmetrically.
            m_barWidth2 = (barWidth - 1) / 2;
            if (barWidth > 0)
               barWidth = 2 * m_barWidth2 + 1;

            // Happens when the point width is below 1: the forced 1 px bar is reduced, and the
            // final line still returns at least 1.
            if (barWidth > width)
            {
               barWidth -= 2;
               m_barWidth2 = barWidth / 2;
            }
            else if (barWidth == width)
            {
               if (m_minGapWidth > 0 && barWidth > 3 + m_minGapWidth)
                  barWidth -= m_minGapWidth;
            }

            return barWidth >= 1 ? barWidth : 1;
         }
      }

      /// <summary>
      /// Calculates x and y positions for data in columns areas.
      /// </summary>
      /// <param name="firstArgumentIndex">Position index in Series of first argument.</param>
      /// <param name="firstValueIndex">Position index in Series of first value.</param>
      /// <param name="count">Number of points.</param>
      protected override System.Drawing.Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
      {
         // A series that is not financial, or has no Bars, falls back to the base points; m_OHL is
         // cleared so OnPaint draws them as a line.
         FinancialSeries fs = m_series as FinancialSeries;
         IList list;
         if (fs == null || (list = fs.Bars) == null)
         {
            m_OHL = null;
            return base.OnCalculatePoints(firstArgumentIndex, firstValueIndex, count);
         }

         if (fs.Count == 0)
         {
            m_OHL = null;
            return new Point[] { };
         }

         // Step line: a horizontal run at each close, with a vertical jump at the x where the
         // close changes. Example: closes at pixel Y 50, 50, 40 at x 0, 10, 20 with point width 10
         // give (0,50), (20,50), (20,40), then (30,40).
         if (m_candlestickType == CandlestickType.StepLine)
         {
            bool isTimeBased = Arguments.ActualScaleType == ScaleType.DateTime;
            int si = firstArgumentIndex;
            int x0 = isTimeBased ? ArgumentToPixelX(((FinancialBarItem)list[si]).Time) : ArgumentToPixelX(si);
            int y1 = ValueToPixelY(((FinancialBarItem)list[si++]).Close);
            int destpos = 0;
            int pw = PointWidth;
            m_OHL = null;
            // 0 + maximum count - 2*count + one for initial value and one for value for the last time
            Point[] points = new Point[2 * count + 3];
            points[destpos++] = new Point(x0, y1);

            for (int i = 1; i < count; i++)
            {
               int x = isTimeBased ? ArgumentToPixelX(((FinancialBarItem)list[si]).Time) : ArgumentToPixelX(si);
               int y = ValueToPixelY(((FinancialBarItem)list[si]).Close);
               if (y != y1)
               {
                  points[destpos++] = new Point(x, y1);
                  points[destpos++] = new Point(x, y);
               }
               y1 = y;
               x0 = x;
               si++;
            }

            // If the last bar kept the previous value, no point was added at its x, so the
            // horizontal run is first extended to it.
            if (points[destpos - 1].X != x0)
               points[destpos++] = new Point(x0, y1);
            // Extends the final level one point width to the right so the last bar's span is
            // visible.
            points[destpos++] = new Point(x0 + pw, y1);

            if (destpos < points.Length)
               Array.Resize(ref points, destpos);
            return points;
         }
         else
         {
            bool isTimeBased = Arguments.ActualScaleType == ScaleType.DateTime;
            int si = firstArgumentIndex;
            if (count <= 0)
            {
               m_OHL = null;
               return new Point[] { };
            }
            Point[] points = new Point[count];
            // One point per distinct pixel column: only the first bar mapping to a column supplies
            // its close, and later bars on the same column are dropped. The -1000 start value
            // guarantees the first bar is taken.
            if (m_candlestickType == CandlestickType.Line)
            {
               int prevX = -1000;
               int destpos = 0;
               m_OHL = null;
               for (int i = 0; i < count; i++)
               {
                  int x = isTimeBased ? ArgumentToPixelX(((FinancialBarItem)list[si]).Time) : ArgumentToPixelX(si);
                  if (x != prevX)
                  {
                     double item = ((FinancialBarItem)list[si]).Close;
                     points[destpos++] = new Point(x, ValueToPixelY(item));
                     prevX = x;
                  }
                  si++;
               }
               if (destpos != count)
                  Array.Resize(ref points, destpos);
            }
            else
            {
               int prevX = -100;
               int destpos = 0;
               // The array is reused across calls and resized to count; it is trimmed to the
               // number of drawn bars at the end.
               if (m_OHL == null)
                  m_OHL = new OHL[count];
               else if (m_OHL.Length != count)
                  Array.Resize(ref m_OHL, count);
               // Heiken-Ashi: open is the average of the previous raw bar's open and close; close
               // is (O+H+L+C)/4; high and low are widened to include both of these. Example:
               // previous bar O=10, C=12 gives open 11; current bar O=12, H=15, L=11, C=14 gives
               // close 13, low 11 and high 15.
               if (m_candlestickType == CandlestickType.HeikenAshi)
               {
                  double open;
                  if (si > 0)
                     open = (((FinancialBarItem)list[si - 1]).Open + ((FinancialBarItem)list[si - 1]).Close) / 2.0;
                  else
                     open = (((FinancialBarItem)list[0]).Open + ((FinancialBarItem)list[0]).Close) / 2.0;
                  for (int i = 0; i < count; i++)
                  {
                     FinancialBarItem fbi = (FinancialBarItem)list[si++];
                     // Temporarily holds O+C: halved, it becomes the next bar's open; summed with
                     // H and L and quartered, it becomes this bar's close.
                     double close = fbi.Open + fbi.Close;
                     int x = isTimeBased ? ArgumentToPixelX(fbi.Time) : ArgumentToPixelX(si - 1);
                     // A bar sharing the previous pixel column is not drawn, but it still sets the
                     // open carried to the next bar.
                     if (x == prevX)
                     {
                        open = close / 2.0;
                     }
                     else
                     {
                        // Here high holds the Heiken-Ashi open and high2 holds the real high, so
                        // the first OHL argument below is the open.
                        double high = open;
                        double low = fbi.Low;
                        double high2 = fbi.High;
                        open = close / 2.0;

                        close = (close + high2 + low) / 4.0;
                        if (low > high)
                           low = high;
                        if (low > close)
                           low = close;
                        if (high2 < high)
                           high2 = high;
                        if (high2 < close)
                           high2 = close;

                        points[destpos] = new Point(x, ValueToPixelY(close));
                        m_OHL[destpos++] = new OHL(ValueToPixelY(high), ValueToPixelY(high2), ValueToPixelY(low));
                        prevX = x;
                     }

                  }
               }
               else
               {
                  int pw = PointWidth;
                  // With point widths of 2 px or more, every bar gets its own candle.
                  if (pw > 1)
                  {
                     for (int i = 0; i < count; i++)
                     {
                        FinancialBarItem fbi = (FinancialBarItem)list[si];
                        int x = isTimeBased ? ArgumentToPixelX(fbi.Time) : ArgumentToPixelX(si);
                        points[destpos] = new Point(x, ValueToPixelY(fbi.Close));
                        m_OHL[destpos++] = new OHL(ValueToPixelY(fbi.Open), ValueToPixelY(fbi.High), ValueToPixelY(fbi.Low));
                        si++;
                     }
                  }
                  else
                  {
                     // At 1 px or less, bars on the same pixel column are merged: open of the
                     // first bar, highest high, lowest low and close of the last bar. The merged
                     // result overwrites the column's last entry.
                     double mOpen = 0, mHigh = 0, mLow = 0, mClose = 0;
                     for (int i = 0; i < count; i++)
                     {
                        FinancialBarItem fbi = (FinancialBarItem)list[si];
                        int x = isTimeBased ? ArgumentToPixelX(fbi.Time) : ArgumentToPixelX(si);
                        if (x == prevX)
                        {
                           if (mHigh < fbi.High)
                              mHigh = fbi.High;
                           if (mLow > fbi.Low)
                              mLow = fbi.Low;
                           mClose = fbi.Close;
                           points[destpos - 1] = new Point(x, ValueToPixelY(mClose));
                           m_OHL[destpos - 1] = new OHL(ValueToPixelY(mOpen), ValueToPixelY(mHigh), ValueToPixelY(mLow));
                        }
                        else
                        {
                           mOpen = fbi.Open;
                           mHigh = fbi.High;
                           mLow = fbi.Low;
                           mClose = fbi.Close;
                           points[destpos] = new Point(x, ValueToPixelY(mClose));
                           m_OHL[destpos++] = new OHL(ValueToPixelY(mOpen), ValueToPixelY(mHigh), ValueToPixelY(mLow));
                           prevX = x;
                        }
                        si++;
                     }
                  }
               }

               // Both arrays are trimmed together so index i in Points and m_OHL describes the
               // same bar in OnPaint.
               if (destpos != count)
               {
                  Array.Resize(ref points, destpos);
                  Array.Resize(ref m_OHL, destpos);
               }
            }
            return points;
         }
      }
      /// <summary>
      /// Draws Candlestick chart.
      /// </summary>
      /// <param name="e">A UIChartPaintEventArgs holding the event data.</param>
      /// <param name="chartArea">Bounding rectangle.</param>
      protected internal override void OnPaint(UIChartPaintEventArgs e, System.Drawing.Rectangle chartArea)
      {
         Point[] cachedPoints = Points;
         int count;
         if (cachedPoints == null || (count = cachedPoints.Length) == 0)
            return;

         // Line and step-line points are joined with the doji pen, at whatever width the last
         // SetPenWidth call left it.
         if (m_OHL == null)
         {
            // line or step line
            e.Graphics.DrawLines(m_dojiPen, cachedPoints);

            return;
         }

         Graphics g = e.Graphics;
         // Must be read before the draw functions run, because it sets m_barWidth2, which they use
         // for x offsets.
         int barWidth = BarWidth;

         DrawCandelstick = GetDrawCandelstick(barWidth);
         for (int i = 0; i < count; i++)
            DrawCandelstick(g, cachedPoints[i].X, m_OHL[i].High, m_OHL[i].Low, m_OHL[i].Open, m_points[i].Y, barWidth);
      }

      private void SetPenWidth(int width)
      {
         // Only the bear pen is compared, since all three pens are always set to the same width
         // here.
         if (m_bearPen.Width != width)
         {
            m_dojiPen.Width = width;
            m_bearPen.Width = width;
            m_bullPen.Width = width;
         }
      }

      private DrawCandelstick GetDrawCandelstick(int barWidth)
      {
         // Bars narrower than 2 px become a single wick line, and 2 px bars become a wick plus a
         // one-pixel body line.
         if (barWidth < 2)
         {
            SetPenWidth(1);
            return new DrawCandelstick(DrawOnePixelCandelstickFunc);
         }
         if (barWidth < 3)
         {
            SetPenWidth(1);
            return new DrawCandelstick(DrawTwoPixelCandelstickFunc);
         }

         if (m_candlestickType == CandlestickType.OHLC_Bars)
         {
            // Tick pen width is a third of the bar width, clamped to 1..4; for example, a 17 px
            // bar gives 5, clamped to 4.
            int size = barWidth / 3;
            if (size < 1)
               size = 1;
            else if (size > 4)
               size = 4;
            SetPenWidth(size);
            return new DrawCandelstick(DrawBarChart);
         }
         else
         {
            // Candles use a 1 px pen below 20 px width and a 3 px pen otherwise. The bordered
            // DrawCandelstickFunc2 is used only when the bar is at least 4 px wide, the border
            // color has nonzero alpha, and the second bar colors are not both set.
            SetPenWidth(barWidth < 20 ? 1 : 3);
            if (!m_colorBarBear2.IsEmpty && !m_colorBarBull2.IsEmpty)
               return new DrawCandelstick(DrawCandelstickFunc);
            if (barWidth < 4 || m_borderPen.Color.A == 0)
               return new DrawCandelstick(DrawCandelstickFunc);
            return new DrawCandelstick(DrawCandelstickFunc2);
         }
      }

      private void DrawBarChart(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
      {
         // Screen Y grows downward, so a close above the open on screen (smaller Y) is a bull bar.
         // The open tick points left and the close tick points right.
         if (yClose < yOpen)
         {
            g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_bullPen, xCenter - m_barWidth2, yOpen, xCenter, yOpen);
            g.DrawLine(m_bullPen, xCenter, yClose, xCenter + m_barWidth2, yClose);
         }
         else if (yClose > yOpen)
         {
            g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_bearPen, xCenter - m_barWidth2, yOpen, xCenter, yOpen);
            g.DrawLine(m_bearPen, xCenter, yClose, xCenter + m_barWidth2, yClose);
         }
         else
         {
            g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_dojiPen, xCenter - m_barWidth2, yOpen, xCenter + m_barWidth2, yOpen);
         }

      }
      private void DrawOnePixelCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
      {
         if (yClose < yOpen)
            g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
         else if (yClose > yOpen)
            g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
         else
            g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
      }
      private void DrawTwoPixelCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
      {
         // The body is drawn as a line one pixel left of the wick.
         int x2 = xCenter - 1;
         if (yClose < yOpen)
         {
            g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_bullPen, x2, yClose, x2, yOpen);
         }
         else if (yClose > yOpen)
         {
            g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_bearPen, x2, yOpen, x2, yClose);
         }
         else
         {
            g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_dojiPen, x2, yClose, x2, yClose);
         }
      }

      /// <summary>
      /// The wick is drawn first and the body rectangle is filled over it. A flat bar (open equals
      /// close) becomes a horizontal doji line across the bar width.
      /// </summary>
      private void DrawCandelstickFunc(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
      {
         int x = xCenter - m_barWidth2;
         if (yClose < yOpen)
         {
            g.DrawLine(m_bullPen, xCenter, yLow, xCenter, yHigh);
            g.FillRectangle(m_bullBrush, new Rectangle(x, yClose, barWidth, yOpen - yClose));
         }
         else if (yClose > yOpen)
         {
            g.DrawLine(m_bearPen, xCenter, yLow, xCenter, yHigh);
            g.FillRectangle(m_bearBrush, new Rectangle(x, yOpen, barWidth, yClose - yOpen));
         }
         else
         {
            g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_dojiPen, x, yClose, x + barWidth, yClose);
         }
      }

      private void DrawCandelstickFunc2(Graphics g, int xCenter, int yHigh, int yLow, int yOpen, int yClose, int barWidth)
      {
         int x = xCenter - m_barWidth2;
         if (yClose < yOpen)
         {
            // Width is barWidth - 1 because GDI+ DrawRectangle also paints the right edge, so the
            // outline spans the full bar width. The wick is drawn in two pieces, outside the body,
            // so it does not cross the fill.
            Rectangle rect = new Rectangle(x, yClose, barWidth - 1, yOpen - yClose);
            g.FillRectangle(m_bullBrush, rect);
            g.DrawLine(m_borderPen, xCenter, yLow, xCenter, yOpen);
            g.DrawLine(m_borderPen, xCenter, yClose, xCenter, yHigh);
            g.DrawRectangle(m_borderPen, rect);
         }
         else if (yClose > yOpen)
         {
            Rectangle rect = new Rectangle(x, yOpen, barWidth - 1, yClose - yOpen);
            g.FillRectangle(m_bearBrush, rect);
            g.DrawLine(m_borderPen, xCenter, yLow, xCenter, yClose);
            g.DrawLine(m_borderPen, xCenter, yOpen, xCenter, yHigh);
            g.DrawRectangle(m_borderPen, rect);
         }
         else
         {
            g.DrawLine(m_dojiPen, xCenter, yLow, xCenter, yHigh);
            g.DrawLine(m_dojiPen, x, yClose, x + barWidth, yClose);
         }

      }
      /// <summary>
      /// Pixel Y values for one drawn bar; the close Y is stored in the matching entry of Points.
      /// </summary>
      private struct OHL
      {
         public int Open;
         public int High;
         public int Low;
         public OHL(int o, int h, int l)
         {
            Open = o;
            High = h;
            Low = l;
         }
      }
   }
}
