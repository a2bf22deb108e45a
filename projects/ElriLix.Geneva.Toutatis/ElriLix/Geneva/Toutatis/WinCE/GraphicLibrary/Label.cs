/*
 * Shows a text in a rounded, bordered label of the element library, hosted in an element panel
 * that fills the control. The setters forward to the inner label; a negative border thickness
 * means no border. With AutoSize the control takes the size that the text needs, otherwise the
 * label stretches over the whole control. A click anywhere on it is raised as the control's Click.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Text label of the Toutatis screens.
    /// </summary>
    public class Label : UserControl
    {
        #region Attributes

        private ToutatisFont _font;
        private ToutatisTextAlignment _textAlignment;
        private int _borderThickness;
        private bool _autoSize;
        private UILabel uiLabel;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Label()
        {
            InitializeComponent();
            TextFont = ToutatisFont.Medium;
            TextAlignment = ToutatisTextAlignment.Left;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the control takes the size of its text.
        /// </summary>
        public override bool AutoSize
        {
            get { return _autoSize; }
            set
            {
                _autoSize = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get { return uiLabel.Text; }
            set
            {
                base.Text = value;
                uiLabel.Text = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the background color of the label.
        /// </summary>
        public override Color BackColor
        {
            get { return uiLabel.BackColor; }
            set
            {
                base.BackColor = value;
                uiLabel.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                uiLabel.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public Color BorderColor
        {
            get { return uiLabel.BorderColor; }
            set { uiLabel.BorderColor = value; }
        }

        /// <summary>
        /// Gets or sets the border thickness; zero or less draws no border.
        /// </summary>
        public int BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                _borderThickness = value;
                uiLabel.BorderThickness = Math.Max(0, value);
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the radius of the rounded corners.
        /// </summary>
        public int CornerRadius
        {
            get { return uiLabel.RoundedCornerRadius; }
            set { uiLabel.RoundedCornerRadius = value; }
        }

        /// <summary>
        /// Gets or sets the alignment of the text; the text is centred vertically.
        /// </summary>
        public ToutatisTextAlignment TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                // Both enumerations number left 2, right 1 and centre 0 on the middle row.
                uiLabel.TextAlignment = (Alignment)(int)value;
            }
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
                base.Font = FontConfiguration.GetFont(value);
                uiLabel.Font = FontConfiguration.GetFont(value);
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether long text is broken into lines.
        /// </summary>
        public bool WordWrap
        {
            get { return uiLabel.WordWrap; }
            set
            {
                uiLabel.WordWrap = value;
                ResizeControl();
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// The label follows the control's enabled state, so a disabled label looks disabled.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            uiLabel.Enabled = Enabled;
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// With AutoSize the control takes the label's size for its text; otherwise the label
        /// fills the control.
        /// </summary>
        private void ResizeControl()
        {
            if (uiLabel == null)
            {
                return;
            }

            if (_autoSize)
            {
                Size size = uiLabel.MeasureString(Text).ToSize();
                int border = 2 * Math.Max(0, _borderThickness);
                Size = new Size(size.Width + border + 2, size.Height + border + 2);
            }

            uiLabel.Layout = new ElementLayout { HorizontalAlignment = HAlignment.Stretch, VerticalAlignment = VAlignment.Stretch };
            uiElementPanelControl.Refresh();
        }

        private void PanelClickHandler(object sender, EventArgs e)
        {
            OnClick(e);
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiLabel = new UILabel();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiLabel
            // 
            uiLabel.AutoSize = false;
            uiLabel.BorderThickness = 0;
            uiLabel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 100, 25);
            uiLabel.Name = "uiLabel";
            uiLabel.ForeColor = Color.Black;
            uiLabel.BackColor = Color.Transparent;
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiLabel);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(100, 25);
            uiElementPanelControl.Click += PanelClickHandler;
            // 
            // Label
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            base.BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "Label";
            Size = new Size(100, 25);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
