// Stand-in for the third-party UI element library (Renvaren.UIElements): its small value types
// (layout, thickness, grid lines, gradients, scale constants).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.UIElements
{
    /// <summary>Four distances around a rectangle (padding, margin).</summary>
    public struct Thickness
    {
        public int Left, Top, Right, Bottom;

        public Thickness(int all) : this(all, all, all, all) { }
        public Thickness(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        /// <summary>The common value of the four sides, or -1 when they differ.</summary>
        public int All { get { return Left == Top && Top == Right && Right == Bottom ? Left : -1; } }
        public int Horizontal { get { return Left + Right; } }
        public int Vertical { get { return Top + Bottom; } }

        /// <summary>The rectangle shrunk by this thickness.</summary>
        public Rectangle ToRectangle(Rectangle r)
        {
            return new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Horizontal), Math.Max(0, r.Height - Vertical));
        }

        public Rectangle Apply(Rectangle r) { return ToRectangle(r); }

        public static bool operator ==(Thickness a, Thickness b) { return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom; }
        public static bool operator !=(Thickness a, Thickness b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Thickness && (Thickness)obj == this; }
        public override int GetHashCode() { return Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24); }
    }

    /// <summary>
    /// Placement of an element inside its parent's content: alignments, the distances kept to the parent's
    /// sides and the element's own size (used where the alignment does not stretch).
    /// </summary>
    public class ElementLayout
    {
        public HAlignment HorizontalAlignment;
        public VAlignment VerticalAlignment;
        public int Left, Top, Right, Bottom, Width, Height;

        public ElementLayout() : this(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 0, 0) { }

        public ElementLayout(HAlignment h, VAlignment v, int left, int top, int right, int bottom, int width, int height)
        {
            HorizontalAlignment = h; VerticalAlignment = v;
            Left = left; Top = top; Right = right; Bottom = bottom; Width = width; Height = height;
        }

        internal ElementLayout Clone() { return (ElementLayout)MemberwiseClone(); }

        /// <summary>The width the element takes out of the available width.</summary>
        public int EstimateWidth(int available)
        {
            return HorizontalAlignment == HAlignment.Stretch ? Math.Max(0, available - Left - Right) : Math.Min(Width, Math.Max(0, available - Left - Right));
        }

        /// <summary>The element's bounds inside the given parent content rectangle.</summary>
        public Rectangle GetBounds(Rectangle parent)
        {
            int x, w = Width, y, h = Height;
            switch (HorizontalAlignment)
            {
                case HAlignment.Right: x = parent.Right - Right - w; break;
                case HAlignment.Center: x = parent.X + Left + Math.Max(0, (parent.Width - Left - Right - w) / 2); break; // an element wider than its room (margins past the width) starts at its left
                case HAlignment.Stretch: x = parent.X + Left; w = Math.Max(0, parent.Width - Left - Right); break;
                default: x = parent.X + Left; break;
            }
            switch (VerticalAlignment)
            {
                case VAlignment.Bottom: y = parent.Bottom - Bottom - h; break;
                case VAlignment.Middle:
                case VAlignment.Center: y = parent.Y + Top + (parent.Height - Top - Bottom - h) / 2; break;
                case VAlignment.Stretch: y = parent.Y + Top; h = Math.Max(0, parent.Height - Top - Bottom); break;
                default: y = parent.Y + Top; break;
            }
            return new Rectangle(x, y, w, h);
        }
    }

    /// <summary>Size of one row or column of a UIGridPanel.</summary>
    public class GridLinePosition
    {
        public double Value;
        public GridLineValueType ValueType;
        public bool Visible = true;

        public GridLinePosition(double value, GridLineValueType type) { Value = value; ValueType = type; }
        public GridLinePosition(double value, GridLineValueType type, bool visible) : this(value, type) { Visible = visible; }
    }

    /// <summary>Where and how big a background image is drawn.</summary>
    public class ImageBrushProperties
    {
        public Size Size;
        public Point Offset;
        public ImageBrushProperties(Size size, Point offset) { Size = size; Offset = offset; }
    }

    /// <summary>Scale constants: this stand-in draws at 96 dpi, so scaling changes nothing.</summary>
    public static class Constants
    {
        public static SizeF ScaleFactor { get { return new SizeF(1f, 1f); } }
        public static int DPIScaleX(int x) { return x; }
        public static int DPIScaleY(int y) { return y; }
    }
}

namespace Renvaren.Drawing
{
    /// <summary>A gradient of two colors, or of four colors with two stops given in percent.</summary>
    public class GradientColor
    {
        Color m_start, m_end, m_mid1, m_mid2;
        double m_stop1 = -1, m_stop2 = -1;
        FillDirection m_direction;

        public event EventHandler PropertyChanged;

        public GradientColor() : this(Color.Empty, Color.Empty, FillDirection.Vertical) { }
        public GradientColor(Color color) : this(color, color, FillDirection.Vertical) { }
        public GradientColor(Color start, Color end, FillDirection direction) { m_start = start; m_end = end; m_direction = direction; }
        public GradientColor(Color start, Color mid1, Color mid2, Color end, double stop1, double stop2, FillDirection direction)
            : this(start, end, direction)
        {
            m_mid1 = mid1; m_mid2 = mid2; m_stop1 = stop1; m_stop2 = stop2;
        }

        public Color StartColor { get { return m_start; } set { m_start = value; Changed(); } }
        public Color EndColor { get { return m_end; } set { m_end = value; Changed(); } }
        public FillDirection FillDirection { get { return m_direction; } set { m_direction = value; Changed(); } }

        void Changed() { if (PropertyChanged != null) PropertyChanged(this, EventArgs.Empty); }

        /// <summary>True when there is anything to draw.</summary>
        public bool CanDraw() { return m_start.A > 0 || m_end.A > 0 || m_mid1.A > 0 || m_mid2.A > 0; }

        /// <summary>Fills the rectangle with the gradient.</summary>
        public void Fill(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0 || !CanDraw()) return;
            Rectangle gr = r;
            gr.Inflate(1, 1);
            using (var brush = new LinearGradientBrush(gr, m_start, m_end, m_direction == FillDirection.Horizontal ? 0f : 90f))
            {
                if (m_stop1 >= 0)
                {
                    var blend = new ColorBlend(4);
                    blend.Colors = new[] { m_start, m_mid1, m_mid2, m_end };
                    blend.Positions = new[] { 0f, (float)(m_stop1 / 100), (float)Math.Max(m_stop1, m_stop2) / 100f, 1f };
                    brush.InterpolationColors = blend;
                }
                g.FillRectangle(brush, r);
            }
        }
    }
}
