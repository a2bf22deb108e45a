using System;
using System.Collections.Generic;
using Renvaren.UIElements;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using System.Xml.Serialization;
using System.Drawing;

namespace Renvaren.UICharts
{
    /// <summary>
    /// Displays the values as bars. 
    /// </summary>
#if !PocketPC
	[Serializable]
#endif
    public class ColumnView : SeriesView
    {
        private bool m_bUserDefinedBar, m_bUserDefinedSelBar;
        internal int m_xPointShift;
        internal int m_y0;
        private UIBrush m_bar = new UIBrush();
        private UIBrush m_selBar = new UIBrush();

        /// <summary>
        /// Initializes a new instance of the ColumnView class.
        /// </summary>
        /// <param name="series">Owner series.</param>
        public ColumnView(Series series)
            : base(series)
        {
            m_defaultPointDistance = 0;
            m_defaultLabelAngle = 90;
            m_bSharePointSpace = true;
            m_bar.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
            m_selBar.PropertyChanged += this.OnSelBrushPropertyChanged;
            m_bUserDefinedBar = m_bUserDefinedSelBar = false;
        }
        #region Cleanup

        /// <summary>
        /// Releases the resources used by SeriesView
        /// </summary>
        public override void Dispose()
        {
            if (m_bar != null)
            {
                m_bar.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
                m_selBar.PropertyChanged -= new UIBrushEventHandler(OnSelBrushPropertyChanged);
                m_bar.Dispose();
                m_selBar.Dispose();
                m_bar = null;
            }
            base.Dispose();
        }
        #endregion
        /// <summary>
        /// Brush properties.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore()]
        public UIBrush NormalBar
        {
            get
            {
                return m_bar;
            }
        }

        private bool ShouldSerializeNormalBar()
        {
            return m_bUserDefinedBar;
        }
        /// <summary>
        /// Resets normal bar properties.
        /// </summary>
        public void ResetNormalBar()
        {
            m_bar.Reset();
            m_series.m_colors.SetBrush(m_bar, false);
            m_bUserDefinedBar = false;
            OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
        }

        [XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIBrush SelectedBar
        {
            get
            {
                return m_selBar;
            }
        }

        private bool ShouldSerializeSelectedBar()
        {
            return m_bUserDefinedSelBar;
        }

        /// <summary>
        /// Resets selected bar properties.
        /// </summary>
        public void ResetSelectedBar()
        {
            m_selBar.Reset();
            m_series.m_colors.SetBrush(m_selBar, true);
            m_bUserDefinedSelBar = false;
            OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
        }


        /// <summary>
        /// Specifies if labels must be drawn outside the bar.
        /// </summary>
		[DefaultValue(false)]
        public bool ValueLabelsOutsideBar
        {
            get
            {
                return m_ValueLabelsOutsideBar;
            }
            set
            {
                if (m_ValueLabelsOutsideBar != value)
                {
                    m_ValueLabelsOutsideBar = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "ValueLabelsOutsideBar");
                }
            }
        }
        private bool m_ValueLabelsOutsideBar = false;

        int m_GapWidth = 5;
        /// <summary>
        /// GapWidth as percent of the whole space dedicated for the data point.
        /// </summary>
		[DefaultValue(5)]
        public int GapWidth
        {
            get
            {
                return m_GapWidth;
            }
            set
            {
                if (value < 0) value = 0; 
                else if (value > 100) value = 100;
                if (m_GapWidth != value)
                {
                    m_GapWidth = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "GapWidth");
                }
            }
        }
        private bool ShouldSerializeGapWidth()
        {
            return (m_GapWidth != -1) && (m_GapWidth != 5);
        }
        int m_minGapWidth = 1;
        /// <summary>
        /// Defines the minimal gap width. This value has priority over the GapWidth poperty.
        /// </summary>
		[DefaultValue(1)]
        public int MinimalGapWidth
        {
            get
            {
                return m_minGapWidth;
            }
            set
            {
                if (m_minGapWidth != value)
                {
                    m_minGapWidth = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinimalGapWidth");
                }
            }
        }
        private bool ShouldSerializeMinimalGapWidth()
        {
            return (m_minGapWidth != -1) && (m_minGapWidth != 1);
        }
        /// <summary>
        /// Returns a rectangle describing the bounds of the data point
        /// </summary>
        /// <param name="idx">Index of the data point</param>
        /// <param name="type">Type of rectangle to return</param>
        public override Rectangle Bounds(UIChart chart, int idx, BoundsType type)
        {
            Rectangle chartArea = chart.ChartArea;
            int barTop = chartArea.Top;
            int barAreaHeight = chart.ChartArea.Height;

            SetX(chart.AxisX);
            int x = ArgumentByIndexToPixelX(idx) + m_xPointShift;
            if (type == BoundsType.ItemArea)
            {
                SetY(m_series.m_displayType == DisplayType.SecondaryData ? chart.AxisSecondaryY : chart.AxisY);
                int y0 = ValueToPixelY(0.0);
                int y = ValueByIndexToPixelY(idx);
                if (y0 > barTop + barAreaHeight) y0 = barTop + barAreaHeight;
                else if (y0 < barTop) y0 = barTop;
                if (y0 > y) return new Rectangle(x, y, m_barWidth, y0 - y);
                else return new Rectangle(x, y0, m_barWidth, y - y0);
            }
            else
            {
                return new Rectangle(x, barTop, m_barWidth, barAreaHeight);
            }
        }

