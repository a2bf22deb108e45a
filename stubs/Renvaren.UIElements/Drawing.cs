// Stand-in for the third-party UI element library (Renvaren.UIElements, Renvaren.Drawing): brushes,
// appearances and the drawing helpers that elements and the charts draw with.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.Drawing;

namespace Renvaren.Drawing
{
    /// <summary>Colour helpers.</summary>
    public static class ColorEx
    {
        /// <summary>A colour from its alpha, red, green and blue components.</summary>
        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }
    }

    /// <summary>Drawing helpers.</summary>
    public static class GraphicsEx
    {
        /// <summary>Draws a string aligned in a rectangle, with an optional shadow one pixel down-right.</summary>
        public static void DrawAlignedString(Graphics g, string text, Font font, Brush fore, Brush shadow, Rectangle r, Alignment alignment, DrawStringOptions options)
        {
            if (string.IsNullOrEmpty(text) || font == null || fore == null) return;
            using (StringFormat sf = MakeFormat(alignment, options))
            {
                var solidShadow = shadow as SolidBrush;
                if (shadow != null && (solidShadow == null || solidShadow.Color.A > 0))
                {
                    Rectangle s = r; s.Offset(1, 1);
                    g.DrawString(text, font, shadow, s, sf);
                }
                g.DrawString(text, font, fore, r, sf);
            }
        }

        internal static StringFormat MakeFormat(Alignment alignment, DrawStringOptions options)
        {
            StringFormat sf = new StringFormat();
            int a = (int)alignment;
            sf.Alignment = (a & 3) == 1 ? StringAlignment.Far : (a & 3) == 2 ? StringAlignment.Near : StringAlignment.Center;
            sf.LineAlignment = (a & 12) == 8 ? StringAlignment.Near : (a & 12) == 4 ? StringAlignment.Far : StringAlignment.Center;
            if ((options & DrawStringOptions.FormatNoWrap) != 0) sf.FormatFlags |= StringFormatFlags.NoWrap;
            if ((options & DrawStringOptions.EndEllipsis) != 0) sf.Trimming = StringTrimming.EllipsisCharacter;
            return sf;
        }

        /// <summary>Draws the source part of an image at (x, y), in its own size.</summary>
        public static void DrawImageEx(Graphics g, Image image, int x, int y, Rectangle source)
        {
            if (image != null) g.DrawImage(image, new Rectangle(x, y, source.Width, source.Height), source, GraphicsUnit.Pixel);
        }

        /// <summary>The outline of a rectangle with rounded corners.</summary>
        internal static GraphicsPath RoundedRectangle(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
            if (d <= 1) { path.AddRectangle(r); return path; }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}

namespace Renvaren.Controls
{
    /// <summary>A list of images (used by UIButton.ImageList); designers bracket its setup in BeginInit/EndInit.</summary>
    public class ImageListEx : System.ComponentModel.ISupportInitialize
    {
        readonly List<Image> m_images = new List<Image>();
        public List<Image> Images { get { return m_images; } }
        public SizeF AutoScaleDimensions { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Renvaren.UIElements.Design
{
    /// <summary>Design-time filter of a chart part's properties; no effect at run time.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FilterElementAttribute : Attribute
    {
        public FilterElementAttribute(string filterType) { FilterType = filterType; }
        public string FilterType { get; private set; }
    }
}

namespace Renvaren.UIElements.Themes
{
    /// <summary>The theme handed to an element's SetDefaultAppearance: the appearance it sets up.</summary>
    public class UIStyle
    {
        public UIStyle(UIElementAppearance baseAppearance) { UIBaseAppearance = baseAppearance; }
        public UIElementAppearance UIBaseAppearance { get; private set; }
    }
}

namespace Renvaren.UIElements
{
    public delegate void UIBrushDrawDelegate(UIPaintEventArgs e, Rectangle r);

    /// <summary>
    /// A fill (color or gradient) with a border: draws backgrounds of elements and chart parts.
    /// </summary>
    public class UIBrush : IDisposable
    {
        internal enum TmpFlags { None = 0, Updating = 1 }
        internal TmpFlags m_tmpFlags;

        Color m_backColor, m_borderColor;
        int m_borderThickness;
        GradientColor m_gradient;
        SolidBrush m_fillBrush;

        public event UIBrushEventHandler PropertyChanged;

        public UIBrush() : this(Color.Transparent) { }
        public UIBrush(Color backColor) { m_backColor = backColor; m_borderColor = Color.Transparent; }
        public UIBrush(UIBrush other) : this() { Copy(other); }

        public Color BackColor { get { return m_backColor; } set { if (m_backColor != value) { m_backColor = value; OnPropertyChanged(BrushProperty.Color); } } }
        public Color BorderColor { get { return m_borderColor; } set { if (m_borderColor != value) { m_borderColor = value; OnPropertyChanged(BrushProperty.BorderColor); } } }
        public int BorderThickness { get { return m_borderThickness; } set { if (m_borderThickness != value) { m_borderThickness = value; OnPropertyChanged(BrushProperty.BorderThickness); } } }
        public GradientColor Gradient { get { return m_gradient; } set { m_gradient = value; OnPropertyChanged(BrushProperty.Gradient); } }
        /// <summary>Image laid out over the fill (kept; this stand-in draws none).</summary>
        public ImageLayout ImageLayout { get; set; }

        /// <summary>A solid brush of the back color.</summary>
        public SolidBrush FillBrush
        {
            get
            {
                if (m_fillBrush == null) m_fillBrush = new SolidBrush(m_backColor);
                else m_fillBrush.Color = m_backColor;
                return m_fillBrush;
            }
        }

        /// <summary>Fills and frames the rectangle.</summary>
        public UIBrushDrawDelegate Draw { get { return DrawBrush; } }

        void DrawBrush(UIPaintEventArgs e, Rectangle r) { Fill(e, r); DrawFrame(e, r); }

        public void Fill(UIPaintEventArgs e, Rectangle r) { Fill(e.Graphics, r, 0); }

        internal void Fill(Graphics g, Rectangle r, int radius)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            if (m_gradient != null && m_gradient.CanDraw()) { m_gradient.Fill(g, r); return; }
            if (m_backColor.A == 0) return;
            if (radius > 0) Rounded(g, r, radius, path => g.FillPath(FillBrush, path));
            else g.FillRectangle(FillBrush, r);
        }

        public void DrawFrame(UIPaintEventArgs e, Rectangle r) { DrawFrame(e.Graphics, r, 0); }

        internal void DrawFrame(Graphics g, Rectangle r, int radius)
        {
            if (m_borderThickness <= 0 || m_borderColor.A == 0 || r.Width <= 0 || r.Height <= 0) return;
            using (Pen pen = new Pen(m_borderColor, m_borderThickness))
            {
                pen.Alignment = PenAlignment.Inset;
                Rectangle b = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
                if (radius > 0) Rounded(g, b, radius, path => g.DrawPath(pen, path));
                else g.DrawRectangle(pen, b);
            }
        }

        /// <summary>Draws a rounded rectangle's outline with anti-aliasing.</summary>
        static void Rounded(Graphics g, Rectangle r, int radius, Action<GraphicsPath> draw)
        {
            using (GraphicsPath path = GraphicsEx.RoundedRectangle(r, radius))
            {
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                draw(path);
                g.SmoothingMode = old;
            }
        }

        public void Copy(UIBrush other)
        {
            if (other == null) return;
            m_tmpFlags |= TmpFlags.Updating;
            m_backColor = other.m_backColor; m_borderColor = other.m_borderColor;
            m_borderThickness = other.m_borderThickness; m_gradient = other.m_gradient; ImageLayout = other.ImageLayout;
            m_tmpFlags &= ~TmpFlags.Updating;
            OnPropertyChanged(BrushProperty.Color | BrushProperty.BorderColor | BrushProperty.BorderThickness | BrushProperty.Gradient);
        }

        public bool Equals(UIBrush other)
        {
            return other != null && other.m_backColor == m_backColor && other.m_borderColor == m_borderColor
                && other.m_borderThickness == m_borderThickness && other.m_gradient == m_gradient;
        }

        public void Reset() { Copy(new UIBrush()); }

        /// <summary>Scales the border thickness.</summary>
        public void Scale(float dx, float dy, bool scaleBorder)
        {
            if (scaleBorder) m_borderThickness = (int)(m_borderThickness * Math.Min(dx, dy));
        }

        protected virtual void OnPropertyChanged(BrushProperty property)
        {
            if (PropertyChanged != null) PropertyChanged(this, new UIBrushEventArgs(property));
        }

        public void Dispose()
        {
            if (m_fillBrush != null) m_fillBrush.Dispose();
            m_fillBrush = null;
        }
    }

    /// <summary>Tests on brushes that may be null.</summary>
    public static class UIBrushBase
    {
        public static bool IsNull(UIBrush brush) { return brush == null; }
        public static bool IsTransparentBrush(UIBrush brush)
        {
            return brush == null || (brush.BackColor.A == 0 && (brush.Gradient == null || !brush.Gradient.CanDraw()));
        }
        public static int GetBorderThickness(UIBrush brush) { return brush == null ? 0 : Math.Max(0, brush.BorderThickness); }
    }

    /// <summary>The look of an element in one state: background brush and text.</summary>
    public class UIElementAppearance
    {
        readonly UIElement m_owner;
        internal readonly UIBrush m_brush = new UIBrush();
        Color m_foreColor = Color.Empty;
        Font m_font;

        internal UIElementAppearance(UIElement owner)
        {
            m_owner = owner;
            m_brush.PropertyChanged += delegate { if (m_owner != null) m_owner.Invalidate(); };
        }

        public Color BackColor { get { return m_brush.BackColor; } set { m_brush.BackColor = value; } }
        public Color BorderColor { get { return m_brush.BorderColor; } set { m_brush.BorderColor = value; } }
        public int BorderThickness { get { return m_brush.BorderThickness; } set { m_brush.BorderThickness = value; } }
        public GradientColor Gradient { get { return m_brush.Gradient; } set { m_brush.Gradient = value; } }
        public ImageLayout ImageLayout { get { return m_brush.ImageLayout; } set { m_brush.ImageLayout = value; } }
        public Color ForeColor { get { return m_foreColor; } set { m_foreColor = value; if (m_owner != null) m_owner.Invalidate(); } }
        public Font Font { get { return m_font; } set { m_font = value; if (m_owner != null) m_owner.Invalidate(); } }

        /// <summary>Sets back color, border color and border thickness at once.</summary>
        public void SetBrush(Color back, Color border, int thickness)
        {
            m_brush.BackColor = back; m_brush.BorderColor = border; m_brush.BorderThickness = thickness;
        }

        /// <summary>True when the brush differs from a default one.</summary>
        public bool ShouldSerialize(UIBrush brush, string name) { return brush != null && !brush.Equals(new UIBrush()); }
        public void Reset(UIBrush brush, string name) { if (brush != null) brush.Reset(); }
    }

    /// <summary>Access to the brush of an appearance.</summary>
    public static class UIAppearance
    {
        public static UIBrush GetBrush(UIElementAppearance appearance) { return appearance == null ? null : appearance.m_brush; }
    }

    /// <summary>The brushes and font an element actually draws its text with.</summary>
    public class DrawObjects
    {
        readonly UIElement m_owner;
        SolidBrush m_fore, m_shadow;
        internal DrawObjects(UIElement owner) { m_owner = owner; }

        public SolidBrush ForeBrush
        {
            get
            {
                Color c = m_owner.ActualForeColor;
                if (m_fore == null) m_fore = new SolidBrush(c); else m_fore.Color = c;
                return m_fore;
            }
        }

        /// <summary>No text shadow in this stand-in: a transparent brush.</summary>
        public SolidBrush ShadowForeBrush { get { return m_shadow ?? (m_shadow = new SolidBrush(Color.Transparent)); } }
        public Font Font { get { return m_owner.ActualFont; } }
    }
}
