// Stand-in for the third-party UI element library (Renvaren.UIElements): the container elements. A
// panel places its children by their layouts, a stack panel one after the other, a grid panel in
// rows and columns; a panel scrolls its children when they do not fit and it is allowed to.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <summary>An element that holds children placed by their layouts; it may scroll them.</summary>
    public class UIPanel : UIControl
    {
        readonly UIElementCollection m_children;
        internal Point m_scroll;
        internal Size m_extent;
        UIScrollBar m_vScroller;
        int m_vScrollerSize = 10;

        public UIPanel()
        {
            m_children = new UIElementCollection(this);
            EnableScroll = true;
            AllowedScrollDirection = ScrollDirection.Vertical;
        }

        public UIElementCollection Children { get { return m_children; } }

        public bool EnableScroll { get; set; }
        public ScrollDirection AllowedScrollDirection { get; set; }
        public ScrollBarsMode ScrollBarsMode { get; set; }
        public ScrollBars ScrollBarsVisibility { get; set; }

        /// <summary>The scroll bar that shows (and sets) the vertical scroll position.</summary>
        public UIScrollBar VerticalScroller
        {
            get { return m_vScroller; }
            set
            {
                if (m_vScroller != null) m_vScroller.ScrollPositionChanged -= OnScroller;
                m_vScroller = value;
                if (value != null)
                {
                    value.m_parent = this;
                    value.Visible = false;
                    value.ScrollPositionChanged += OnScroller;
                    PlaceScroller();
                }
            }
        }

        public int VerticalScrollBarSize { get { return m_vScrollerSize; } set { m_vScrollerSize = value; PlaceScroller(); } }

        void OnScroller(object sender, UIScrollPositionChangedEvent e) { ScrollTo(e.CurrentPosition); }

        internal override Point ScrollOffset { get { return m_scroll; } }

        bool CanScrollVertically { get { return EnableScroll && (AllowedScrollDirection & ScrollDirection.Vertical) != 0; } }

        /// <summary>Greatest vertical scroll position.</summary>
        internal int MaxScroll { get { return CanScrollVertically ? Math.Max(0, m_extent.Height - ContentSize.Height) : 0; } }

        /// <summary>Scrolls the content to the given vertical position (clamped).</summary>
        internal void ScrollTo(int y)
        {
            y = Math.Max(0, Math.Min(y, MaxScroll));
            if (y == m_scroll.Y) return;
            m_scroll.Y = y;
            if (m_vScroller != null) m_vScroller.SetScrollPosSilently(y, 0, MaxScroll, ContentSize.Height);
            Invalidate();
        }

        internal override void EnsureVisible(UIElement child)
        {
            if (CanScrollVertically)
            {
                Rectangle b = child.m_Bounds;
                int view = ContentSize.Height;
                if (b.Top < m_scroll.Y) ScrollTo(b.Top);
                else if (b.Bottom > m_scroll.Y + view) ScrollTo(b.Bottom - view);
            }
            base.EnsureVisible(child);
        }

        void PlaceScroller()
        {
            if (m_vScroller == null) return;
            Size c = ContentSize;
            m_vScroller.SetBounds(new Rectangle(c.Width - m_vScrollerSize, 0, m_vScrollerSize, c.Height));
        }

        /// <summary>Updates the scroll range after the children were arranged.</summary>
        internal void UpdateScrolling()
        {
            int max = MaxScroll;
            if (m_scroll.Y > max) m_scroll.Y = max;
            if (m_vScroller != null)
            {
                PlaceScroller();
                m_vScroller.SetScrollPosSilently(m_scroll.Y, 0, max, ContentSize.Height);
                bool show = max > 0 && (ScrollBarsVisibility == ScrollBars.Vertical || ScrollBarsVisibility == ScrollBars.Both || ScrollBarsMode == ScrollBarsMode.On);
                if (m_vScroller.Visible != show) m_vScroller.Visible = show;
            }
        }

        internal override void ArrangeChild(UIElement child)
        {
            child.SetBounds(child.m_layout.GetBounds(new Rectangle(Point.Empty, ContentSize)));
            ComputeExtent();
        }

        internal override void ArrangeChildren()
        {
            foreach (UIElement c in m_children)
                c.SetBounds(c.m_layout.GetBounds(new Rectangle(Point.Empty, ContentSize)));
            ComputeExtent();
        }

        void ComputeExtent()
        {
            int w = 0, h = 0;
            foreach (UIElement c in m_children)
                if (c.Visible) { w = Math.Max(w, c.m_Bounds.Right); h = Math.Max(h, c.m_Bounds.Bottom); }
            m_extent = new Size(w, h);
            UpdateScrolling();
        }

        internal void SetExtent(Size extent) { m_extent = extent; UpdateScrolling(); }

        internal override UIElement GetChildAtPoint(Point p, GetElementAtPointSkip skip)
        {
            if (m_vScroller != null && m_vScroller.Visible && m_vScroller.m_Bounds.Contains(p.X, p.Y - m_scroll.Y)) return m_vScroller;
            for (int i = m_children.Count - 1; i >= 0; i--)
            {
                UIElement e = m_children[i].GetElementAtPoint(p, skip);
                if (e != null) return e;
            }
            return null;
        }

        internal override void DrawChildren(UIPaintEventArgs e, Rectangle content)
        {
            UIClip old = e.Clip;
            e.SetClip(new UIClip(Rectangle.Intersect(old.Rectangle, content)));
            foreach (UIElement c in m_children)
            {
                Rectangle b = c.m_Bounds;
                b.Offset(content.X - m_scroll.X, content.Y - m_scroll.Y);
                if (b.IntersectsWith(e.Clip.Rectangle)) c.DrawElement(e, b.Location);
            }
            if (m_vScroller != null && m_vScroller.Visible)
                m_vScroller.DrawElement(e, new Point(content.X + m_vScroller.m_Bounds.X, content.Y + m_vScroller.m_Bounds.Y));
            e.SetClip(old);
        }

        protected override void OnResize(Size newSize) { base.OnResize(newSize); PlaceScroller(); }
    }

    /// <summary>A panel that places its children one after the other.</summary>
    public class UIStackPanel : UIPanel
    {
        Orientation m_orientation = Orientation.Vertical;
        Size m_spacing;

        public Orientation Orientation { get { return m_orientation; } set { m_orientation = value; ArrangeChildren(); } }
        public Size ChildrenSpacing { get { return m_spacing; } set { m_spacing = value; ArrangeChildren(); } }

        /// <summary>Lays the children out again.</summary>
        public void Rearrange() { ArrangeChildren(); Invalidate(); }

        internal override void ArrangeChild(UIElement child) { ArrangeChildren(); }

        internal override void ArrangeChildren()
        {
            Size content = ContentSize;
            bool vertical = m_orientation == Orientation.Vertical;
            int pos = 0, cross = 0, widest = 0;
            foreach (UIElement c in Children)
            {
                if (!c.Visible) continue;
                ElementLayout l = c.m_layout;
                Thickness m = c.m_margin;
                Rectangle r;
                if (vertical)
                {
                    int w = l.HorizontalAlignment == HAlignment.Stretch ? content.Width - m.Horizontal : l.Width;
                    int x = l.HorizontalAlignment == HAlignment.Right ? content.Width - m.Right - w
                        : l.HorizontalAlignment == HAlignment.Center ? (content.Width - w) / 2 : m.Left;
                    pos += m.Top;
                    r = new Rectangle(x, pos, w, l.Height);
                    pos += l.Height + m.Bottom + m_spacing.Height;
                    cross = Math.Max(cross, r.Right);
                    widest = Math.Max(widest, w + m.Horizontal);
                }
                else
                {
                    int h = l.VerticalAlignment == VAlignment.Stretch ? content.Height - m.Vertical : l.Height;
                    int y = l.VerticalAlignment == VAlignment.Bottom ? content.Height - m.Bottom - h
                        : l.VerticalAlignment == VAlignment.Center || l.VerticalAlignment == VAlignment.Middle ? (content.Height - h) / 2 : m.Top;
                    pos += m.Left;
                    r = new Rectangle(pos, y, l.Width, h);
                    pos += l.Width + m.Right + m_spacing.Width;
                    cross = Math.Max(cross, r.Bottom);
                }
                c.SetBounds(r);
            }
            if (widest > content.Width && m_layout.HorizontalAlignment != HAlignment.Stretch)
            {
                // A vertical stack is as wide as its widest child (the graphic library's ResultBox sizes its labels to the box, not its stack).
                Width += widest - content.Width;
                return;
            }

            int spacing = vertical ? m_spacing.Height : m_spacing.Width;
            if (pos > 0) pos -= spacing;
            SetExtent(vertical ? new Size(cross, pos) : new Size(pos, cross));
        }
    }

    /// <summary>Rows or columns of a UIGridPanel.</summary>
    public class GridLineCollection : Collection<GridLinePosition>
    {
    }

    /// <summary>A panel that places its children in the cells of rows and columns.</summary>
    public class UIGridPanel : UIPanel
    {
        readonly GridLineCollection m_columns = new GridLineCollection();
        readonly GridLineCollection m_rows = new GridLineCollection();

        public GridLineCollection Columns { get { return m_columns; } }
        public GridLineCollection Rows { get { return m_rows; } }

        internal override void ArrangeChild(UIElement child) { ArrangeChildren(); }

        internal override void ArrangeChildren()
        {
            Size content = ContentSize;
            int[] xs = Sizes(m_columns, content.Width, true), ys = Sizes(m_rows, content.Height, false);
            foreach (UIElement c in Children)
            {
                int col = Math.Min(c.m_gridColumn, Math.Max(0, xs.Length - 1)), row = Math.Min(c.m_gridRow, Math.Max(0, ys.Length - 1));
                Rectangle cell = new Rectangle(Offset(xs, col), Offset(ys, row), Span(xs, col, c.m_gridColumnSpan), Span(ys, row, c.m_gridRowSpan));
                if (xs.Length == 0) { cell.X = 0; cell.Width = content.Width; }
                if (ys.Length == 0) { cell.Y = 0; cell.Height = content.Height; }
                c.SetBounds(c.m_layout.GetBounds(cell));
            }
            SetExtent(content);
        }

        static int Offset(int[] sizes, int index) { int o = 0; for (int i = 0; i < index && i < sizes.Length; i++) o += sizes[i]; return o; }
        static int Span(int[] sizes, int index, int span) { int o = 0; for (int i = index; i < index + Math.Max(1, span) && i < sizes.Length; i++) o += sizes[i]; return o; }

        int[] Sizes(GridLineCollection lines, int total, bool columns)
        {
            int[] sizes = new int[lines.Count];
            double weights = 0, percents = 0;
            int used = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                GridLinePosition l = lines[i];
                if (!l.Visible) continue;
                switch (l.ValueType)
                {
                    case GridLineValueType.Pixels:
                    case GridLineValueType.Units: sizes[i] = (int)l.Value; break;
                    case GridLineValueType.Percents: percents += l.Value; continue;
                    case GridLineValueType.Auto: sizes[i] = AutoSize(i, columns); break;
                    default: weights += l.Value; continue;
                }
                used += sizes[i];
            }
            // Percents share what the fixed lines leave, scaled down when they add up past 100.
            int rest = Math.Max(0, total - used);
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].Visible && lines[i].ValueType == GridLineValueType.Percents)
                    used += sizes[i] = (int)(rest * lines[i].Value / Math.Max(100.0, percents));
            rest = Math.Max(0, total - used);
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].Visible && lines[i].ValueType == GridLineValueType.Proportional && weights > 0)
                    sizes[i] = (int)(rest * lines[i].Value / weights);
            return sizes;
        }

        int AutoSize(int index, bool columns)
        {
            int size = 0;
            foreach (UIElement c in Children)
                if (c.Visible && (columns ? c.m_gridColumn : c.m_gridRow) == index)
                {
                    Size s = c.AutoSize ? c.DesiredSize : new Size(c.m_layout.Width, c.m_layout.Height);
                    size = Math.Max(size, columns ? s.Width + c.m_layout.Left + c.m_layout.Right : s.Height + c.m_layout.Top + c.m_layout.Bottom);
                }
            return size;
        }
    }

    /// <summary>A panel that a user element derives from to group child elements.</summary>
    public class UIUserPanel : UIPanel
    {
        public UIUserPanel() { EnableScroll = false; }
        public AutoScaleMode AutoScaleMode { get; set; }
    }
}