        /// <summary>
        /// Returns the rectangle occupied by the value label according to the specified bounds and LabelView parameters.
        /// </summary>
        protected override Rectangle LabelBounds(int idx, int x, int y, int w, int h, LabelView view)
        {
            int yStart = ValueToPixelY(0.0);
            if (m_ValueLabelsOutsideBar)
            {
                int xOffset = x_offset;
                int yStop;
                if (y_offset >= 0)
                {
                    yStop = y + (y < yStart ? -y_offset - h : y_offset); // bar top + label bottom
                    if (yStop < m_chartArea.Top)
                    {
                        xOffset = -xOffset;
                        yStop = y + (y < yStart ? y_offset : -y_offset - h); // bar top + label bottom
                    }
                }
                else
                {
                    yStop = y + (y < yStart ? y_offset : -y_offset - h); // bar top + label bottom
                    if (yStop < m_chartArea.Top)
                    {
                        xOffset = -xOffset;
                        yStop = y + (y < yStart ? -y_offset - h : y_offset); // bar top + label bottom
                    }
                }
                if (xOffset > 0) return new Rectangle(x + xOffset, yStop, w, h);
                else if (xOffset < 0) return new Rectangle(x + xOffset - w, yStop, w, h);
                else return new Rectangle(x + xOffset - w / 2, yStop, w, h);
            }
            if (yStart < y) { y = yStart + (y - yStart - h) / 2; }
            else { y += (yStart - y - h) / 2; }
            return new Rectangle(x - w / 2, y, w, h);
        }

        internal void OnBrushPropertyChanged(object sender, UIBrushEventArgs e)
        {
            OnPropertyChanged(PropertyChangedFlags.ViewChange, "NormalBrush");
            m_bUserDefinedBar = true;
        }

        internal void OnSelBrushPropertyChanged(object sender, UIBrushEventArgs e)
        {
            OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedBrush");
            m_bUserDefinedSelBar = true;
        }

        internal protected override void OnSeriesColorChanged(SeriesColor colors)
        {
            if (!m_bUserDefinedBar)
            {
                colors.SetBrush(m_bar, false);
                m_bUserDefinedBar = false;
            }
            if (!m_bUserDefinedSelBar)
            {
                colors.SetBrush(m_selBar, true);
                m_bUserDefinedSelBar = false;
            }
        }
        internal int m_barWidth;
        /// <summary>
        /// computes barwidth from point width and gapWidth
        /// </summary>
        internal int BarWidth
        {
            get
            {
                float gapWidth = 0;
                int pointWidth = m_pointWidth;
                if (m_GapWidth > 0)
                {
                    gapWidth = ((pointWidth * m_GapWidth) / 100);
                }
                if (m_minGapWidth >= 0 && gapWidth < m_minGapWidth)
                {
                    gapWidth = m_minGapWidth;
                }
                pointWidth -= (int)gapWidth;
                if (pointWidth < 1) return 1;
                return pointWidth;
            }
        }
        internal void ResetBarSpace()
        {
            m_GapWidth = -1;
            m_minGapWidth = -1;
        }

