// Stand-in for the third-party UI element library (Renvaren.UIElements): event arguments, handlers and
// the paint context handed to elements.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);
    public delegate void UISpinChangedEventHandler(object sender, UISpinChangedEventArgs e);
    public delegate void UIBrushEventHandler(object sender, UIBrushEventArgs e);
    public delegate void UIScrollPositionChangedEventHandler(object sender, UIScrollPositionChangedEvent e);

    /// <summary>A mouse (touch) event on an element. Locations are in the element's own coordinates.</summary>
    public class UIMouseEventArgs : EventArgs
    {
        UIElement m_element;
        Point m_hostLocation, m_hostDownLocation;

        internal UIMouseEventArgs(UIElement element, MouseButtons button, Point hostLocation, Point hostDownLocation)
        {
            Button = button; m_hostLocation = hostLocation; m_hostDownLocation = hostDownLocation; m_element = element;
        }

        public MouseButtons Button { get; private set; }
        /// <summary>Set by a handler to stop the click that would follow the mouse up.</summary>
        public bool ClickCanceled { get; set; }
        /// <summary>Set by a handler to keep receiving the mouse events until the button is released.</summary>
        public bool TouchCapture { get; set; }
        public UIElement Element { get { return m_element; } }

        public Point Location { get { return Relative(m_hostLocation, false); } }
        public Point ContentLocation { get { return Relative(m_hostLocation, true); } }
        public Point MouseDownLocation { get { return Relative(m_hostDownLocation, false); } }

        Point Relative(Point p, bool content)
        {
            if (m_element == null) return p;
            Point o = m_element.HostOrigin();
            if (content) { Point c = m_element.ContentLocation; o.Offset(c.X, c.Y); }
            return new Point(p.X - o.X, p.Y - o.Y);
        }

        /// <summary>Hands the event to another element; capture says whether it keeps the mouse.</summary>
        public void Set(UIElement element, bool capture)
        {
            m_element = element;
            if (capture && element != null && element.Host != null) element.Host.m_captured = element;
        }
    }

    public class UISpinChangedEventArgs : EventArgs
    {
        public UISpinChangedEventArgs(int delta) { Delta = delta; }
        /// <summary>+1 for up/right, -1 for down/left.</summary>
        public int Delta { get; private set; }
    }

    public class UIBrushEventArgs : EventArgs
    {
        public UIBrushEventArgs(BrushProperty property) { Property = property; }
        public BrushProperty Property { get; private set; }
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; private set; }
    }

    public class UIScrollPositionChangedEvent : EventArgs
    {
        public UIScrollPositionChangedEvent(int position) { CurrentPosition = position; }
        public int CurrentPosition { get; private set; }
    }

    /// <summary>A clipping area: a rectangle and the region made of it.</summary>
    public struct UIClip
    {
        public static readonly UIClip Empty = new UIClip();
        Rectangle m_rect;
        Region m_region;

        public UIClip(Rectangle r) { m_rect = r; m_region = new Region(r); }
        public Rectangle Rectangle { get { return m_rect; } }
        public Region Region { get { return m_region; } }
    }

    /// <summary>A Graphics made for measuring outside of painting.</summary>
    public class UIGraphics : IDisposable
    {
        Bitmap m_bitmap;
        public UIGraphics(Graphics g) { Graphics = g; }
        internal UIGraphics() { m_bitmap = new Bitmap(1, 1); Graphics = Graphics.FromImage(m_bitmap); }
        public Graphics Graphics { get; private set; }
        public void Dispose()
        {
            if (m_bitmap != null) { Graphics.Dispose(); m_bitmap.Dispose(); m_bitmap = null; }
        }
    }

    /// <summary>What an element draws with.</summary>
    public class UIPaintEventArgs : EventArgs, IDisposable
    {
        UIClip m_clip;

        public UIPaintEventArgs(Graphics graphics, Graphics outGraphics, Rectangle clip)
        {
            Graphics = graphics; OutGraphics = outGraphics; m_clip = new UIClip(clip);
        }

        public Graphics Graphics { get; private set; }
        public Graphics OutGraphics { get; private set; }
        public UIClip Clip { get { return m_clip; } }

        /// <summary>Clips the drawing to the given area (the whole clip rectangle when it holds no region).</summary>
        public void SetClip(UIClip clip)
        {
            m_clip = clip;
            if (clip.Region != null) Graphics.Clip = clip.Region;
            else Graphics.SetClip(clip.Rectangle);
        }

        /// <summary>Releases the clip region made for these arguments.</summary>
        public void Dispose()
        {
            if (m_clip.Region != null) m_clip.Region.Dispose();
        }
    }
}
