/*
 * A one-line text (a warning) that can be animated: StartAnimation writes the text out again
 * character by character, StopAnimation shows the whole text at rest. It is an animated label of
 * the element library, as the ResultBox uses, hosted in an element panel that fills the control.
 */
#region Usings
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Label whose text can be animated.
    /// </summary>
    public class AnimatedLabel : UserControl
    {
        #region Attributes

        private const int AnimationSpeedValue = 100;

        private ToutatisTextAlignment _textAlignment;
        private UIAnimatedLabel uiAnimatedLabel;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AnimatedLabel()
        {
            InitializeComponent();
            TextAlignment = ToutatisTextAlignment.Left;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get { return uiAnimatedLabel.Text; }
            set
            {
                base.Text = value;
                uiAnimatedLabel.Text = value;
            }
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
                uiAnimatedLabel.TextAlignment = (Alignment)(int)value;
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
                uiAnimatedLabel.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                uiAnimatedLabel.BackColor = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Starts writing the text out.
        /// </summary>
        public void StartAnimation()
        {
            uiAnimatedLabel.AnimationSpeed = AnimationSpeedValue;
            uiAnimatedLabel.StartAnimation();
        }

        /// <summary>
        /// Stops the animation and shows the whole text.
        /// </summary>
        public void StopAnimation()
        {
            uiAnimatedLabel.ResetTextPosition();
        }

        #endregion Public Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiAnimatedLabel = new UIAnimatedLabel();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiAnimatedLabel
            // 
            uiAnimatedLabel.AnimationType = AnimationType.WritingText;
            uiAnimatedLabel.AutoSize = false;
            uiAnimatedLabel.Font = FontConfiguration.GetFont(ToutatisFont.Medium);
            uiAnimatedLabel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 200, 25);
            uiAnimatedLabel.Name = "uiAnimatedLabel";
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiAnimatedLabel);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(200, 25);
            // 
            // AnimatedLabel
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "AnimatedLabel";
            Size = new Size(200, 25);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