        #region HitTest
        /// <summary>
        /// returns the index of the series data point which is close to the given point.
        /// </summary>
        /// <param name="p">point to hit test</param>
        /// <returns>Index of hit point / -1</returns>
        public override int HitTest(Point p)
        {
            Point[] pnts = Points;
            int x = p.X;
            int count;
            if (pnts == null || (count = pnts.Length) == 0) return -1;
            int vi, tx;
            int ox = m_origin.X;
            for (vi = 0; vi < count; vi++)
            {
                tx = pnts[vi].X + m_xPointShift;
                tx -= ox;
                if (tx > x) return -1;
                if ((x >= tx) && (x <= tx + m_barWidth))
                {
                    int bot = pnts[vi].Y - m_origin.Y;
                    int y = p.Y;
                    if (m_y0 > bot)
                    {
                        if (y > bot - m_hitDelta && m_y0 + m_hitDelta > y) return YFirstSeriesIndex + vi;
                    }
                    else
                    {
                        if (y > m_y0 - m_hitDelta && bot + m_hitDelta > y) return YFirstSeriesIndex + vi;
                    }
                    return -1;
                }
            }
            return -1;
        }
        #endregion
        /// <summary>
        /// Draws all point of the view.
        /// </summary>
        /// <param name="e">Paint details.</param>
        /// <param name="chartArea">Area where the chart data are drawn.</param>
        internal protected override void OnPaint(UIChartPaintEventArgs e, System.Drawing.Rectangle chartArea)
        {
            Rectangle clipRectangle = e.Clip.Rectangle;
            ValueRange visibleRangeY = e.AxisY.VisibleRange;
            System.Drawing.Graphics gr = e.Graphics;
            Point[] pnts = Points; 
            int count;
            int i;
            int left = clipRectangle.Left;
            int right = clipRectangle.Right;
            
            m_barWidth = BarWidth;
            m_xPointShift = -(int)((0.5 + m_barWidth) / 2.0);
            if (visibleRangeY.m_min < 0.0 && visibleRangeY.m_max > 0.0) m_y0 = ValueToPixelY(0.0);
            else if (visibleRangeY.m_max < 0.0) m_y0 = chartArea.Top;
            else m_y0 = chartArea.Bottom;

            this.DrawBarFunc = GetDelegate(e.AxisY.VisibleRange);

            if (pnts == null || (count = pnts.Length) <= 0) return;
            for (i = 0; i < count && left > pnts[i].X + m_barWidth; i++) ;
            if (m_series.IsSelected)
            {
                while (i < count && left < right)
                {
                    Point pt = pnts[i++];
                    int y = pt.Y;
                    DrawBarFunc(e, pt.X + m_xPointShift, y, m_y0 - y, true);
                }
            }
            else
            {
                int selIdx = GetViewSelection();
                while (i < count && left < right)
                {
                    Point pt = pnts[i];
                    int y = pt.Y;
                    DrawBarFunc(e, pt.X + m_xPointShift, y, m_y0 - y, selIdx == i);
                    i++;
                }
            }
        }
        private UIBrush m_actUIBrush = null;
        private UIBrush m_actSelUIBrush = null;
        private SolidBrush m_actBrush = null;
        private SolidBrush m_actSelBrush = null;
        /// <summary>
        /// internal this method is used by StackedBarView.
        /// </summary>
        /// <param name="visibleYRange">visible range of series.Axis</param>
        internal protected virtual DrawBarDelegate GetDelegate(ValueRange visibleYRange)
        {
            m_actSelUIBrush = m_selBar;
            m_actUIBrush = (m_series.IsSelected) ? m_actSelUIBrush : m_bar;
            m_actBrush = m_actUIBrush.FillBrush; // use of solidbrush - draw bars directly
            m_actSelBrush = m_actSelUIBrush.FillBrush;
            if (m_barWidth < 4)
            {
                if (m_actBrush.Color.A > 0)
                {
                    if (visibleYRange.Min >= 0.0)
                    {
                        return DrawSolidBars1;
                    }
                    else
                    {
                        return DrawSolidBars;
                    }
                }
            }
            if (visibleYRange.Min >= 0.0)
            {
                return DrawBrushBars1;
            }
            else
            {
                return DrawBrushBars;
            }
        }


