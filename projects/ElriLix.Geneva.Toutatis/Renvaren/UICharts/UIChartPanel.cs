/*
 * Stacks charts vertically in one control, with one horizontal argument axis shared by all of them
 * and splitter bars between them. The first chart added becomes the primary chart, and its axis
 * becomes the shared axis. When the primary chart is removed, the next first chart takes over, or
 * the panel falls back to its own default axis. OnRearrange divides the content height by fixed
 * pixel sizes or proportional shares, and OnPaint aligns every chart's plot horizontally before
 * drawing charts and splitters. Mouse presses go either to the chart under the cursor or to a
 * SplitterHelper, which resizes two neighboring charts while dragging.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
    public class UIChartPanel : UIControl
    {
        private const GetElementAtPointSkip SkipInvisible = (GetElementAtPointSkip)1;
        private const GetElementAtPointSkip SkipInactive = (GetElementAtPointSkip)2;
        private const GetElementAtPointSkip SkipTransparent = (GetElementAtPointSkip)3;

        /// <summary>
        /// Bit masks over the element's internal flags, tested against m_privateFlags and passed to
        /// GetFlags, SetFlags and HasFlags for hit testing, layout and scaling.
        /// </summary>
        private const ElementInternalFlags InvisibleMask = (ElementInternalFlags)134234113;
        private const ElementInternalFlags InactiveMask = (ElementInternalFlags)201342979;
        private const ElementInternalFlags PassToParentFlag = (ElementInternalFlags)1024;
        private const ElementInternalFlags InheritedFlagsMask = (ElementInternalFlags)201342987;
        private const ElementInternalFlags ScaledFlag = (ElementInternalFlags)8;
        private const ElementInternalFlags RearrangePendingFlag = (ElementInternalFlags)131072;
        private const ElementInternalFlags ChartsChangedFlags = (ElementInternalFlags)659456;
        private const ElementInternalFlags ResizePendingFlags = (ElementInternalFlags)135168;
        private const ElementInternalFlags ChartLayoutPendingFlags = (ElementInternalFlags)528384;

        /// <summary>
        /// Alignment given to every chart in OnRearrange, together with a zero left offset and an
        /// explicit top and height.
        /// </summary>
        private const HAlignment ChartHAlignment = (HAlignment)3;
        private const VAlignment ChartVAlignment = (VAlignment)0;

        /// <summary>
        /// Argument series owned by the panel. It backs the default axis and replaces an axis
        /// series taken from a removed primary chart. It is disposed with the panel.
        /// </summary>
        private Series m_defaultArguments;
        private Splitter m_splitter;
        /// <summary>
        /// Axis created by the panel and used when there is no primary chart. m_axisX points either
        /// here or at the primary chart's axis.
        /// </summary>
        private UIAxis m_defaultAxisX;
        private UIAxis m_axisX;
        private UIChartCollection m_charts;
        private UIChart m_primaryChart;
        private UIChart m_activeChart;
        /// <summary>
        /// Drag state created on mouse down. It is set to null when charts are added or removed, on
        /// resize and on mouse up, so its snapshot of chart sizes never outlives the layout it was
        /// taken from.
        /// </summary>
        private SplitterHelper m_splitterHelper;
        private MarksDisplay m_displayGrids = MarksDisplay.MajorOnly;
        /// <summary>
        /// Near and far horizontal space reserved beside every chart's plot. It is accumulated over
        /// all charts in OnCalculatePaint so their plot areas line up.
        /// </summary>
        internal Offsets m_hAxisOffset = Offsets.Empty;

        /// <summary>
        /// When subscribed, handlers receive each splitter rectangle and its highlight state, and
        /// the panel does not fill the splitter itself.
        /// </summary>
        public event UIChartPanelSplitterPaintEventArgsHandler SplitterPaint;

        public UIChartPanel()
        {
            // The default axis gets scrolling and zooming, and the panel's own argument series.
            // The splitter and collection are created last, with this panel as their owner.
            m_defaultArguments = new Series("Arguments");
            UIAxis axis = new UIAxis(null, true);
            axis.EnableScrolling = true;
            axis.EnableZooming = true;
            m_defaultAxisX = axis;
            m_axisX = m_defaultAxisX;
            m_defaultAxisX.m_series = m_defaultArguments;
            m_defaultAxisX.m_series.SetDataSource(null, 10);
            m_defaultAxisX.Tickmarks.m_minorCount = 1;
            m_splitter = new Splitter(this);
            m_charts = new UIChartCollection(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Testing m_charts makes the cleanup run once, because the field is cleared on the
            // first call. The default axis and argument series are released only then.
            if (m_charts != null)
            {
                m_charts = null;
                if (m_defaultAxisX != null)
                {
                    m_defaultAxisX.Dispose();
                    m_defaultAxisX = null;
                }
                m_defaultArguments.Dispose();
            }
            base.Dispose(disposing);
        }

        protected internal override Size DefaultSize
        {
            get { return new Size(200, 250); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Splitter Splitter
        {
            get { return m_splitter; }
        }

        public MarksDisplay DisplayGrids
        {
            get { return m_displayGrids; }
            set
            {
                // Each chart receives the new grid setting before the single repaint.
                if (m_displayGrids != value)
                {
                    m_displayGrids = value;
                    foreach (UIChart chart in Charts)
                    {
                        chart.OnDisplayGrids(m_displayGrids);
                    }
                    Invalidate();
                }
            }
        }

        public UIAxis AxisX
        {
            get { return m_axisX; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Series Arguments
        {
            get
            {
                // Falls back to the panel's own series when there is no current axis.
                if (m_axisX == null)
                {
                    return m_defaultArguments;
                }
                return m_axisX.Series;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ValueRange ArgumentRange
        {
            get { return AxisX.TotalRange; }
            set
            {
                // Storing a range switches the axis to FixedRange first. Reading returns the axis
                // total range in any mode.
                if (AxisX.TotalRange != value)
                {
                    AxisX.RangeMode = RangeMode.FixedRange;
                    AxisX.TotalRange = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public RangeMode ArgumentRangeMode
        {
            get { return AxisX.RangeMode; }
            set { AxisX.RangeMode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ValueRange VisibleArguments
        {
            get { return AxisX.VisibleRange; }
            set { AxisX.VisibleRange = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIChartCollection Charts
        {
            get { return m_charts; }
        }

        /// <summary>
        /// Returns null when the panel is skipped by the requested mode or the point lies outside
        /// its bounds. Otherwise a hit chart wins, and then the panel itself. If PassToParentFlag
        /// is set, the nearest ancestor without that flag is returned, which can be null.
        /// </summary>
        public override UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
        {
            if (skipValue == SkipInvisible)
            {
                if ((m_privateFlags & InvisibleMask) != 0)
                {
                    return null;
                }
            }
            else if (skipValue == SkipInactive)
            {
                if ((m_privateFlags & InactiveMask) != 0)
                {
                    return null;
                }
            }
            else if (skipValue == SkipTransparent && UIBrushBase.IsTransparentBrush(UIAppearance.GetBrush(m_baseAppearance)))
            {
                return null;
            }

            if (Bounds.Contains(p))
            {
                if (m_charts != null)
                {
                    Rectangle bounds = Bounds;
                    Point contentLocation = ContentLocation;
                    // Converts the point into content coordinates. With bounds at (10,20) and
                    // content location (2,3), point (50,60) becomes (38,37) before the charts are
                    // asked.
                    p.Offset(-(bounds.X + contentLocation.X), -(bounds.Y + contentLocation.Y));
                    UIElement child = m_charts.GetChildAtPoint(p, skipValue);
                    if (child != null)
                    {
                        return child;
                    }
                }
                if ((m_privateFlags & PassToParentFlag) == 0)
                {
                    return this;
                }
                // Climbs past every ancestor that also passes hits upward, so the result is the
                // first one that accepts them.
                UIElement parent = m_parent;
                while (parent != null && (parent.m_privateFlags & PassToParentFlag) != 0)
                {
                    parent = parent.m_parent;
                }
                return parent;
            }
            return null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool HasCharts
        {
            // Also false after Dispose, which clears the collection reference.
            get { return m_charts != null && m_charts.Count > 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UIChart PrimaryChart
        {
            get { return m_primaryChart; }
            internal set
            {
                // A chart not in Charts is silently ignored. A new primary chart is given the
                // panel's current AxisX as its own axis, and then layout is updated.
                if (m_primaryChart != value)
                {
                    if (value == null || Charts.IndexOf(value) >= 0)
                    {
                        m_primaryChart = value;
                        if (m_primaryChart != null)
                        {
                            m_primaryChart.SetChartPanelAxisX(AxisX, true);
                        }
                        this.DoLayoutUpdate();
                    }
                }
            }
        }

        protected internal virtual void OnChartAdded(UIElementEventArgs e)
        {
            UIChart chart = e.Element as UIChart;
            // The helper's arrays were sized for the old chart count, so it is dropped.
            m_splitterHelper = null;
            if (chart != null)
            {
                ElementInternalFlags flags = GetFlags(InheritedFlagsMask);
                // The first chart becomes primary, and its axis becomes the shared axis. Every
                // chart then gets that axis, with the flag true only for the primary chart.
                if (m_primaryChart == null)
                {
                    m_primaryChart = chart;
                    m_axisX = m_primaryChart.AxisX;
                }
                chart.SetChartPanelAxisX(m_axisX, m_primaryChart == chart);
                chart.OnDisplayGrids(m_displayGrids);
                // A chart added to an already scaled panel is scaled once by
                // Constants.ScaleFactor, unless it carries the scaled flag itself.
                if ((flags & ScaledFlag) != 0 && !chart.HasFlags(ScaledFlag))
                {
                    chart.Scale(Constants.ScaleFactor);
                }
            }
            SetFlags(ChartsChangedFlags, true);
            Invalidate();
        }

        protected internal virtual void OnChartRemoved(UIElementEventArgs e)
        {
            UIChart chart = e.Element as UIChart;
            m_splitterHelper = null;
            // A missing or disposed chart only resets the panel to its default axis with no
            // primary chart. This path returns without marking the charts as changed or
            // repainting.
            if (chart == null || chart.m_isDisposed)
            {
                m_axisX = m_defaultAxisX;
                m_primaryChart = null;
                return;
            }
            if (chart == m_primaryChart)
            {
                // If the shared axis takes its series from one of the removed chart's own series,
                // that series is swapped for the panel's default arguments before the chart is
                // detached.
                if (m_primaryChart.Series.IndexOf(m_axisX.m_series) >= 0)
                {
                    m_axisX.m_series = m_defaultArguments;
                }
                m_primaryChart.SetDefaultPanelAxisX();
                m_primaryChart = null;
                m_axisX = m_defaultAxisX;
                // Promotes the new first chart, so the remaining charts keep a shared axis.
                if (m_charts.Count > 0)
                {
                    m_primaryChart = m_charts[0];
                    m_axisX = m_primaryChart.AxisX;
                    m_primaryChart.SetChartPanelAxisX(m_axisX, true);
                }
            }
            SetFlags(ChartsChangedFlags, true);
            Invalidate();
        }

        internal override void DrawElement(UIPaintEventArgs e, Point pos)
        {
            // Performs a rearrange that was deferred while layout was suspended, so charts are
            // never drawn with stale heights.
            if (HasFlags(RearrangePendingFlag))
            {
                RearrangeCharts();
            }
            base.DrawElement(e, pos);
        }

        /// <summary>
        /// Works in two passes. It sets the axis range for the width left after the stored offsets,
        /// then lets each visible chart add its vertical-axis offsets. If the total changed, it
        /// stores the total and recomputes. With width 400 and no stored offsets, charts needing 40
        /// near and 10 far trigger a second pass at 350. It returns true only in that case.
        /// </summary>
        private bool OnCalculatePaint(Graphics g, Rectangle clientArea)
        {
            Rectangle area = clientArea;
            Offsets offsets = Offsets.Empty;
            int count = Charts.Count;
            if (count == 0)
            {
                return false;
            }
            // The primary chart's border and padding bound the horizontal area for every chart.
            // OnRearrange copies its left and right padding to the others so this holds.
            m_primaryChart.AddBorderAndPadding(ref area);
            int width = area.Width - m_hAxisOffset.Total;
            m_axisX.CalculateVisibleRange(width);
            m_axisX.OnPreparePaintX(g);
            for (int i = 0; i < count; i++)
            {
                UIChart chart = Charts[i];
                if (!chart.m_isDisposed && chart.ElementIsVisible)
                {
                    Rectangle content = chart.ContentRectangle;
                    // Each chart's own axis copies the shared one before measuring, so every chart
                    // measures against the same range.
                    chart.m_defaultAxisX.Copy(m_axisX);
                    chart.CalculatePanelsHOffsets(g, content.Height, ref offsets);
                }
            }
            if (m_hAxisOffset != offsets)
            {
                // The new offsets are stored on both the panel and the primary chart, then the
                // range is recalculated for the narrowed width.
                m_hAxisOffset = m_primaryChart.m_hAxisOffset = offsets;
                width = area.Width - m_hAxisOffset.Total;
                m_axisX.CalculateVisibleRange(width);
                m_axisX.OnPreparePaintX(g);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recomputes the shared axis and places its start at the client left plus the near offset.
        /// It then draws each visible chart whose bounds meet the clip, followed by a splitter
        /// below it.
        /// </summary>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle clientArea)
        {
            int count = Charts.Count;
            int splitterThickness = m_splitter.Thickness;
            if (count > 0)
            {
                Rectangle clip = e.Clip.Rectangle;
                Graphics g = e.Graphics;
                Point location = clientArea.Location;
                clip.Intersect(clientArea);
                OnCalculatePaint(g, clientArea);
                m_axisX.RefreshStartPosition(clientArea.X + m_hAxisOffset.Near);
                for (int i = 0; i < count; i++)
                {
                    UIChart chart = Charts[i];
                    if (!chart.m_isDisposed)
                    {
                        // Coordinates are refreshed even for hidden charts, keeping their axes in
                        // step with the shared one.
                        chart.m_defaultAxisX.SetCoordinate(m_axisX);
                        if (chart.ElementIsVisible)
                        {
                            Rectangle bounds = chart.Bounds;
                            bounds.Offset(location.X, location.Y);
                            if (bounds.IntersectsWith(clip))
                            {
                                chart.DrawElement(e, bounds.Location);
                            }
                            // No bar is drawn below the last chart. Splitter index i lies under
                            // chart i, which matches the index SplitterHelper selects.
                            if (splitterThickness > 0 && i < count - 1)
                            {
                                Rectangle splitterRect = new Rectangle(clientArea.Left, bounds.Bottom, clientArea.Width, splitterThickness);
                                bool highlighted = m_splitterHelper != null && m_splitterHelper.HighlitedSplitter == i;
                                UIChartPanelSplitterPaintEventArgsHandler handler = SplitterPaint;
                                if (handler != null)
                                {
                                    handler(this, e, splitterRect, highlighted);
                                }
                                else if (highlighted)
                                {
                                    g.FillRectangle(m_splitter.m_selectedBrush, splitterRect);
                                }
                                else
                                {
                                    g.FillRectangle(m_splitter.m_brush, splitterRect);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each chart's argument series is told about the new range only when it is empty. The
        /// chart's table is always told.
        /// </summary>
        internal void SetVisibleArguments(ValueRange actualRange)
        {
            for (int i = 0; i < m_charts.Count; i++)
            {
                UIChart chart = m_charts[i];
                Series arguments = chart.Arguments;
                if (arguments.IsEmpty)
                {
                    arguments.OnVisibleArgumentRangeChanged(actualRange);
                }
                chart.Table.OnVisibleArgumentRangeChanged(actualRange);
            }
        }

        protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleElement(factor, specified);
            // Splitter sizes are scaled along with the panel, so splitter bars and grab tolerance
            // keep their proportion.
            m_splitter.ScaleElement(factor, specified);
        }

        protected internal override void OnLayoutUpdated()
        {
            if (m_charts != null && m_charts.Count > 0)
            {
                // The primary chart updates its layout first. The other charts only apply pending
                // changes. Any rearrange deferred during suspension runs afterwards.
                if (m_primaryChart != null)
                {
                    m_primaryChart.OnLayoutUpdated();
                }
                for (int i = 0; i < m_charts.Count; i++)
                {
                    UIChart chart = m_charts[i];
                    if (chart != m_primaryChart)
                    {
                        chart.ApplyLayoutChanges();
                    }
                }
            }
            if (HasFlags(RearrangePendingFlag))
            {
                RearrangeCharts();
            }
        }

        /// <summary>
        /// Clamps the start to the total range minimum and sets a visible range that starts and
        /// ends at that value. A total range starting at 5 with minValue 2 gives (5, 5). Does
        /// nothing without an axis.
        /// </summary>
        public void ScrollToArgument(double minValue)
        {
            if (m_axisX != null)
            {
                double min = m_axisX.TotalRange.m_min;
                if (minValue < min)
                {
                    minValue = min;
                }
                VisibleArguments = new ValueRange(minValue, minValue);
            }
        }

        protected override void OnResize(Size newCtrlSize)
        {
            // Chart bounds are about to change, so the drag snapshot is dropped. Resize flags are
            // set before the base resize runs.
            m_splitterHelper = null;
            SetFlags(ResizePendingFlags, true);
            base.OnResize(newCtrlSize);
            ApplyLayoutChanges();
        }

        /// <summary>
        /// Runs at once unless layout is suspended. Otherwise it sets RearrangePendingFlag, which
        /// DrawElement and OnLayoutUpdated later act on.
        /// </summary>
        public void RearrangeCharts()
        {
            if (!IsLayoutSuspended)
            {
                OnRearrange(ContentSize);
                return;
            }
            SetFlags(RearrangePendingFlag, true);
        }

        /// <summary>
        /// Values of m_percentualSize above 1 are fixed pixel heights, and values up to 1 are
        /// shares. Fixed heights and splitters are subtracted first, and shares split the remainder
        /// in proportion to their sum. For height 300, thickness 3 and sizes 0.5, 0.5, 100: 294 −
        /// 100 = 194, giving heights 97, 97 and 100 at tops 0, 100 and 200.
        /// </summary>
        protected virtual void OnRearrange(Size contentSize)
        {
            float percentualTotal = 0f;
            float fixedTotal = 0f;
            int count;
            int top = 0;
            int height;
            int totalHeight = contentSize.Height;
            // Clearing the pending flag first means a deferred request counts as handled even when
            // there are no charts.
            SetFlags(RearrangePendingFlag, false);
            if (m_charts == null || (count = m_charts.Count) == 0)
            {
                return;
            }
            float[] sizes = new float[count];
            // Resetting the offsets forces OnCalculatePaint below to store fresh ones for this
            // layout.
            m_hAxisOffset = Offsets.Empty;
            int splitterThickness = m_splitter.Thickness;
            int splittersHeight = (count - 1) * splitterThickness;
            Thickness padding = m_primaryChart.Padding;
            int available = totalHeight - splittersHeight;
            if (count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    UIChart chart = m_charts[i];
                    // Left and right padding follow the primary chart, so horizontal plot areas
                    // line up.
                    if (padding.Left != chart.Padding.Left || padding.Right != chart.Padding.Right)
                    {
                        chart.Padding = new Thickness(padding.Left, chart.Padding.Top, padding.Right, chart.Padding.Bottom);
                    }
                    sizes[i] = chart.InPanelOptions.m_percentualSize;
                    if (sizes[i] <= 1f)
                    {
                        percentualTotal += sizes[i];
                    }
                    else
                    {
                        fixedTotal += sizes[i];
                    }
                }
            }
            else
            {
                // A single chart gets the whole available height as its fixed size.
                sizes[0] = fixedTotal = available;
            }
            using (UIGraphics graphics = CreateGraphicsEx())
            {
                OnCalculatePaint(graphics.Graphics, this.ContentRectangle);
            }
            available -= (int)fixedTotal;
            // When fixed heights exceed the room left, share charts receive zero height.
            if (available < 0)
            {
                available = 0;
            }
            for (int i = 0; i < count; i++)
            {
                UIChart chart = m_charts[i];
                float size = sizes[i];
                if (size > 1f)
                {
                    height = (int)size;
                }
                else if (i == count - 1)
                {
                    // The last chart, when it is not fixed, takes everything down to the bottom,
                    // absorbing rounding from the truncated shares above it.
                    height = totalHeight - top;
                }
                else
                {
                    height = (int)((double)(size * available) / (double)percentualTotal);
                }
                chart.InPanelOptions.m_actualSize = height;
                chart.Layout = new ElementLayout(ChartHAlignment, ChartVAlignment, 0, top, 0, 0, 0, height);
                // Each chart is placed at its top and height and flagged so its own layout is
                // redone. The running top skips one splitter thickness per chart.
                chart.SetFlags(ChartLayoutPendingFlags, true);
                top += height + splitterThickness;
            }
            // Bounds are recomputed on the primary chart, then validated on the others.
            m_primaryChart.RecalculateBounds();
            for (int i = 0; i < count; i++)
            {
                UIChart chart = m_charts[i];
                if (chart != m_primaryChart)
                {
                    chart.ValidateBounds();
                }
            }
            Invalidate();
        }

        internal UIChart MouseTargetedElement
        {
            // Chart that took the current mouse press. It is null between presses and when the
            // press hit a splitter.
            get { return m_activeChart; }
        }

        public UIChart GetChartAtPoint(Point p)
        {
            // Expects p in content coordinates, and skips invisible charts.
            return Charts.GetChildAtPoint(p, SkipInvisible) as UIChart;
        }

        /// <summary>
        /// Splitters are tested before charts, so a press within the tolerance grabs the splitter
        /// and passes to base handling. Otherwise the chart under the point becomes active and
        /// receives the retargeted press.
        /// </summary>
        internal override bool ProcessMouseDown(UIMouseEventArgs e)
        {
            Point location = e.ContentLocation;
            m_activeChart = null;
            if (m_splitterHelper == null)
            {
                m_splitterHelper = new SplitterHelper(this);
            }
            if (!m_splitterHelper.SplitterHitTest(location))
            {
                if ((m_activeChart = m_splitterHelper.ChartHitTest(location)) != null)
                {
                    e.Set(m_activeChart, true);
                    if (m_activeChart != null)
                    {
                        return m_activeChart.ProcessMouseDown(e);
                    }
                }
            }
            return base.ProcessMouseDown(e);
        }

        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            // Only left-button drags are routed here, to the active chart first or else to the
            // highlighted splitter. All other moves go to base handling.
            if (e.Button != System.Windows.Forms.MouseButtons.None && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (m_activeChart != null)
                {
                    m_activeChart.OnMouseMove(e);
                    return;
                }
                if (m_splitterHelper != null && m_splitterHelper.HighlitedSplitter >= 0)
                {
                    m_splitterHelper.OnResizeCharts(e.ContentLocation);
                    return;
                }
            }
            base.OnMouseMove(e);
        }

        protected internal override void OnClick(UIMouseEventArgs e)
        {
            // Clicks go to the chart that took the press.
            if (m_activeChart != null)
            {
                m_activeChart.OnClick(e);
                return;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Ends a press. The release goes to the active chart, or clears the splitter highlight, or
        /// goes to base handling. Both the active chart and the helper are then dropped, so the
        /// next press takes a fresh snapshot.
        /// </summary>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            if (m_activeChart != null)
            {
                m_activeChart.OnMouseUp(e);
            }
            else if (m_splitterHelper != null && m_splitterHelper.HighlitedSplitter >= 0)
            {
                m_splitterHelper.ResetSplitterHighlite();
            }
            else
            {
                base.OnMouseUp(e);
            }
            m_activeChart = null;
            m_splitterHelper = null;
        }

        /// <summary>
        /// Snapshots every chart's share and pixel height when created. Each drag step is computed
        /// from that snapshot plus the total mouse offset since the press, not incrementally.
        /// </summary>
        private class SplitterHelper
        {
            private UIChartCollection m_charts;
            private UIChartPanel m_panel;
            private Rectangle m_splitterRect;
            private float[] m_initialSizes;
            private int[] m_initialHeight;
            private int m_delta;
            private int m_count;
            private int m_splitterMouseY;
            private int m_selectedSplitter = -1;

            public SplitterHelper(UIChartPanel panel)
            {
                m_delta = panel.Splitter.MouseReactionDelta;
                // The tolerance is scaled for the display's vertical DPI.
                m_delta = Constants.DPIScaleY(m_delta);
                m_panel = panel;
                m_charts = panel.Charts;
                m_count = m_charts.Count;
                m_initialSizes = new float[m_count];
                m_initialHeight = new int[m_count];
                for (int i = 0; i < m_count; i++)
                {
                    m_initialSizes[i] = m_charts[i].InPanelOptions.m_percentualSize;
                    m_initialHeight[i] = m_charts[i].Height;
                }
            }

            public int HighlitedSplitter
            {
                get { return m_selectedSplitter; }
            }

            public UIChart ChartHitTest(Point p)
            {
                for (int i = 0; i < m_count; i++)
                {
                    UIChart chart = m_charts[i];
                    if (chart.Bounds.Contains(p))
                    {
                        return chart;
                    }
                }
                return null;
            }

            /// <summary>
            /// Walks adjacent chart pairs. A point hits when y is strictly between the upper
            /// chart's bottom − delta and the lower chart's top + delta. With bottom 100, top 103
            /// and delta 8, y from 93 to 110 hits. A miss clears the highlight. With fewer than two
            /// charts it returns false and changes nothing.
            /// </summary>
            public bool SplitterHitTest(Point p)
            {
                int y = p.Y;
                if (m_count > 1)
                {
                    UIChart previous = m_charts[0];
                    Rectangle previousBounds = previous.Bounds;
                    // Points above the first splitter's tolerance skip the loop.
                    if (y >= previousBounds.Bottom - m_delta)
                    {
                        for (int i = 1; i < m_count; i++)
                        {
                            UIChart next = m_charts[i];
                            Rectangle nextBounds = next.Bounds;
                            if (y > previousBounds.Bottom - m_delta && y < nextBounds.Top + m_delta)
                            {
                                // Turns the lower chart's index into the splitter index, which is
                                // the upper chart's index.
                                i--;
                                if (m_selectedSplitter != i)
                                {
                                    Rectangle content = m_panel.ContentRectangle;
                                    m_selectedSplitter = i;
                                    m_splitterMouseY = y;
                                    // On a new selection it records the press y and repaints both
                                    // the old and the new strip, so the highlight moves.
                                    if (m_splitterRect.Height > 0)
                                    {
                                        m_panel.InvalidateContent(m_splitterRect);
                                    }
                                    m_splitterRect = new Rectangle(content.Left, previousBounds.Bottom, content.Width, m_panel.Splitter.Thickness);
                                    if (m_splitterRect.Height > 0)
                                    {
                                        m_panel.InvalidateContent(m_splitterRect);
                                    }
                                }
                                return true;
                            }
                            previous = next;
                            previousBounds = nextBounds;
                        }
                    }
                    ResetSplitterHighlite();
                }
                return false;
            }

            public void ResetSplitterHighlite()
            {
                // Only the strip that was actually drawn is repainted, and then it is forgotten.
                if (m_selectedSplitter >= 0)
                {
                    m_splitterMouseY = -1;
                    m_selectedSplitter = -1;
                    if (m_splitterRect.Height > 0)
                    {
                        m_panel.InvalidateContent(m_splitterRect);
                        m_splitterRect = Rectangle.Empty;
                    }
                }
            }

            /// <summary>
            /// If a neighbor cannot resize, the search moves outward to the nearest chart that can.
            /// If none is found, nothing changes. A zero offset restores the snapshot shares.
            /// </summary>
            public void OnResizeCharts(Point p)
            {
                int upperIndex = m_selectedSplitter;
                int lowerIndex = upperIndex + 1;
                int delta = p.Y - m_splitterMouseY;
                if (upperIndex >= 0 && lowerIndex < m_count)
                {
                    InPanelOptions upper = m_charts[upperIndex].InPanelOptions;
                    InPanelOptions lower = m_charts[lowerIndex].InPanelOptions;
                    while (!upper.ResizeEnabled && --upperIndex >= 0)
                    {
                        upper = m_charts[upperIndex].InPanelOptions;
                    }
                    while (!lower.ResizeEnabled && ++lowerIndex < m_count)
                    {
                        lower = m_charts[lowerIndex].InPanelOptions;
                    }
                    if (upperIndex < 0 || lowerIndex >= m_count)
                    {
                        return;
                    }
                    if (delta == 0)
                    {
                        upper.m_percentualSize = m_initialSizes[upperIndex];
                        lower.m_percentualSize = m_initialSizes[lowerIndex];
                    }
                    else
                    {
                        float upperSize = m_initialSizes[upperIndex];
                        float lowerSize = m_initialSizes[lowerIndex];
                        float totalSize = upperSize + lowerSize;
                        int upperHeight = m_initialHeight[upperIndex];
                        int lowerHeight = m_initialHeight[lowerIndex];
                        int totalHeight = upperHeight + lowerHeight;
                        // The upper height follows the mouse, limited by both charts' MinimalSize,
                        // and the lower chart gets the rest of the pair's combined height.
                        upperHeight += delta;
                        if (upperHeight < upper.MinimalSize)
                        {
                            upperHeight = upper.MinimalSize;
                        }
                        lowerHeight = totalHeight - upperHeight;
                        if (lowerHeight < lower.MinimalSize)
                        {
                            lowerHeight = lower.MinimalSize;
                            upperHeight = totalHeight - lowerHeight;
                        }
                        // When a limit drives a height to zero or below, the other chart gets the
                        // pair's whole share.
                        if (upperHeight <= 0)
                        {
                            upperSize = 0f;
                            lowerSize = totalSize;
                        }
                        else if (lowerHeight <= 0)
                        {
                            upperSize = totalSize;
                            lowerSize = 0f;
                        }
                        else
                        {
                            // Shares move in proportion to the height moved. Shares of 0.5/0.5
                            // over heights 100/100, dragged 20 down, become 0.6/0.4.
                            float change = upperHeight - m_initialHeight[upperIndex];
                            change /= totalHeight;
                            upperSize += change * totalSize;
                            lowerSize = totalSize - upperSize;
                        }
                        upper.m_percentualSize = upperSize;
                        lower.m_percentualSize = lowerSize;
                    }
                    // After re-laying out, the highlighted strip is placed at the new bottom of
                    // the upper chart of the selected splitter.
                    m_panel.RearrangeCharts();
                    Rectangle content = m_panel.ContentRectangle;
                    m_splitterRect = new Rectangle(content.Left, m_charts[m_selectedSplitter].Bounds.Bottom, content.Width, m_panel.Splitter.Thickness);
                    m_panel.Invalidate();
                }
            }
        }
    }
}
