// Stand-in for the third-party UI element library (Renvaren.UIElements.Controls): the Windows Forms
// controls that host a tree of elements. The host paints the tree (double-buffered), finds the element
// under the mouse and hands it the mouse events, keeps the focused element, hands it the keys, and
// scrolls a scrollable panel when the finger (mouse) is dragged over it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>A Windows Forms control holding one root panel of elements.</summary>
    public class UIElementControl : Control
    {
        internal readonly UIPanel m_root;
        internal UIElement m_focused, m_captured;
        UIElement m_pressed;
        Point m_downLocation;
        bool m_dragScrolling;
        int m_dragStartScroll;
        UIPanel m_dragPanel;
        int m_suspended;

        public UIElementControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
            m_root = new UIPanel();
            m_root.m_control = this;
            m_root.EnableScroll = false;
            m_root.IsHitTestVisible = false;
            m_root.SetBounds(new Rectangle(Point.Empty, Size));
        }

        /// <summary>The root element of the tree.</summary>
        public UIPanel RootElement { get { return m_root; } }

        public void SuspendElementLayout() { m_suspended++; m_root.SuspendLayout(); }

        public void ResumeElementLayout(bool performLayout)
        {
            if (m_suspended > 0) { m_suspended--; m_root.ResumeLayout(false); }
            m_root.ArrangeChildren();
            if (performLayout) Invalidate();
        }

        internal void SetFocused(UIElement element)
        {
            if (m_focused == element) { if (!Focused && CanFocus) Focus(); return; }
            UIElement old = m_focused;
            m_focused = element;
            if (!Focused && CanFocus) Focus();
            if (old != null) old.RaiseLostFocus();
            if (element != null) element.RaiseGotFocus();
        }

        /// <summary>The element that has the focus in this control.</summary>
        public UIElement FocusedElement { get { return m_focused; } }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_root.SetBounds(new Rectangle(Point.Empty, ClientSize));
            m_root.ArrangeChildren();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            var e = new UIPaintEventArgs(pe.Graphics, pe.Graphics, pe.ClipRectangle);
            m_root.DrawElement(e, Point.Empty);
        }

        #region Mouse
        Point ElementPoint(Point p) { return p; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused && CanFocus) Focus();
            m_downLocation = e.Location;
            m_dragScrolling = false;
            m_captured = null;
            UIElement target = m_root.GetElementAtPoint(e.Location, GetElementAtPointSkip.Invisible);
            m_dragPanel = ScrollablePanelOf(target);
            m_dragStartScroll = m_dragPanel != null ? m_dragPanel.m_scroll.Y : 0;
            if (target == null || !target.Enabled) return;
            var args = new UIMouseEventArgs(target, e.Button, e.Location, m_downLocation);
            m_pressed = target;
            m_captured = target;
            target.ProcessMouseDown(args);
            if (args.Element != null && args.Element != target) m_captured = args.Element;
            if (args.TouchCapture) m_dragPanel = null;
        }

        static UIPanel ScrollablePanelOf(UIElement e)
        {
            for (; e != null; e = e.m_parent)
            {
                var p = e as UIPanel;
                if (p != null && p.MaxScroll > 0) return p;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.None && m_dragPanel != null && (m_dragScrolling || Math.Abs(e.Y - m_downLocation.Y) > 8))
            {
                m_dragScrolling = true;
                if (m_pressed != null) { m_pressed.m_pressedState = false; m_pressed = null; }
                m_dragPanel.ScrollTo(m_dragStartScroll - (e.Y - m_downLocation.Y));
                return;
            }
            UIElement target = m_captured;
            if (target == null && e.Button == MouseButtons.None) target = m_root.GetElementAtPoint(e.Location, GetElementAtPointSkip.Invisible);
            if (target != null) target.OnMouseMove(new UIMouseEventArgs(target, e.Button, e.Location, m_downLocation));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            UIElement target = m_captured;
            m_captured = null;
            if (target == null) return;
            var args = new UIMouseEventArgs(target, e.Button, e.Location, m_downLocation);
            target.OnMouseUp(args);
            bool inside = new Rectangle(target.HostOrigin(), target.m_Bounds.Size).Contains(e.Location);
            if (!m_dragScrolling && !args.ClickCanceled && inside && target.Enabled && m_pressed == target)
                target.OnClick(args);
            m_pressed = null;
            m_dragScrolling = false;
        }
        #endregion

        #region Keys
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_focused != null && m_focused.RaiseKeyDown(e)) return;
            base.OnKeyDown(e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_root.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Renvaren.UIElements.Controls
{
    /// <summary>A host control whose root is a panel of child elements placed by their layouts.</summary>
    public class UIElementPanelControl : UIElementControl
    {
        public UIElement.UIElementCollection Children { get { return m_root.Children; } }

        public new Thickness Padding { get { return m_root.Padding; } set { m_root.Padding = value; } }
        public Color BorderColor { get { return m_root.BorderColor; } set { m_root.BorderColor = value; } }
        public int BorderThickness { get { return m_root.BorderThickness; } set { m_root.BorderThickness = value; } }
        public int RoundedCornerRadius { get { return m_root.RoundedCornerRadius; } set { m_root.RoundedCornerRadius = value; } }
        public UIElementAppearance FocusedBackground { get { return m_root.FocusedBackground; } }
        public UIElementAppearance DisabledBackground { get { return m_root.DisabledBackground; } }
        public GradientColor BackgroundGradient { get { return m_root.BackgroundGradient; } set { m_root.BackgroundGradient = value; } }
        public ScrollBars ScrollBarsVisibility { get { return m_root.ScrollBarsVisibility; } set { m_root.ScrollBarsVisibility = value; } }

        public ScrollDirection AllowedScrollDirection
        {
            get { return m_root.EnableScroll ? m_root.AllowedScrollDirection : ScrollDirection.None; }
            set { m_root.AllowedScrollDirection = value; m_root.EnableScroll = value != ScrollDirection.None; m_root.ArrangeChildren(); }
        }
    }
}
