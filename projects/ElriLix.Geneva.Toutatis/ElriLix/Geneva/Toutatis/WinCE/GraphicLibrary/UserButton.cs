/*
 * A tile of the menu screens: a library image above a text, drawn by a button of the element
 * library that fills the control. The image is the library image "Images.Buttons.<name>" of the
 * chosen ToutatisImage. The tile shows a blue frame while it holds the focus, and looks disabled
 * when it is disabled.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Toutatis.LibImage;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Tile button with an image and a text.
    /// </summary>
    public class UserButton : UserControl
    {
        #region Attributes

        private const int FocusFrameThickness = 3;

        private ToutatisImage _image;
        private ToutatisFont _font;
        private UIButton uiButton;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UserButton()
        {
            InitializeComponent();
            TextFont = ToutatisFont.Medium;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the image shown above the text.
        /// </summary>
        public ToutatisImage Image
        {
            get { return _image; }
            set
            {
                _image = value;
                uiButton.Image = value == ToutatisImage.None ? null : LibraryImageManager.GetImage("Images.Buttons." + value);
                uiElementPanelControl.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public override string Text
        {
            get { return uiButton.Text; }
            set
            {
                base.Text = value;
                uiButton.Text = value;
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
                _font = value;
                base.Font = FontConfiguration.GetFont(value);
                uiButton.Font = FontConfiguration.GetFont(value);
            }
        }

        /// <summary>
        /// Gets or sets the space between the image and the text.
        /// </summary>
        public int TextImageSpacing
        {
            get { return uiButton.TextImageSpacing; }
            set { uiButton.TextImageSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the background color of the tile.
        /// </summary>
        public override Color BackColor
        {
            get { return uiButton.BackColor; }
            set
            {
                base.BackColor = value;
                uiButton.BackColor = value;
            }
        }

        #endregion Public Properties

        #region Private Methods

        protected override void OnEnabledChanged(EventArgs e)
        {
            uiButton.Enabled = Enabled;
            base.OnEnabledChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            uiButton.BorderColor = Constants.GarlaviaBlue;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            uiButton.BorderColor = Constants.GarlaviaTransparent;
            base.OnLeave(e);
        }

        /// <summary>
        /// A tap on the button that fills the tile is a tap on the tile.
        /// </summary>
        private void UiButtonClickHandler(object sender, UIMouseEventArgs e)
        {
            OnClick(EventArgs.Empty);
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiButton = new UIButton();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiButton
            // 
            uiButton.BackColor = Color.Transparent;
            uiButton.BorderColor = Color.Transparent;
            uiButton.BorderThickness = FocusFrameThickness;
            uiButton.ForeColor = Color.Black;
            uiButton.ImageTransparentColor = Constants.ImageTransparentColor;
            uiButton.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 120, 120);
            uiButton.Name = "uiButton";
            uiButton.RoundedCornerRadius = Constants.ListElementCornerRadius;
            uiButton.TextAlignment = Alignment.MiddleCenter;
            uiButton.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageAboveText;
            uiButton.WordWrap = true;
            uiButton.Click += UiButtonClickHandler;
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiButton);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(120, 120);
            // 
            // UserButton
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            base.BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "UserButton";
            Size = new Size(120, 120);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