        /// <summary>
        /// Fast draw solid bars for very narrow bars
        /// </summary>
        private void DrawSolidBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
        {
            if (h > 0)
            {
                g.Graphics.FillRectangle(bSelected? m_actSelBrush: m_actBrush, x, y, m_barWidth, h);
            }
            else if (h < 0)
            {
                g.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, m_y0, m_barWidth, -h);
            }
        }


        /// <summary>
        /// Fast draw solid bars for very narrow bars
        /// </summary>
        /// <param name="h">!must be > 0</param>
        private void DrawSolidBars1(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
        {
            g.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, y, m_barWidth, h);
        }


        /// <summary>
        /// Use UIBrush to draw bars
        /// </summary>
        private void DrawBrushBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
        {
            UIBrush brush = bSelected ? m_actSelUIBrush : m_actUIBrush;
            if (h > 0)
            {
                brush.Draw(g, new Rectangle(x, y, m_barWidth, h));
            }
            else if (h < 0)
            {
                brush.Draw(g, new Rectangle(x, m_y0, m_barWidth, -h));
            }
        }

        /// <summary>
        /// Use UIBrush to draw bars
        /// </summary>
        /// <param name="h">!must be > 0</param>
        private void DrawBrushBars1(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
        {
            if (h > 0)
            {
                UIBrush brush = bSelected ? m_actSelUIBrush : m_actUIBrush;

                brush.Draw(g, new Rectangle(x, y, m_barWidth, h));
            }
        }

        internal protected delegate void DrawBarDelegate(UIPaintEventArgs e, int x, int y, int h, bool bSelected);
        protected DrawBarDelegate DrawBarFunc = null;
    }



    /// <summary>
    /// Enables drawing Stacked Bar/ StackedColumn/ SideBySideStackedBar/SideBySideStackedColumn
    /// </summary>
#if !PocketPC
	[Serializable()]
