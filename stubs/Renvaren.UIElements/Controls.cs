// Stand-in for the third-party UI element library (Renvaren.UIElements): the leaf elements (label,
// button, image, check box, radio button, spin button, page indicator, animated label, scroll bar).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Renvaren.Controls;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>Text with an optional image.</summary>
    public class UILabel : UIControl
    {
        Image m_image;
        bool m_wordWrap;
        TextImageRelation m_relation = TextImageRelation.ImageBeforeText;
        int m_spacing = 2;

        public UILabel()
        {
            IsFocusable = false;
            IsHitTestVisible = false;
            SetFlags(ElementInternalFlags.AutoSize, DefaultAutoSize);
        }

        internal virtual bool DefaultAutoSize { get { return true; } }

        public bool WordWrap { get { return m_wordWrap; } set { m_wordWrap = value; SetAutoSizeInvalid(); Invalidate(); } }
        public Image Image { get { return m_image; } set { m_image = value; SetAutoSizeInvalid(); if (AutoSize) ValidateAutoSize(); Invalidate(); } }
        public Color ImageTransparentColor { get; set; }
        public TextImageRelation TextImageRelation { get { return m_relation; } set { m_relation = value; Invalidate(); } }
        public int TextImageSpacing { get { return m_spacing; } set { m_spacing = value; Invalidate(); } }

        /// <summary>The size of a string in this label's font.</summary>
        public SizeF MeasureString(string text)
        {
            using (UIGraphics g = CreateGraphicsEx()) return g.Graphics.MeasureString(text ?? string.Empty, ActualFont);
        }

        /// <summary>The image this label draws (the current one of a button's image list, for example).</summary>
        internal virtual Image CurrentImage { get { return m_image; } }

        /// <summary>The text drawn; an animated label shows only a part of it.</summary>
        internal virtual string DisplayText { get { return Text; } }

        protected internal override Size MeasureContentSize(Graphics graphics, Size parentSize)
        {
            Size text = Size.Empty;
            if (Text.Length > 0)
            {
                int width = m_wordWrap ? Math.Max(1, parentSize.Width - m_padding.Horizontal - 2 * BorderOffset) : int.MaxValue / 2;
                SizeF s = graphics.MeasureString(Text, ActualFont, width);
                text = new Size((int)Math.Ceiling(s.Width), (int)Math.Ceiling(s.Height));
            }
            Image img = CurrentImage;
            if (img == null) return text;
            bool vertical = m_relation == TextImageRelation.ImageAboveText || m_relation == TextImageRelation.TextAboveImage;
            if (m_relation == TextImageRelation.Overlay) return new Size(Math.Max(text.Width, img.Width), Math.Max(text.Height, img.Height));
            return vertical ? new Size(Math.Max(text.Width, img.Width), text.Height + m_spacing + img.Height)
                            : new Size(text.Width + m_spacing + img.Width, Math.Max(text.Height, img.Height));
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            base.OnPaint(e, rect);
            Graphics g = e.Graphics;
            Image img = CurrentImage;
            Rectangle textRect = rect;
            if (img != null)
            {
                Rectangle ir;
                switch (m_relation)
                {
                    case TextImageRelation.ImageAboveText:
                        ir = new Rectangle(rect.X + (rect.Width - img.Width) / 2, rect.Y, img.Width, img.Height);
                        textRect = new Rectangle(rect.X, ir.Bottom + m_spacing, rect.Width, Math.Max(0, rect.Bottom - ir.Bottom - m_spacing));
                        break;
                    case TextImageRelation.TextAboveImage:
                        ir = new Rectangle(rect.X + (rect.Width - img.Width) / 2, rect.Bottom - img.Height, img.Width, img.Height);
                        textRect = new Rectangle(rect.X, rect.Y, rect.Width, Math.Max(0, ir.Top - m_spacing - rect.Y));
                        break;
                    case TextImageRelation.TextBeforeImage:
                        ir = new Rectangle(rect.Right - img.Width, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
                        textRect = new Rectangle(rect.X, rect.Y, Math.Max(0, ir.Left - m_spacing - rect.X), rect.Height);
                        break;
                    case TextImageRelation.Overlay:
                        ir = new Rectangle(rect.X + (rect.Width - img.Width) / 2, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
                        break;
                    default:
                        ir = new Rectangle(rect.X, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
                        textRect = new Rectangle(ir.Right + m_spacing, rect.Y, Math.Max(0, rect.Right - ir.Right - m_spacing), rect.Height);
                        break;
                }
                ElementImage.Draw(g, img, ir, ImageTransparentColor);
            }
            string text = DisplayText;
            if (!string.IsNullOrEmpty(text))
                GraphicsEx.DrawAlignedString(g, text, ActualFont, ActualDrawObjects.ForeBrush, null, textRect, TextAlignment,
                    m_wordWrap ? DrawStringOptions.Default : DrawStringOptions.FormatNoWrap);
        }
    }

    /// <summary>Draws images with an optional transparent color.</summary>
    internal static class ElementImage
    {
        public static void Draw(Graphics g, Image img, Rectangle r, Color transparent)
        {
            if (img == null || r.Width <= 0 || r.Height <= 0) return;
            if (transparent.IsEmpty || transparent.A == 0) { g.DrawImage(img, r); return; }
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorKey(transparent, transparent);
                g.DrawImage(img, r, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }

    /// <summary>A pressable label: shows its pressed appearance while held and raises Click.</summary>
    public class UIButton : UILabel
    {
        public UIButton() { IsFocusable = true; IsHitTestVisible = true; TextAlignment = Alignment.MiddleCenter; }
        internal override bool DefaultAutoSize { get { return false; } }

        /// <summary>How far the content moves while the button is pressed.</summary>
        public int PressedContentOffset { get; set; }
        public ImageListEx ImageList { get; set; }
        public int ImageIndex { get; set; }

        internal override Image CurrentImage
        {
            get
            {
                if (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count) return ImageList.Images[ImageIndex];
                return base.CurrentImage;
            }
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            if (m_pressedState && PressedContentOffset != 0) rect.Offset(PressedContentOffset, PressedContentOffset);
            base.OnPaint(e, rect);
        }
    }

    /// <summary>An image element.</summary>
    public class UIImage : UIControl
    {
        Image m_image;
        public UIImage() { IsFocusable = false; IsHitTestVisible = false; }

        public Image Image { get { return m_image; } set { m_image = value; Invalidate(); } }
        public ImageSizeMode ImageSizeMode { get; set; }
        public Color ImageTransparentColor { get; set; }

        protected internal override Size MeasureContentSize(Graphics graphics, Size parentSize) { return m_image == null ? Size.Empty : m_image.Size; }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            if (m_image == null) return;
            Size s = m_image.Size;
            if (ImageSizeMode == ImageSizeMode.Stretch) s = rect.Size;
            else if (ImageSizeMode == ImageSizeMode.Zoom || ImageSizeMode == ImageSizeMode.ZoomIfLarger && (s.Width > rect.Width || s.Height > rect.Height))
            {
                float f = Math.Min((float)rect.Width / Math.Max(1, s.Width), (float)rect.Height / Math.Max(1, s.Height));
                s = new Size((int)(s.Width * f), (int)(s.Height * f));
            }
            Rectangle r = ImageSizeMode == ImageSizeMode.Normal ? new Rectangle(rect.Location, s)
                : new Rectangle(rect.X + (rect.Width - s.Width) / 2, rect.Y + (rect.Height - s.Height) / 2, s.Width, s.Height);
            ElementImage.Draw(e.Graphics, m_image, r, ImageTransparentColor);
        }
    }

    /// <summary>A label with a checked state and an indicator drawn before its text (check box, radio button).</summary>
    public abstract class UICheckableLabel : UILabel
    {
        bool m_checked;
        protected UICheckableLabel() { IsFocusable = true; IsHitTestVisible = true; }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value) return;
                m_checked = value;
                OnCheckedSet();
                Invalidate();
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        internal virtual void OnCheckedSet() { }
    }

    /// <summary>A check box: a box (image or drawn) before the text; a click toggles it.</summary>
    public class UICheckBox : UICheckableLabel
    {
        public Bitmap CheckedBoxImage { get; set; }
        public Bitmap UncheckedBoxImage { get; set; }
        public Bitmap IndeterminatedCheckBoxImage { get; set; }
        public Bitmap DisabledCheckBoxImage { get; set; }

        internal int BoxSize { get { Bitmap b = CheckedBoxImage ?? UncheckedBoxImage; return b != null ? b.Width : ActualFont.Height; } }

        protected internal override void OnClick(UIMouseEventArgs e)
        {
            if (Enabled) Checked = !Checked;
            base.OnClick(e);
        }

        protected internal override Size MeasureContentSize(Graphics graphics, Size parentSize)
        {
            Size s = base.MeasureContentSize(graphics, parentSize);
            return new Size(s.Width + BoxSize + TextImageSpacing + 2, Math.Max(s.Height, BoxSize));
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            int box = BoxSize;
            Rectangle br = new Rectangle(rect.X, rect.Y + (rect.Height - box) / 2, box, box);
            Bitmap img = !Enabled && DisabledCheckBoxImage != null ? DisabledCheckBoxImage : Checked ? CheckedBoxImage : UncheckedBoxImage;
            if (img != null) ElementImage.Draw(e.Graphics, img, br, ImageTransparentColor);
            else
            {
                using (Pen p = new Pen(ActualForeColor)) e.Graphics.DrawRectangle(p, br.X, br.Y, box - 1, box - 1);
                if (Checked)
                    using (Pen p = new Pen(ActualForeColor, 2))
                        e.Graphics.DrawLines(p, new[] { new Point(br.X + 3, br.Y + box / 2), new Point(br.X + box / 2 - 1, br.Bottom - 4), new Point(br.Right - 3, br.Y + 3) });
            }
            int shift = box + TextImageSpacing + 2;
            base.OnPaint(e, new Rectangle(rect.X + shift, rect.Y, Math.Max(0, rect.Width - shift), rect.Height));
        }
    }

    /// <summary>A radio button: a click checks it and unchecks the other radio buttons of its parent.</summary>
    public class UIRadioButton : UICheckableLabel
    {
        internal override void OnCheckedSet()
        {
            if (Checked && m_parent is UIPanel)
                foreach (UIElement sibling in ((UIPanel)m_parent).Children)
                    if (sibling != this && sibling is UIRadioButton) ((UIRadioButton)sibling).Checked = false;
        }

        public Bitmap CheckedButtonImage { get; set; }
        public Bitmap UncheckedButtonImage { get; set; }

        protected internal override void OnClick(UIMouseEventArgs e)
        {
            if (Enabled) Checked = true;
            base.OnClick(e);
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            Bitmap img = Checked ? CheckedButtonImage : UncheckedButtonImage;
            int size = img != null ? img.Width : ActualFont.Height;
            Rectangle br = new Rectangle(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
            if (img != null) ElementImage.Draw(e.Graphics, img, br, ImageTransparentColor);
            else
            {
                using (Pen p = new Pen(ActualForeColor)) e.Graphics.DrawEllipse(p, br.X, br.Y, size - 1, size - 1);
                if (Checked) using (Brush b = new SolidBrush(ActualForeColor)) e.Graphics.FillEllipse(b, br.X + 3, br.Y + 3, size - 7, size - 7);
            }
            int shift = size + TextImageSpacing + 2;
            base.OnPaint(e, new Rectangle(rect.X + shift, rect.Y, Math.Max(0, rect.Width - shift), rect.Height));
        }
    }

    /// <summary>A button with an arrow (adornment) that raises SpinChanged when pressed.</summary>
    public class UISpinButton : UILabel
    {
        public UISpinButton() { IsFocusable = true; IsHitTestVisible = true; AdornmentSize = 8; TextAlignment = Alignment.MiddleCenter; }
        internal override bool DefaultAutoSize { get { return false; } }

        public event UISpinChangedEventHandler SpinChanged;
        public AdornmentType AdornmentType { get; set; }
        public int AdornmentSize { get; set; }

        int Delta { get { return AdornmentType == AdornmentType.LeftArrow || AdornmentType == AdornmentType.DownArrow || AdornmentType == AdornmentType.Minus ? -1 : 1; } }

        internal override bool ProcessMouseDown(UIMouseEventArgs e)
        {
            bool r = base.ProcessMouseDown(e);
            if (Enabled && SpinChanged != null) SpinChanged(this, new UISpinChangedEventArgs(Delta));
            return r;
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            base.OnPaint(e, rect);
            int a = AdornmentSize;
            if (AdornmentType == AdornmentType.None || a <= 0) return;
            Point c = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            int h = a / 2;
            Point[] tri;
            switch (AdornmentType)
            {
                case AdornmentType.LeftArrow: tri = new[] { new Point(c.X - h, c.Y), new Point(c.X + h, c.Y - a), new Point(c.X + h, c.Y + a) }; break;
                case AdornmentType.RightArrow: tri = new[] { new Point(c.X + h, c.Y), new Point(c.X - h, c.Y - a), new Point(c.X - h, c.Y + a) }; break;
                case AdornmentType.UpArrow: tri = new[] { new Point(c.X, c.Y - h), new Point(c.X - a, c.Y + h), new Point(c.X + a, c.Y + h) }; break;
                case AdornmentType.DownArrow: tri = new[] { new Point(c.X, c.Y + h), new Point(c.X - a, c.Y - h), new Point(c.X + a, c.Y - h) }; break;
                default:
                    using (Pen p = new Pen(ActualForeColor, 2))
                    {
                        e.Graphics.DrawLine(p, c.X - a, c.Y, c.X + a, c.Y);
                        if (AdornmentType == AdornmentType.Plus) e.Graphics.DrawLine(p, c.X, c.Y - a, c.X, c.Y + a);
                    }
                    return;
            }
            using (Brush b = new SolidBrush(ActualForeColor)) e.Graphics.FillPolygon(b, tri);
        }
    }

    /// <summary>A row of dots from Minimum to Maximum (not included), the selected one showing the current page.</summary>
    public class UIPageIndicator : UIControl
    {
        int m_min, m_max = 1, m_value;
        readonly UIElementAppearance m_selected, m_unselected;

        public UIPageIndicator()
        {
            m_selected = new UIElementAppearance(this) { BackColor = Color.Black };
            m_unselected = new UIElementAppearance(this) { BackColor = Color.Transparent, BorderColor = Color.Black, BorderThickness = 1 };
            IsHitTestVisible = false;
        }

        public int Minimum { get { return m_min; } set { m_min = value; Invalidate(); } }
        public int Maximum { get { return m_max; } set { m_max = value; Invalidate(); } }
        public int Value { get { return m_value; } set { m_value = value; Invalidate(); } }
        public UIElementAppearance SelectedIndicator { get { return m_selected; } }
        public UIElementAppearance UnselectedIndicator { get { return m_unselected; } }
        public ImageBrushProperties BackgroundImageProperties { get; set; }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            int count = m_max - m_min;
            if (count <= 0) return;
            int d = Math.Max(4, Math.Min(rect.Height, 10)), gap = d;
            int x = rect.X + (rect.Width - (count * d + (count - 1) * gap)) / 2, y = rect.Y + (rect.Height - d) / 2;
            for (int i = 0; i < count; i++, x += d + gap)
            {
                UIElementAppearance a = m_min + i == m_value ? m_selected : m_unselected;
                Rectangle r = new Rectangle(x, y, d, d);
                if (a.BackColor.A > 0) using (Brush b = new SolidBrush(a.BackColor)) e.Graphics.FillEllipse(b, r);
                if (a.BorderColor.A > 0) using (Pen p = new Pen(a.BorderColor)) e.Graphics.DrawEllipse(p, x, y, d - 1, d - 1);
            }
        }
    }

    /// <summary>A label that shows its text animated: WritingText types it one character a tick.</summary>
    public class UIAnimatedLabel : UILabel
    {
        readonly Timer m_timer = new Timer();
        int m_shown = -1;

        public UIAnimatedLabel()
        {
            AnimationSpeed = 100;
            m_timer.Tick += delegate
            {
                if (m_shown < 0 || m_shown >= Text.Length) { m_timer.Stop(); m_shown = -1; }
                else m_shown++;
                Invalidate();
            };
        }

        /// <summary>Milliseconds between two steps.</summary>
        public int AnimationSpeed { get; set; }
        public AnimationType AnimationType { get; set; }

        internal override string DisplayText { get { return m_shown >= 0 && m_shown < Text.Length ? Text.Substring(0, m_shown) : Text; } }

        /// <summary>Starts the animation again from its beginning (writing text: from the first character).</summary>
        public void StartAnimation()
        {
            if (AnimationType != AnimationType.WritingText || Text.Length == 0) return;
            m_shown = 0;
            m_timer.Interval = Math.Max(1, AnimationSpeed);
            m_timer.Start();
            Invalidate();
        }

        /// <summary>Ends the animation: the whole text shows.</summary>
        public void ResetTextPosition()
        {
            m_timer.Stop();
            m_shown = -1;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_timer.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A scroll bar: a track with a thumb; moving the thumb raises ScrollPositionChanged.</summary>
    public class UIScrollBar : UIControl
    {
        internal int m_minimum, m_maximum, m_value, m_viewport;
        Orientation m_orientation;

        public UIScrollBar() : this(Orientation.Vertical) { }

        public UIScrollBar(Orientation orientation)
        {
            m_orientation = orientation;
            ScrollSize = 10;
            BackColor = Color.FromArgb(40, 0, 0, 0);
            IsHitTestVisible = true;
            IsFocusable = false;
        }

        public event UIScrollPositionChangedEventHandler ScrollPositionChanged;

        public Orientation Orientation { get { return m_orientation; } set { m_orientation = value; Invalidate(); } }
        /// <summary>Thickness of the bar.</summary>
        public int ScrollSize { get; set; }
        public int Minimum { get { return m_minimum; } }
        public int Maximum { get { return m_maximum; } }

        public int Value
        {
            get { return m_value; }
            set
            {
                value = Math.Max(m_minimum, Math.Min(value, Math.Max(m_minimum, m_maximum)));
                if (value == m_value) return;
                m_value = value;
                Invalidate();
                if (ScrollPositionChanged != null) ScrollPositionChanged(this, new UIScrollPositionChangedEvent(value));
            }
        }

        public void SetScrollPos(int position) { SetScrollPos(position, m_minimum, m_maximum); }

        public void SetScrollPos(int position, int minimum, int maximum)
        {
            m_minimum = minimum; m_maximum = maximum;
            m_value = Math.Max(minimum, Math.Min(position, Math.Max(minimum, maximum)));
            Invalidate();
        }

        internal void SetScrollPosSilently(int position, int minimum, int maximum, int viewport)
        {
            m_viewport = viewport;
            SetScrollPos(position, minimum, maximum);
        }

        /// <summary>Binds the bar to the element it scrolls, for repainting.</summary>
        public void RegisterAsTemplate(UIElement owner) { m_parent = owner; }

        /// <summary>Handles a press on the bar; true when it was taken.</summary>
        public bool DoMouseHandle(UIMouseEventArgs e) { return Visible && Enabled && m_maximum > m_minimum; }

        Rectangle Thumb(Rectangle track)
        {
            int length = m_orientation == Orientation.Vertical ? track.Height : track.Width;
            int range = m_maximum - m_minimum;
            int thumb = range <= 0 ? length : m_viewport > 0 ? length * m_viewport / (m_viewport + range) : length / (range + 1);
            thumb = Math.Min(length, Math.Max(thumb, 2 * ScrollSize));
            int offset = range <= 0 ? 0 : (int)((long)(length - thumb) * (m_value - m_minimum) / range);
            return m_orientation == Orientation.Vertical ? new Rectangle(track.X, track.Y + offset, track.Width, thumb)
                                                         : new Rectangle(track.X + offset, track.Y, thumb, track.Height);
        }

        /// <summary>Draws the bar in the given size, its bounds being relative to pos.</summary>
        public void DrawElement(UIPaintEventArgs e, Point pos, Size size)
        {
            if (!Visible) return;
            Rectangle track = new Rectangle(pos.X + m_Bounds.X, pos.Y + m_Bounds.Y, size.Width, size.Height);
            using (Brush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, track);
            using (Brush b = new SolidBrush(Color.FromArgb(160, ForeColor))) e.Graphics.FillRectangle(b, Thumb(track));
        }

        internal override void DrawElement(UIPaintEventArgs e, Point pos) { DrawElement(e, new Point(pos.X - m_Bounds.X, pos.Y - m_Bounds.Y), m_Bounds.Size); }

        internal override bool ProcessMouseDown(UIMouseEventArgs e) { e.TouchCapture = true; MoveTo(e.Location); return true; }

        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) MoveTo(e.Location);
            base.OnMouseMove(e);
        }

        void MoveTo(Point p)
        {
            Rectangle track = new Rectangle(Point.Empty, m_Bounds.Size);
            Rectangle thumb = Thumb(track);
            int range = m_maximum - m_minimum;
            if (range <= 0) return;
            int length = m_orientation == Orientation.Vertical ? track.Height - thumb.Height : track.Width - thumb.Width;
            int at = (m_orientation == Orientation.Vertical ? p.Y - thumb.Height / 2 : p.X - thumb.Width / 2);
            Value = m_minimum + (length <= 0 ? 0 : (int)((long)range * Math.Max(0, Math.Min(at, length)) / length));
        }
    }
}
