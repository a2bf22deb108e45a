// Stand-in for the third-party UI element library (Renvaren.UIElements): the element base classes.
// An element is a light-weight, windowless piece of UI with bounds relative to its parent's content
// area, a layout, appearance (background brush, border, rounded corners, text), focus and mouse events.
// It is painted and given mouse and keys by the WinForms control that hosts its tree (UIElementControl).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    /// <summary>Base of every element.</summary>
    public class UIElement : IDisposable
    {
        internal UIElement m_parent;
        internal UIElementControl m_control;
        internal ElementInternalFlags m_privateFlags;
        internal Rectangle m_Bounds;
        internal ElementLayout m_layout;
        internal Thickness m_padding;
        internal Thickness m_margin;
        internal bool m_isDisposed;
        internal UIElementAppearance m_baseAppearance;
        UIElementAppearance m_focused, m_disabled, m_pressed;
        internal DrawObjects m_drawObjects;
        Color m_foreColor = Color.Empty;
        Font m_font;
        int m_cornerRadius, m_layoutSuspended;
        RoundedCornerStyles m_cornerStyles = RoundedCornerStyles.All;
        GradientColor m_backgroundGradient;
        internal bool m_pressedState;
        internal int m_gridColumn, m_gridRow, m_gridColumnSpan = 1, m_gridRowSpan = 1;

        public UIElement()
        {
            m_layout = new ElementLayout();
            m_baseAppearance = new UIElementAppearance(this);
            m_drawObjects = new DrawObjects(this);
            m_privateFlags = DefaultFlags();
            Size s = DefaultSize;
            m_Bounds = new Rectangle(Point.Empty, s);
            m_layout.Width = s.Width; m_layout.Height = s.Height;
            SetDefaultAppearance(m_baseAppearance, new UIStyle(m_baseAppearance));
        }

        #region Overridable defaults
        internal virtual ElementInternalFlags DefaultFlags() { return ElementInternalFlags.None; }
        protected internal virtual Size DefaultSize { get { return new Size(100, 20); } }
        internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style) { }
        public virtual LayoutBehaviorRules LayoutBehavior { get { return LayoutBehaviorRules.None; } }
        #endregion

        #region Flags
        internal ElementInternalFlags GetFlags(ElementInternalFlags mask) { return m_privateFlags & mask; }
        internal bool HasFlags(ElementInternalFlags mask) { return (m_privateFlags & mask) == mask; }
        internal void SetFlags(ElementInternalFlags mask, bool value)
        {
            if (value) m_privateFlags |= mask; else m_privateFlags &= ~mask;
        }
        #endregion

        #region Identity and tree
        public string Name { get; set; }
        public object Tag { get; set; }
        public int TabIndex { get; set; }
        public bool TabStop { get; set; }

        /// <summary>The element that holds this one.</summary>
        public UIElement Parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent == value) return;
                var panel = m_parent as UIPanel;
                if (panel != null && panel.Children.Contains(this)) panel.Children.Remove(this);
                else SetParent(value);
            }
        }

        internal void SetParent(UIElement parent)
        {
            m_parent = parent;
            OnParentChanged(EventArgs.Empty);
            if (parent != null) parent.ArrangeChild(this);
        }

        /// <summary>The control that hosts the tree of this element.</summary>
        public UIElementControl Host
        {
            get
            {
                UIElement e = this;
                while (e.m_parent != null) e = e.m_parent;
                return e.m_control;
            }
        }

        /// <summary>The top-left corner of this element in host coordinates.</summary>
        internal Point HostOrigin()
        {
            Point p = m_Bounds.Location;
            for (UIElement child = this, e = m_parent; e != null; child = e, e = e.m_parent)
            {
                Point c = e.ContentLocation, s = child is UIScrollBar ? Point.Empty : e.ScrollOffset;
                p.Offset(e.m_Bounds.X + c.X - s.X, e.m_Bounds.Y + c.Y - s.Y);
            }
            return p;
        }

        internal virtual Point ScrollOffset { get { return Point.Empty; } }
        #endregion

        #region Bounds and layout
        public Rectangle Bounds { get { return m_Bounds; } set { SetBounds(value); } }

        public Point Location
        {
            get { return m_Bounds.Location; }
            set
            {
                if (m_layout.HorizontalAlignment == HAlignment.Stretch) m_layout.Width = m_Bounds.Width;
                if (m_layout.VerticalAlignment == VAlignment.Stretch) m_layout.Height = m_Bounds.Height;
                m_layout.HorizontalAlignment = HAlignment.Left; m_layout.VerticalAlignment = VAlignment.Top;
                m_layout.Left = value.X; m_layout.Top = value.Y;
                Relayout();
            }
        }

        public Size Size
        {
            get { return m_Bounds.Size; }
            set
            {
                m_layout.Width = value.Width; m_layout.Height = value.Height;
                if (m_parent is UIPanel) m_parent.ArrangeChild(this);
                else SetBounds(new Rectangle(m_Bounds.Location, value));
            }
        }

        public int Width { get { return m_Bounds.Width; } set { Size = new Size(value, m_layout.VerticalAlignment == VAlignment.Stretch ? m_layout.Height : m_Bounds.Height); } }
        public int Height { get { return m_Bounds.Height; } set { Size = new Size(m_layout.HorizontalAlignment == HAlignment.Stretch ? m_layout.Width : m_Bounds.Width, value); } }
        public int Top { get { return m_Bounds.Top; } }
        public int Left { get { return m_Bounds.Left; } }

        /// <summary>Placement in the parent; setting it lays the element out again.</summary>
        public ElementLayout Layout
        {
            get { return m_layout; }
            set
            {
                m_layout = value == null ? new ElementLayout() : value.Clone();
                OnLayoutChanged(EventArgs.Empty);
                Relayout();
            }
        }

        public HAlignment HorizontalAlignment
        {
            get { return m_layout.HorizontalAlignment; }
            set { m_layout.HorizontalAlignment = value; Relayout(); }
        }

        public VAlignment VerticalAlignment
        {
            get { return m_layout.VerticalAlignment; }
            set { m_layout.VerticalAlignment = value; Relayout(); }
        }

        public Thickness Padding { get { return m_padding; } set { m_padding = value; SetAutoSizeInvalid(); RecalculateLayout(); } }
        public Thickness TextPadding { get { return Padding; } set { Padding = value; } }
        public Thickness Margin { get { return m_margin; } set { m_margin = value; Relayout(); } }

        /// <summary>Width of the border drawn inside the bounds.</summary>
        internal int BorderOffset { get { return Math.Max(0, BorderThickness); } }

        /// <summary>Offset of the content area inside the element.</summary>
        public Point ContentLocation { get { int b = BorderOffset; return new Point(b + m_padding.Left, b + m_padding.Top); } }

        public Size ContentSize
        {
            get
            {
                int b = 2 * BorderOffset;
                return new Size(Math.Max(0, m_Bounds.Width - b - m_padding.Horizontal), Math.Max(0, m_Bounds.Height - b - m_padding.Vertical));
            }
        }

        /// <summary>The content area, in the element's own coordinates.</summary>
        public Rectangle ContentRectangle { get { return new Rectangle(ContentLocation, ContentSize); } }

        /// <summary>Removes border and padding from a rectangle.</summary>
        internal void AddBorderAndPadding(ref Rectangle r)
        {
            int b = BorderOffset;
            r = new Rectangle(r.X + b + m_padding.Left, r.Y + b + m_padding.Top,
                Math.Max(0, r.Width - 2 * b - m_padding.Horizontal), Math.Max(0, r.Height - 2 * b - m_padding.Vertical));
        }

        /// <summary>Adds border and padding to a content size.</summary>
        internal void AddBorderAndPadding(ref Size s)
        {
            int b = 2 * BorderOffset;
            s = new Size(s.Width + b + m_padding.Horizontal, s.Height + b + m_padding.Vertical);
        }

        internal void SetBounds(Rectangle r)
        {
            Rectangle old = m_Bounds;
            if (old == r) return;
            m_Bounds = r;
            if (old.Size != r.Size) OnResize(r.Size);
            if (m_parent != null) m_parent.Invalidate(); else Invalidate();
        }

        /// <summary>Lays one child out in this element's content area (panels do; other elements place their parts themselves).</summary>
        internal virtual void ArrangeChild(UIElement child) { }

        /// <summary>Applies the layout: through the parent panel, or in place for an element outside of one.</summary>
        internal void Relayout()
        {
            if (m_parent is UIPanel) m_parent.ArrangeChild(this);
            else if (m_parent == null || m_layout.HorizontalAlignment != HAlignment.Stretch && m_layout.VerticalAlignment != VAlignment.Stretch)
                SetBounds(new Rectangle(m_layout.Left, m_layout.Top, m_layout.Width, m_layout.Height));
        }

        /// <summary>Lays out all children again.</summary>
        internal virtual void ArrangeChildren() { }

        public bool AutoSize
        {
            get { return HasFlags(ElementInternalFlags.AutoSize); }
            set { SetFlags(ElementInternalFlags.AutoSize, value); SetAutoSizeInvalid(); ValidateAutoSize(); }
        }

        /// <summary>The size the element wants: measured content plus border and padding.</summary>
        public Size DesiredSize
        {
            get
            {
                using (UIGraphics g = CreateGraphicsEx())
                {
                    Size s = MeasureContentSize(g.Graphics, m_parent != null ? m_parent.ContentSize : new Size(int.MaxValue / 2, int.MaxValue / 2));
                    AddBorderAndPadding(ref s);
                    return s;
                }
            }
        }

        protected internal virtual Size MeasureContentSize(Graphics graphics, Size parentSize) { return ContentSize; }

        internal virtual void SetAutoSizeInvalid() { m_privateFlags &= ~ElementInternalFlags.ValidAutosize; }

        /// <summary>Applies the desired size when the element sizes itself.</summary>
        internal void ValidateAutoSize()
        {
            m_privateFlags |= ElementInternalFlags.ValidAutosize;
            if (!AutoSize && !(this is UIRectangle && !(this is UIControl))) return;
            Size d = DesiredSize;
            if (m_layout.HorizontalAlignment != HAlignment.Stretch) m_layout.Width = d.Width;
            if (m_layout.VerticalAlignment != VAlignment.Stretch) m_layout.Height = d.Height;
            if (m_parent is UIPanel) m_parent.ArrangeChild(this); else SetBounds(new Rectangle(m_Bounds.Location, new Size(m_layout.Width, m_layout.Height)));
        }

        public bool IsLayoutSuspended { get { for (UIElement e = this; e != null; e = e.m_parent) if (e.m_layoutSuspended > 0) return true; return false; } }
        public void SuspendLayout() { m_layoutSuspended++; }
        public void ResumeLayout() { ResumeLayout(true); }
        public void ResumeLayout(bool performLayout)
        {
            if (m_layoutSuspended > 0) m_layoutSuspended--;
            if (m_layoutSuspended == 0) { OnLayoutResumed(); if (performLayout) UpdateLayout(); }
        }

        /// <summary>Lays this element's children out again and repaints.</summary>
        public void UpdateLayout()
        {
            if ((m_privateFlags & ElementInternalFlags.ValidAutosize) == 0 && AutoSize) ValidateAutoSize();
            ArrangeChildren();
            OnLayoutUpdated();
            Invalidate();
        }

        public void RecalculateLayout() { ArrangeChildren(); Invalidate(); }
        public void ApplyLayoutChanges() { UpdateLayout(); }
        internal void DoLayoutUpdate() { UpdateLayout(); }
        internal void RecalculateBounds() { if (m_parent != null) m_parent.ArrangeChildren(); ArrangeChildren(); }
        internal void ValidateBounds() { OnLayoutUpdated(); }

        protected virtual void OnResize(Size newSize) { ArrangeChildren(); }
        protected virtual void OnLayoutChanged(EventArgs e) { }
        protected internal virtual void OnLayoutResumed() { }
        protected internal virtual void OnLayoutUpdated() { }
        protected virtual void OnParentChanged(EventArgs e) { }
        #endregion

        #region Scaling
        /// <summary>Scales the element (this stand-in draws at 96 dpi).</summary>
        public void Scale(SizeF factor) { ScaleElement(factor, BoundsSpecified.All); SetFlags(ElementInternalFlags.Scaled, true); }
        protected virtual void ScaleElement(SizeF factor, BoundsSpecified specified) { }
        internal void ScaleElement(SizeF factor, SizeF unused) { ScaleElement(factor, BoundsSpecified.All); }
        #endregion

        #region State
        public bool Visible
        {
            get { return !HasFlags(ElementInternalFlags.Hidden); }
            set
            {
                if (Visible == value) return;
                SetFlags(ElementInternalFlags.Hidden, !value);
                OnVisibleChanged(EventArgs.Empty);
                if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
                if (m_parent != null) { m_parent.ArrangeChildren(); m_parent.Invalidate(); }
            }
        }

        public event EventHandler VisibleChanged;
        protected internal virtual void OnVisibleChanged(EventArgs e) { }

        /// <summary>Visible itself and in every parent.</summary>
        public bool ElementIsVisible { get { for (UIElement e = this; e != null; e = e.m_parent) if (!e.Visible) return false; return true; } }
        public bool IsEnabledVisible { get { return Visible && Enabled; } }

        public bool Enabled
        {
            get { return !HasFlags(ElementInternalFlags.Disabled) && (m_parent == null || m_parent.Enabled); }
            set { SetFlags(ElementInternalFlags.Disabled, !value); Invalidate(); }
        }

        public bool IsFocusable { get { return !HasFlags(ElementInternalFlags.NotFocusable); } set { SetFlags(ElementInternalFlags.NotFocusable, !value); } }
        public bool IsHitTestVisible { get { return !HasFlags(ElementInternalFlags.NotHitTestVisible); } set { SetFlags(ElementInternalFlags.NotHitTestVisible, !value); } }
        public bool IsDisposed { get { return m_isDisposed; } }
        #endregion

        #region Appearance
        public Color BackColor { get { return m_baseAppearance.BackColor; } set { m_baseAppearance.BackColor = value; } }
        public Color BorderColor { get { return m_baseAppearance.BorderColor; } set { m_baseAppearance.BorderColor = value; } }
        public int BorderThickness { get { return m_baseAppearance.BorderThickness; } set { m_baseAppearance.BorderThickness = value; SetAutoSizeInvalid(); RecalculateLayout(); } }
        public GradientColor BackgroundGradient { get { return m_backgroundGradient ?? (m_backgroundGradient = NewGradient()); } set { m_backgroundGradient = value; if (value != null) value.PropertyChanged += delegate { Invalidate(); }; Invalidate(); } }
        GradientColor NewGradient() { var g = new GradientColor(); g.PropertyChanged += delegate { Invalidate(); }; return g; }
        public int RoundedCornerRadius { get { return m_cornerRadius; } set { m_cornerRadius = value; Invalidate(); } }
        public RoundedCornerStyles RoundedCornerStyles { get { return m_cornerStyles; } set { m_cornerStyles = value; Invalidate(); } }

        public Color ForeColor
        {
            get { return m_foreColor.IsEmpty && m_parent != null ? m_parent.ForeColor : (m_foreColor.IsEmpty ? Color.Black : m_foreColor); }
            set { m_foreColor = value; Invalidate(); }
        }

        public Font Font
        {
            get { return m_font ?? (m_parent != null ? m_parent.Font : (m_control != null ? m_control.Font : Control.DefaultFont)); }
            set { m_font = value; OnFontChanged(this, value); SetAutoSizeInvalid(); if (AutoSize) ValidateAutoSize(); Invalidate(); }
        }

        public int FontHeight { get { return Font.Height; } }

        public static bool EqualFonts(Font a, Font b)
        {
            if (a == null || b == null) return a == b;
            return a.Name == b.Name && a.Size == b.Size && a.Style == b.Style;
        }

        protected internal virtual void OnFontChanged(UIElement fontOwner, Font font) { }

        public UIElementAppearance FocusedBackground { get { return m_focused ?? (m_focused = new UIElementAppearance(this)); } }
        public UIElementAppearance DisabledBackground { get { return m_disabled ?? (m_disabled = new UIElementAppearance(this)); } }
        public UIElementAppearance PressedBackground { get { return m_pressed ?? (m_pressed = new UIElementAppearance(this)); } }
        public UIElementAppearance FocusedText { get { return FocusedBackground; } }
        public UIElementAppearance DisabledText { get { return DisabledBackground; } }
        public UIElementAppearance PressedText { get { return PressedBackground; } }
        public Color FocusedForeColor { get { return FocusedBackground.ForeColor; } set { FocusedBackground.ForeColor = value; } }

        /// <summary>The appearance of the current state (disabled, pressed, focused), or null for the normal one.</summary>
        internal UIElementAppearance StateAppearance
        {
            get
            {
                if (!Enabled) return m_disabled;
                if (m_pressedState && m_pressed != null) return m_pressed;
                if (Focused) return m_focused;
                return null;
            }
        }

        internal Color ActualForeColor
        {
            get { var s = StateAppearance; return s != null && !s.ForeColor.IsEmpty ? s.ForeColor : ForeColor; }
        }

        internal Font ActualFont { get { var s = StateAppearance; return s != null && s.Font != null ? s.Font : Font; } }

        public DrawObjects ActualDrawObjects { get { return m_drawObjects; } }
        #endregion

        #region Focus
        public bool Focused { get { var h = Host; return h != null && h.m_focused == this; } }

        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event CancelEventHandler GettingFocus;
        public event KeyEventHandler KeyDown;

        /// <summary>Makes this the focused element of its host.</summary>
        public bool Focus()
        {
            UIElementControl host = Host;
            if (host == null || !Enabled || !Visible || !IsFocusable) return false;
            if (GettingFocus != null)
            {
                var c = new CancelEventArgs();
                GettingFocus(this, c);
                if (c.Cancel) return false;
            }
            host.SetFocused(this);
            return true;
        }

        internal void RaiseGotFocus() { OnGotFocus(EventArgs.Empty); if (GotFocus != null) GotFocus(this, EventArgs.Empty); Invalidate(); }
        internal void RaiseLostFocus() { if (LostFocus != null) LostFocus(this, EventArgs.Empty); Invalidate(); }
        protected virtual void OnGotFocus(EventArgs e) { if (m_parent != null) m_parent.EnsureVisible(this); }
        internal virtual void EnsureVisible(UIElement child) { if (m_parent != null) m_parent.EnsureVisible(this); }

        internal bool RaiseKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
            if (KeyDown != null) KeyDown(this, e);
            return e.Handled;
        }

        protected virtual void OnKeyDown(KeyEventArgs e) { }
        #endregion

        #region Mouse
        public event UIMouseEventHandler Click;
        public event UIMouseEventHandler MouseDown;
        public event UIMouseEventHandler MouseUp;
        public event UIMouseEventHandler MouseMove;

        /// <summary>The deepest element at a point given in the parent's content coordinates.</summary>
        public virtual UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skip)
        {
            if (!Visible || !m_Bounds.Contains(p)) return null;
            if (skip == GetElementAtPointSkip.Inactive && !Enabled) return null;
            UIElement child = GetChildAtPoint(new Point(p.X - m_Bounds.X - ContentLocation.X + ScrollOffset.X, p.Y - m_Bounds.Y - ContentLocation.Y + ScrollOffset.Y), skip);
            if (child != null) return child;
            if (!IsHitTestVisible) return null;
            if ((m_privateFlags & ElementInternalFlags.PassToParent) != 0) return m_parent;
            return this;
        }

        internal virtual UIElement GetChildAtPoint(Point p, GetElementAtPointSkip skip) { return null; }

        /// <summary>Starts a press on this element; returns true when it took the mouse.</summary>
        internal virtual bool ProcessMouseDown(UIMouseEventArgs e)
        {
            if (IsFocusable && Enabled) Focus();
            m_pressedState = true;
            Invalidate();
            OnMouseDown(e);
            return true;
        }

        protected virtual void OnMouseDown(UIMouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        protected internal virtual void OnMouseMove(UIMouseEventArgs e) { if (MouseMove != null) MouseMove(this, e); }
        protected internal virtual void OnMouseUp(UIMouseEventArgs e)
        {
            m_pressedState = false;
            Invalidate();
            if (MouseUp != null) MouseUp(this, e);
        }
        protected internal virtual void OnClick(UIMouseEventArgs e) { if (Click != null) Click(this, e); }

        internal void RaiseMouseDown(UIMouseEventArgs e) { OnMouseDown(e); }
        #endregion

        #region Painting
        public void Invalidate()
        {
            if ((m_privateFlags & ElementInternalFlags.SuppressInvalidate) != 0) return;
            UIElementControl host = Host;
            if (host != null) host.Invalidate();
        }

        public void InvalidateContent() { Invalidate(); }
        public void InvalidateContent(Rectangle r) { Invalidate(); }

        public void Refresh()
        {
            UIElementControl host = Host;
            if (host != null) host.Refresh();
        }

        public UIGraphics CreateGraphicsEx() { return new UIGraphics(); }

        /// <summary>Paints the element with its top-left corner at pos (host coordinates).</summary>
        internal virtual void DrawElement(UIPaintEventArgs e, Point pos)
        {
            if (!Visible || m_Bounds.Width <= 0 || m_Bounds.Height <= 0) return;
            Rectangle r = new Rectangle(pos, m_Bounds.Size);
            if (!r.IntersectsWith(e.Clip.Rectangle)) return;
            Graphics g = e.Graphics;
            UIElementAppearance state = StateAppearance;
            UIBrush brush = m_baseAppearance.m_brush;
            if (state != null && state.m_brush.BackColor.A > 0 || state != null && state.Gradient != null) brush = MergeState(state);
            int radius = m_cornerRadius;
            if (m_backgroundGradient != null && m_backgroundGradient.CanDraw() && (brush.Gradient == null || !brush.Gradient.CanDraw()))
                m_backgroundGradient.Fill(g, r);
            brush.Fill(g, r, radius);
            Rectangle content = new Rectangle(pos.X + ContentLocation.X, pos.Y + ContentLocation.Y, ContentSize.Width, ContentSize.Height);
            UIClip old = e.Clip;
            Rectangle clip = Rectangle.Intersect(old.Rectangle, r);
            e.SetClip(new UIClip(clip));
            try
            {
                OnPaint(e, content);
                DrawChildren(e, content);
            }
            finally
            {
                e.SetClip(old);
            }
            UIBrush frame = m_baseAppearance.m_brush;
            if (state != null && state.BorderThickness > 0 && state.BorderColor.A > 0) frame = state.m_brush;
            frame.DrawFrame(g, r, radius);
        }

        UIBrush MergeState(UIElementAppearance state)
        {
            UIBrush b = new UIBrush(m_baseAppearance.m_brush);
            if (state.m_brush.BackColor.A > 0) b.BackColor = state.m_brush.BackColor;
            if (state.Gradient != null) b.Gradient = state.Gradient;
            return b;
        }

        internal virtual void DrawChildren(UIPaintEventArgs e, Rectangle content) { }

        /// <summary>Draws the element's own content into its content rectangle (host coordinates).</summary>
        protected virtual void OnPaint(UIPaintEventArgs e, Rectangle rect) { }
        #endregion

        #region Dispose
        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool disposing)
        {
            if (m_isDisposed) return;
            m_isDisposed = true;
            if (disposing && m_parent is UIPanel) ((UIPanel)m_parent).Children.Remove(this);
        }
        #endregion

        /// <summary>The children of a panel element, in order.</summary>
        public class UIElementCollection : IList<UIElement>, IList
        {
            readonly UIElement m_owner;
            readonly List<UIElement> m_list = new List<UIElement>();

            internal UIElementCollection(UIElement owner) { m_owner = owner; }

            public int Count { get { return m_list.Count; } }
            /// <summary>The child at an index; null outside the children (callers test the element they get).</summary>
            public UIElement this[int index] { get { return index >= 0 && index < m_list.Count ? m_list[index] : null; } set { RemoveAt(index); Insert(index, value); } }
            public bool IsReadOnly { get { return false; } }

            public void Add(UIElement item) { Insert(m_list.Count, item); }

            /// <summary>Adds a child into a cell of a grid panel.</summary>
            public void Add(UIElement item, int column, int row) { Add(item, column, row, 1, 1); }

            public void Add(UIElement item, int column, int row, int columnSpan, int rowSpan)
            {
                item.m_gridColumn = column; item.m_gridRow = row; item.m_gridColumnSpan = columnSpan; item.m_gridRowSpan = rowSpan;
                Add(item);
            }

            public void Insert(int index, UIElement item)
            {
                if (item == null) return;
                if (item.m_parent is UIPanel) ((UIPanel)item.m_parent).Children.Remove(item);
                m_list.Insert(index, item);
                item.SetParent(m_owner);
                m_owner.OnChildrenChanged(item, true);
            }

            public bool Remove(UIElement item)
            {
                int i = m_list.IndexOf(item);
                if (i < 0) return false;
                RemoveAt(i);
                return true;
            }

            public void RemoveAt(int index)
            {
                UIElement item = m_list[index];
                m_list.RemoveAt(index);
                var host = m_owner.Host;
                if (host != null && host.m_focused != null && (host.m_focused == item || host.m_focused.IsChildOf(item))) host.m_focused = null;
                item.m_parent = null;
                item.OnParentChanged(EventArgs.Empty);
                m_owner.OnChildrenChanged(item, false);
            }

            public void Clear() { while (m_list.Count > 0) RemoveAt(m_list.Count - 1); }
            public int IndexOf(UIElement item) { return m_list.IndexOf(item); }
            public int GetChildIndex(UIElement item) { return m_list.IndexOf(item); }
            public bool Contains(UIElement item) { return m_list.Contains(item); }
            public void CopyTo(UIElement[] array, int index) { m_list.CopyTo(array, index); }
            public IEnumerator<UIElement> GetEnumerator() { return new List<UIElement>(m_list).GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

            int IList.Add(object value) { Add((UIElement)value); return m_list.Count - 1; }
            bool IList.Contains(object value) { return m_list.Contains(value as UIElement); }
            int IList.IndexOf(object value) { return m_list.IndexOf(value as UIElement); }
            void IList.Insert(int index, object value) { Insert(index, (UIElement)value); }
            void IList.Remove(object value) { Remove(value as UIElement); }
            object IList.this[int index] { get { return m_list[index]; } set { this[index] = (UIElement)value; } }
            bool IList.IsFixedSize { get { return false; } }
            object ICollection.SyncRoot { get { return this; } }
            bool ICollection.IsSynchronized { get { return false; } }
            void ICollection.CopyTo(Array array, int index) { ((ICollection)m_list).CopyTo(array, index); }
        }

        internal virtual void OnChildrenChanged(UIElement child, bool added) { ArrangeChildren(); Invalidate(); }

        internal bool IsChildOf(UIElement ancestor)
        {
            for (UIElement e = m_parent; e != null; e = e.m_parent) if (e == ancestor) return true;
            return false;
        }
    }

    /// <summary>A plain rectangle element (the base of the controls and of the chart legend).</summary>
    public class UIRectangle : UIElement
    {
        /// <summary>The control that hosts this element's tree.</summary>
        public Control ElementContainer { get { return Host; } }
    }

    /// <summary>An element with text: the base of the controls and of the charts.</summary>
    public class UIControl : UIRectangle
    {
        string m_text = string.Empty;
        Alignment m_textAlignment = Alignment.MiddleLeft;

        public virtual string Text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; SetAutoSizeInvalid(); if (AutoSize) ValidateAutoSize(); Invalidate(); }
        }

        public Alignment TextAlignment { get { return m_textAlignment; } set { m_textAlignment = value; Invalidate(); } }
    }
}