#endif
    public class StackedBarView : ColumnView
    {
        /// <summary>
        /// a constructor
        /// </summary>
        public StackedBarView(Series series)
            : base(series)
        {
            m_bSharePointSpace = false;
        }
        #region Draw

        internal bool InitBrushes(UIChartPaintEventArgs e, List<Series> m_seriesGroup, int barWidth)
        {
            int count = m_seriesGroup.Count;
            if (m_barFunctions == null)
            {
                m_barFunctions = new DrawBarDelegate[count];
            }
            else if (m_barFunctions.Length != count)
            {
                ArrayEx.Resize<DrawBarDelegate>(ref m_barFunctions, count);
            }

            for (int si = 0; si < count; si++)
            {
                ColumnView cv = m_seriesGroup[si].View as ColumnView;
                cv.m_barWidth = barWidth;
                m_barFunctions[si] = cv.GetDelegate(e.AxisY.VisibleRange);
            }
            return true;
        }

        internal DrawBarDelegate[] m_barFunctions;

        /// <summary>
        /// Returns a rectangle describing the bounds of the data point
        /// </summary>
        /// <param name="idx">Index of the data point</param>
        /// <param name="type">Type of rectangle to return</param>
        public override Rectangle Bounds(UIChart chart, int idx, BoundsType type)
        {
            Rectangle chartArea = chart.ChartArea;
            int barTop = chartArea.Top;
            int barAreaHeight = chart.ChartArea.Height;
            
            SetX(chart.AxisX);
            int x = ArgumentByIndexToPixelX(idx) + m_xPointShift;
            return new Rectangle(x, barTop, m_barWidth, barAreaHeight);
        }


        /// <summary>
        /// returns the index of the series data point which is close to the given point.
        /// </summary>
        /// <param name="p">point to hit test</param>
        /// <returns>Index of hit point / -1</returns>
        public override int HitTest(Point p)
        {
            Point[] pnts = Points;
            int x = p.X;
            int count;
            if (pnts == null || (count = pnts.Length) == 0) return -1;
            int vi, tx;
            int ox = m_origin.X;
            for (vi = 0; vi < count; vi++)
            {
                tx = pnts[vi].X + m_xPointShift;
                tx -= ox;
                if (tx > x) return -1;
                if ((x >= tx) && (x <= tx + m_barWidth))
                {
                    return YFirstSeriesIndex + vi;
                }
            }
            return -1;
        }


        int m_index; // index in bigger array of argunments

        /// <summary>
        /// Stacks columns of a set of series together, i.e. stacks those columns each of
        /// which belongs to one series and represents the value of the same data point on
        /// all the stacked series.
        /// </summary>
        internal protected virtual void OnPaint(UIChartPaintEventArgs e,
            List<Series> m_seriesGroup, Rectangle chartArea)
        {
            Rectangle clipRectangle = e.Clip.Rectangle;

            int seriesCount = m_seriesGroup.Count;
            int chartAreaBottom = chartArea.Bottom;// top+height
            int left = clipRectangle.Left;
            int right = clipRectangle.Right;
            int actualX = left;
            int selIdx = GetViewSelection();
            int y0 = ValueToPixelY(0.0);
            if (y0 > chartAreaBottom) y0 = chartAreaBottom;
            m_barWidth = BarWidth;
            m_xPointShift = -(int)((0.5 + m_barWidth) / 2.0);

            if (!InitBrushes(e, m_seriesGroup, m_barWidth)) return;

            int pntCount = m_arguments.VisibleCount;
            m_index = m_arguments.FirstVisibleIndex;

            for (int si = 0; si < seriesCount; si++)
            {
                int c = m_seriesGroup[si].VisibleCount;
                if (pntCount > c) pntCount = c;
            }
            try
            {
                for (int i = 0; i < pntCount && actualX < right; i++)
                {
                    double cumulativeValue = 0;//i.e. the sum of all already drawn bars for the same data point
                    bool selected = selIdx == i;
                    {
                        actualX = ArgumentByIndexToPixelX(m_index) + m_xPointShift;
                        
                        m_y0 = y0;
                        for (int si = 0; si < seriesCount; si++)
                        {
                            double value = m_seriesGroup[si].ToDouble(m_index);
                            if (value < 0) cumulativeValue += -value;// separators
                            else cumulativeValue += value;// separators
                            int y = ValueToPixelY(cumulativeValue);
                            if (y < m_y0)
                            {
                                m_barFunctions[si](e, actualX, y, m_y0 - y, selected);
                                m_y0 = y;
                            }
                        }
                    }
                    m_index++;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Draw
    }

    /// <summary>
    /// Enables Drawing 100% Stacked Bar/100% Stacked Column/100% Side by side Stacked Bar/100% Side by side Stacked Column
    /// </summary>
#if !PocketPC
	[Serializable()]
#endif
    public class FullStackedBarView : StackedBarView
    {
        /// <summary>
        /// a constructor
        /// </summary>
        public FullStackedBarView(Series series)
            : base(series)
        { }

        #region Draw

        /// <summary>
        /// Stacks columns of a set of series together, i.e. stacks those columns each of
        /// which belongs to one series and represents the value of the same data point on
        /// all the stacked series.
        /// </summary>
        internal protected override void OnPaint(UIChartPaintEventArgs e, List<Series> m_seriesGroup, Rectangle chartArea)
        {
            int seriesCount = m_seriesGroup.Count;
            double[] values = new double[seriesCount];
            Point[] points = Points;
            int top = chartArea.Top;
            int bottom = chartArea.Bottom; // top + height
            int left = chartArea.Left;
            int height;
            int chartHeight = chartArea.Height;
            int idx = YFirstSeriesIndex;
            int count;
            int selIdx = GetViewSelection();
            
            if (points == null || (count = points.Length) == 0) return;
            m_barWidth = BarWidth;
            m_xPointShift = -(int)((0.5 + m_barWidth) / 2.0);

            InitBrushes(e, m_seriesGroup, m_barWidth);

            for (int i = 0; i < count; i++)
            {
                double cumulativeValue = 0;//i.e. the sum of all already drawn bars for the same data point

                int x = points[i].X + m_xPointShift;
                bottom = chartArea.Bottom;
                for (int si = 0; si < seriesCount; si++)
                {
                    double value = m_seriesGroup[si].ToDouble(idx);
                    if (value < 0) value = 0;
                    values[si] = value;
                    cumulativeValue += value;
                }
                if (cumulativeValue > 0)
                {
                    bool selected = i == selIdx;
                    int si;
                    for (si = 0; si < seriesCount - 1; si++)
                    {
                        double value = values[si];
                        height = (int)((value * chartHeight) / cumulativeValue);
                        if (height > 0)
                        {
                            m_barFunctions[si](e, x, bottom - height, height, selected);
                            bottom -= height;
                        }
                    }
                    m_barFunctions[si](e, x, top, bottom - top, selected);
                }
                idx++;
            }
        }
        #endregion Draw
    }
}
