/*
 * A selector control that keeps one selected direction among four arrows, reached by tapping an
 * arrow image or pressing an arrow key, and both paths go through the ActionInProgress setter. The
 * setter rejects directions whose normal image is null, swaps the old arrow back to its normal
 * image and the new one to its focused image, stores the value and then raises ActionChanged. Each
 * arrow has two images: the normal one is held in a private field and shown at once, and the
 * focused one is only stored until it is selected. The defaults come from embedded PNG resources
 * loaded in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public partial class MagicTriangle : UserControl
    {
        /// <summary>
        /// Raised only when the selected direction really changes; plain EventArgs carry no detail,
        /// so handlers read ActionInProgress from the sender.
        /// </summary>
        public event EventHandler ActionChanged;

        private ActionInProgressType _actionInProgress;

        /// <summary>
        /// Selecting the direction that is already selected does nothing and raises no event.
        /// </summary>
        public ActionInProgressType ActionInProgress 
        {
            get { return _actionInProgress; }
            set
            {
                if (value != _actionInProgress)
                {
                    Boolean proceed = true;
                    // Only the four arrow directions are checked; any other value, such as None,
                    // always passes and clears the highlight.
                    switch (value)
                    {
                        case ActionInProgressType.Top:
                            // A direction whose normal image is null cannot be selected, so the
                            // selection stays where it was and no event is raised; the focused
                            // image is not checked.
                            if (UpImage == null)
                                proceed = false;
                            break;
                        case ActionInProgressType.Bottom:
                            if (DownImage == null)
                                proceed = false;
                            break;
                        case ActionInProgressType.Right:
                            if (RightImage == null)
                                proceed = false;
                            break;
                        case ActionInProgressType.Left:
                            if (LeftImage == null)
                                proceed = false;
                            break;
                    }
                    if (proceed)
                    {
                        // Runs before the field is overwritten, because UpdateImages needs the old
                        // value to restore that arrow's normal image.
                        UpdateImages(_actionInProgress, value);
                        _actionInProgress = value;
                        // Raised after the field is set, so handlers already see the new value.
                        RaiseActionChangedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// The captions are kept only in the labels, with no backing field.
        /// </summary>
        public string UpText { set { lblUp.Text = value; } get { return lblUp.Text; } }
        public string RightText { set { lblRight.Text = value; } get { return lblRight.Text; } }
        public string DownText { set { lblDown.Text = value; } get { return lblDown.Text; } }
        public string LeftText { set { lblLeft.Text = value; } get { return lblLeft.Text; } }

        /// <summary>
        /// Each normal-image setter also shows the image at once, even on the arrow that is
        /// selected, so its focused image is covered until the selection moves.
        /// </summary>
        public Image UpImage { get { return _upImage; } set { _upImage = value; uiImageUp.Image = _upImage; } }
        /// <summary>
        /// Stored only; it appears on screen when UpdateImages selects this arrow.
        /// </summary>
        public Image UpFocusedImage { get; set; }
        public Image DownImage { get { return _downImage; } set { _downImage = value; uiImageDown.Image = _downImage; } }
        public Image DownFocusedImage { get; set; }
        public Image LeftImage { get { return _leftImage; } set { _leftImage = value; uiImageLeft.Image = _leftImage; } }
        public Image LeftFocusedImage { get; set; }
        public Image RightImage { get { return _rightImage; } set { _rightImage = value; uiImageRight.Image = _rightImage; } }
        public Image RightFocusedImage { get; set; }

        /// <summary>
        /// These fields let UpdateImages put an arrow back to its normal look after it loses the
        /// selection.
        /// </summary>
        private Image _upImage;
        private Image _downImage;
        private Image _rightImage;
        private Image _leftImage;

        private ToutatisFont _font;

        public ToutatisFont TextFont
        {
            set
            {
                // Setting the same font again is skipped; otherwise all four labels get the font
                // that FontConfiguration maps from the value.
                if (_font != value)
                {
                    lblUp.Font = FontConfiguration.GetFont(value);
                    lblDown.Font = FontConfiguration.GetFont(value);
                    lblRight.Font = FontConfiguration.GetFont(value);
                    lblLeft.Font = FontConfiguration.GetFont(value);
                    _font = value;
                }
            }
            get { return _font; }
        }

        public MagicTriangle()
        {
            // InitializeComponent must run first, because DefaultValues writes to the image and
            // label elements it creates.
            InitializeComponent();
            DefaultValues();
        }

        private void MagicTriangle_Resize(object sender, EventArgs e)
        {
            // Copies the control's size to the grid panel; the check skips a layout pass when the
            // sizes already match.
            if (!uiGridPanel.Size.Equals(Size))
            {
                uiElementPanelControl.SuspendElementLayout();
                uiGridPanel.Size = Size;
                uiElementPanelControl.ResumeElementLayout(false);
            }
        }

        private void uiElementPanelControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys other than the four arrow keys are ignored.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    ActionInProgress = ActionInProgressType.Top;
                    break;
                case Keys.Left:
                    ActionInProgress = ActionInProgressType.Left;
                    break;
                case Keys.Down:
                    ActionInProgress = ActionInProgressType.Bottom;
                    break;
                case Keys.Right:
                    ActionInProgress = ActionInProgressType.Right;
                    break;
            }
        }
        /// <summary>
        /// Each click handler sets the same property as the matching arrow key, so tap and key
        /// input behave the same.
        /// </summary>
        private void uiImageRight_Click(object sender, UIMouseEventArgs e)
        {
            ActionInProgress = ActionInProgressType.Right;
        }

        private void uiImageDown_Click(object sender, UIMouseEventArgs e)
        {
            ActionInProgress = ActionInProgressType.Bottom;
        }

        private void uiImageLeft_Click(object sender, UIMouseEventArgs e)
        {
            ActionInProgress = ActionInProgressType.Left;
        }

        private void uiImageUp_Click(object sender, UIMouseEventArgs e)
        {
            ActionInProgress = ActionInProgressType.Top;
        }

        /// <summary>
        /// Restores the old arrow, then highlights the new one. For example, going from Top to Left
        /// gives uiImageUp its UpImage and uiImageLeft its LeftFocusedImage. A value that matches
        /// no case changes nothing in that switch, so moving to None only restores the old arrow.
        /// </summary>
        private void UpdateImages(ActionInProgressType oldValue, ActionInProgressType newValue)
        {
            switch (oldValue)
            {
                case ActionInProgressType.Top:
                    uiImageUp.Image = UpImage;
                    break;
                case ActionInProgressType.Left:
                    uiImageLeft.Image = LeftImage;
                    break;
                case ActionInProgressType.Bottom:
                    uiImageDown.Image = DownImage;
                    break;
                case ActionInProgressType.Right:
                    uiImageRight.Image = RightImage;
                    break;
            }
            switch (newValue)
            {
                case ActionInProgressType.Top:
                    uiImageUp.Image = UpFocusedImage;
                    break;
                case ActionInProgressType.Left:
                    uiImageLeft.Image = LeftFocusedImage;
                    break;
                case ActionInProgressType.Bottom:
                    uiImageDown.Image = DownFocusedImage;
                    break;
                case ActionInProgressType.Right:
                    uiImageRight.Image = RightFocusedImage;
                    break;
            }
        }

        private void RaiseActionChangedEvent()
        {
            // The null check stops a call when no handler is attached.
            if (ActionChanged != null)
                ActionChanged(this, new EventArgs());
        }

        private void DefaultValues()
        {
            // The normal images must be set before any selection, because the setter refuses a
            // direction whose normal image is null.
            UpImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Image.png");
            UpFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Focused.Image.png");
            DownImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Image.png");
            DownFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Focused.Image.png");
            LeftImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Image.png");
            LeftFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Focused.Image.png");
            RightImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Image.png");
            RightFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Focused.Image.png");
            // Default values
            ActionInProgress = ActionInProgressType.None;
            TextFont = ToutatisFont.Medium;
        }

        private static Bitmap GetImageBitmap(String name)
        {
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The name must match the embedded resource name exactly, including its namespace
            // prefix. No image file comes with the code, so a missing one is a blank placeholder.
            var stream = assembly.GetManifestResourceStream(name);
            return stream != null ? new Bitmap(stream) : new Bitmap(Constants.AdornmentSize, Constants.AdornmentSize);
        }

        /// <summary>
        /// The Windows Forms designer finds these ShouldSerialize and Reset pairs by name for each
        /// image property. A property is saved whenever it is not null, so the default images are
        /// written too, and Reset reloads the embedded default for that property.
        /// </summary>
        private bool ShouldSerializeUpImage()
        {
            return UpImage != null;
        }
        private void ResetUpImage()
        {
            UpImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Image.png");
        }
        private bool ShouldSerializeUpFocusedImage()
        {
            return UpFocusedImage != null;
        }
        private void ResetUpFocusedImage()
        {
            UpFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Focused.Image.png");
        }
        private bool ShouldSerializeDownImage()
        {
            return DownImage != null;
        }
        private void ResetDownImage()
        {
            DownImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Image.png"); ;
        }
        private bool ShouldSerializeDownFocusedImage()
        {
            return DownFocusedImage != null;
        }
        private void ResetDownFocusedImage()
        {
            DownFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Focused.Image.png");
        }
        private bool ShouldSerializeLeftImage()
        {
            return LeftImage != null;
        }
        private void ResetLeftImage()
        {
            LeftImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Image.png");
        }
        private bool ShouldSerializeLeftFocusedImage()
        {
            return LeftFocusedImage != null;
        }
        private void ResetLeftFocusedImage()
        {
            LeftFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Focused.Image.png");
        }
        private bool ShouldSerializeRightImage()
        {
            return RightImage != null;
        }
        private void ResetRightImage()
        {
            RightImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Image.png");
        }
        private bool ShouldSerializeRightFocusedImage()
        {
            return RightFocusedImage != null;
        }
        private void ResetRightFocusedImage()
        {
            RightFocusedImage = GetImageBitmap("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Focused.Image.png");
        }
    }
}
