/*
 * A read-only text panel with a vertical scroll bar (the information screen). The text can be
 * scrolled only when IsScrollable is set; with IsPageScroll the up and down keys move by a page.
 * Parts of the text can be shown in another font by selecting them (SelectionStart,
 * SelectionLength) and setting SelectionFont. Every key pressed in it is also raised as
 * KeyDownScrollablePanel, so the screen keeps its key navigation.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Read-only scrollable text panel.
    /// </summary>
    public class ScrollablePanel : UserControl
    {
        #region Attributes

        private ToutatisFont _font;
        private ToutatisFont _selectionFont;
        private bool _isScrollable;
        private ScrollBars _scrollBars;
        private RichTextBox richTextBox;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ScrollablePanel()
        {
            InitializeComponent();
            _font = ToutatisFont.Small;
            TextFont = ToutatisFont.Medium;
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised for each key pressed in the panel.
        /// </summary>
        public event EventHandler<KeyEventArgs> KeyDownScrollablePanel;

        #endregion Events

        #region Public Properties

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string PanelText
        {
            get { return richTextBox.Text; }
            set { richTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the font of the text.
        /// </summary>
        public ToutatisFont TextFont
        {
            get { return _font; }
            set
            {
                if (_font == value) return;
                _font = value;
                richTextBox.Font = FontConfiguration.GetFont(value);
            }
        }

        /// <summary>
        /// Gets or sets the font of the selected part of the text.
        /// </summary>
        public ToutatisFont SelectionFont
        {
            get { return _selectionFont; }
            set
            {
                _selectionFont = value;
                richTextBox.SelectionFont = FontConfiguration.GetFont(value);
            }
        }

        /// <summary>
        /// Gets or sets the start of the selection.
        /// </summary>
        public int SelectionStart
        {
            get { return richTextBox.SelectionStart; }
            set { richTextBox.SelectionStart = value; }
        }

        /// <summary>
        /// Gets or sets the length of the selection.
        /// </summary>
        public int SelectionLength
        {
            get { return richTextBox.SelectionLength; }
            set { richTextBox.SelectionLength = value; }
        }

        /// <summary>
        /// Gets or sets the scroll bars shown while the text is scrollable.
        /// </summary>
        public ScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set
            {
                _scrollBars = value;
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text can be scrolled.
        /// </summary>
        public bool IsScrollable
        {
            get { return _isScrollable; }
            set
            {
                _isScrollable = value;
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the up and down keys scroll by a page.
        /// </summary>
        public bool IsPageScroll { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether long lines are broken.
        /// </summary>
        public bool WordWrap
        {
            get { return richTextBox.WordWrap; }
            set { richTextBox.WordWrap = value; }
        }

        #endregion Public Properties

        #region Private Methods

        private void UpdateScrollBars()
        {
            // Both enumerations number None 0, Horizontal 1, Vertical 2 and Both 3.
            richTextBox.ScrollBars = _isScrollable ? (RichTextBoxScrollBars)(int)_scrollBars : RichTextBoxScrollBars.None;
        }

        /// <summary>
        /// Moves the caret a page down (the last visible line becomes the first) or up, and
        /// scrolls it into view.
        /// </summary>
        private void ScrollPage(bool down)
        {
            int firstVisible = richTextBox.GetCharIndexFromPosition(new Point(1, 1));
            int target;
            if (down)
            {
                target = richTextBox.GetCharIndexFromPosition(new Point(1, richTextBox.ClientSize.Height - 1));

                // From the end, scrolling back to the caret brings the target line to the top.
                richTextBox.Select(richTextBox.TextLength, 0);
                richTextBox.ScrollToCaret();
            }
            else
            {
                int linesPerPage = Math.Max(1, richTextBox.ClientSize.Height / richTextBox.Font.Height);
                int firstLine = richTextBox.GetLineFromCharIndex(firstVisible);
                target = richTextBox.GetFirstCharIndexFromLine(Math.Max(0, firstLine - linesPerPage));
            }

            richTextBox.Select(Math.Max(0, target), 0);
            richTextBox.ScrollToCaret();
        }

        private void RichTextBoxKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (!_isScrollable && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                e.Handled = true;
            }
            else if (IsPageScroll && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                ScrollPage(e.KeyCode == Keys.Down);
                e.Handled = true;
            }

            var handler = KeyDownScrollablePanel;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            richTextBox = new RichTextBox();
            SuspendLayout();
            // 
            // richTextBox
            // 
            richTextBox.BackColor = Color.White;
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.Name = "richTextBox";
            richTextBox.ReadOnly = true;
            richTextBox.ScrollBars = RichTextBoxScrollBars.None;
            richTextBox.KeyDown += RichTextBoxKeyDownHandler;
            // 
            // ScrollablePanel
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(richTextBox);
            Name = "ScrollablePanel";
            Size = new Size(600, 300);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
