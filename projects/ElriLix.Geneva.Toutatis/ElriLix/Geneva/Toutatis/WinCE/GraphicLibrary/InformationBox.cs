/*
 * Shows text and an optional image in a rounded, bordered label, framed by a margin drawn by the
 * surrounding element panel. Most setters forward the value to the inner label and then call
 * ResizeControl. ResizeControl either sizes the whole control to fit the label (AutoSize) or fits
 * the label inside the panel minus the margin, spreading spare space between image and text.
 * Status sets the label border to one of four colours. The control's own background is held at
 * GarlaviaTransparent, and the chosen background colour is painted by the label. The
 * ShouldSerialize and Reset methods give the designer its default values.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using System.ComponentModel;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public class InformationBox : UserControl
    {
        #region Attributes

        /// <summary>
        /// Attribute for the font of the text
        /// </summary>
        private ToutatisFont _font;

        /// <summary>
        /// Components container that Dispose releases, if one exists.
        /// </summary>
        private IContainer components;
        private Renvaren.UIElements.UILabel uiLabel;
        /// <summary>
        /// Docked to fill the control; its border acts as the margin around uiLabel.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;

        #endregion Attributes

        #region Constructor

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public InformationBox()
        {
            InitializeComponent();
            DefaultValues();
        }

        #endregion Initialization

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Gets or sets a value indicating whether the control automatically resizes to fit its content.
        /// </summary>
        public bool AutoSize
        {
            // Reflects the inner label's AutoSize setting. When it is true, ResizeControl makes
            // the whole control follow the label's size.
            get { return uiLabel.AutoSize; }
            set
            {
                uiLabel.AutoSize = value;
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
                // Writing base.Text as well keeps the control's own Text in step with what the
                // label shows.
                base.Text = value;
                uiLabel.Text = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Sets the control status.
        /// </summary>
        public InformationStatus Status
        {
            set
            {
                // Resets the control's own background each time, so the area outside the rounded
                // label stays transparent.
                base.BackColor = Constants.GarlaviaTransparent;
                switch (value)
                {
                    case InformationStatus.Normal:
                        uiLabel.BorderColor = Constants.ColorAction;
                        break;
                    case InformationStatus.Ok:
                        uiLabel.BorderColor = Constants.ColorOk;
                        break;
                    case InformationStatus.Warning:
                        uiLabel.BorderColor = Constants.ColorWarning;
                        break;
                    case InformationStatus.Error:
                        uiLabel.BorderColor = Constants.ColorError;
                        break;
                    // Any status outside the four listed values gets the same border colour as
                    // Normal.
                    default:
                        uiLabel.BorderColor = Constants.ColorAction;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color of the control.
        /// </summary>
        public Color BackColor
        {
            get { return uiLabel.BackColor; }
            set
            {
                // The colour goes to the label rather than the control, which is kept at
                // GarlaviaTransparent.
                base.BackColor = Constants.GarlaviaTransparent;
                uiLabel.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // Set on both the control and the label, so the getter (which reads base) matches
                // what is drawn.
                base.ForeColor = value;
                uiLabel.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the corner radius of the control.
        /// </summary>
        public int CornerRadius
        {
            get { return uiLabel.RoundedCornerRadius; }
            set
            {
                // Changing the corner radius, like the image, border thickness and image-text
                // relation below, changes the label's look or size, so each one calls
                // ResizeControl.
                uiLabel.RoundedCornerRadius = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the image associated with the control.
        /// </summary>
        public Image Image
        {
            get { return uiLabel.Image; }
            set
            {
                uiLabel.Image = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the border color of the control.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return uiLabel.BorderColor;
            }
            set
            {
                uiLabel.BorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the border thickness of the control.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                return uiLabel.BorderThickness;
            }
            set
            {
                uiLabel.BorderThickness = value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the relative position of image and text within the control.
        /// </summary>
        public ImageTextRelation ImageTextRelation
        {
            get { return (ImageTextRelation)uiLabel.TextImageRelation; }
            set
            {
                uiLabel.TextImageRelation = (Renvaren.UIElements.TextImageRelation)value;
                ResizeControl();
            }
        }

        /// <summary>
        /// Gets or sets the font used for the text of the UILabel.
        /// </summary>
        public ToutatisFont TextFont
        {
            get { return _font; }
            set
            {
                // Returns early for an unchanged font, so DefaultValues and repeated sets do not
                // resize for nothing.
                if (_font == value) return;
                // The font is applied to the control as well as the label, so Font on the control
                // reports what the label draws.
                base.Font = FontConfiguration.GetFont(value);
                uiLabel.Font = FontConfiguration.GetFont(value);
                ResizeControl();
                // The field is written last, after the resize; ResizeControl does not read it.
                _font = value;
            }
        }

        /// <summary>
        /// Gets or sets the margin color that appears arround the inside label
        /// </summary>
        public Color MarginColor
        {
            get { return uiElementPanelControl1.BorderColor; }
            set
            {
                // Assigns only on a real change. A colour change alone needs no resize.
                if (!value.Equals(uiElementPanelControl1.BorderColor))
                    uiElementPanelControl1.BorderColor = value;
            }
        }

        /// <summary>
        /// Width of the panel border. ResizeControl subtracts it twice from each dimension to size
        /// the label inside the margin.
        /// </summary>
        public int MarginThickness
        {
            get { return uiElementPanelControl1.BorderThickness; }
            set
            {
                if (!value.Equals(uiElementPanelControl1.BorderThickness))
                {
                    uiElementPanelControl1.BorderThickness = value;
                    // Resizes after a thickness change, because the room left for the label has
                    // changed.
                    ResizeControl();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region Events

        /// <summary>
        /// Fired when the size of the control changes
        /// </summary>
        /// <param name="sender"> object that fires the even</param>
        /// <param name="e">Event Arguments</param>
        private void UserInformationBox_Resize(object sender, EventArgs e)
        {
            // Skipped in AutoSize mode. There, ResizeControl itself sets the control's Size, and
            // reacting to that change would resize the label again.
            if (!uiLabel.Size.Equals(Size) && !AutoSize)
            {
                ResizeControl();
            }
        }
        #endregion Events

        /// <summary>
        /// Method to define the default values
        /// </summary>
        private void DefaultValues()
        {
            // Element layout stays suspended while the default font is applied, so only the single
            // ResizeControl it triggers refreshes the panel.
            uiElementPanelControl1.SuspendElementLayout();
            TextFont = ToutatisFont.Large;
            uiElementPanelControl1.ResumeElementLayout(false);
        }

        /// <summary>
        /// Method used to Resize the control to fit all the content
        /// </summary>
        private void ResizeControl()
        {
            // Spacing starts at zero so the label's DesiredSize, read below, is not inflated by a
            // previous spacing.
            uiLabel.TextImageSpacing = 0;
            if (AutoSize)
            {
                // In AutoSize mode the control takes the label's current size plus the margin on
                // every side.
                Size = new Size(uiLabel.Width + MarginThickness*2, uiLabel.Height + MarginThickness*2);
            }
            else
            {
                // The label fills the panel minus the margin on every side. For example, a 200 by
                // 100 panel with a margin of 10 gives a 180 by 80 label.
                uiLabel.Size = new Size(uiElementPanelControl1.Width - MarginThickness*2, uiElementPanelControl1.Height - MarginThickness*2);

                // When image and text are stacked, the spare height is shared out; for
                // side-by-side relations the spare width is used.
                if (uiLabel.TextImageRelation == Renvaren.UIElements.TextImageRelation.ImageAboveText || uiLabel.TextImageRelation == Renvaren.UIElements.TextImageRelation.TextAboveImage)
                {
                    // A third of the spare height becomes the gap. For example, a label 80 high
                    // whose content needs 50 gets a spacing of 10 (integer division).
                    uiLabel.TextImageSpacing = (uiLabel.Height - uiLabel.DesiredSize.Height)/3;
                }
                else
                {
                    uiLabel.TextImageSpacing = (uiLabel.Width - uiLabel.DesiredSize.Width)/3;
                }
            }
            // Re-applies stretch in both directions so the label fills its slot in the panel.
            uiLabel.Layout = new ElementLayout {HorizontalAlignment = HAlignment.Stretch, VerticalAlignment = VAlignment.Stretch};
            // Forces a redraw so the new size and spacing show at once.
            uiElementPanelControl1.Refresh();
        }

        #region DefaultValues

        /// <summary>
        /// When the BorderColor change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the borderColor is different to the default value
        /// False: When the borderColor is equal to the default value
        /// </returns>
        private bool ShouldSerializeBorderColor()
        {
            // The designer writes BorderColor only when it differs from GarlaviaBlue, and
            // ResetBorderColor restores that colour.
            return (BorderColor != Constants.GarlaviaBlue);
        }

        /// <summary>
        /// When the BorderColor change, Reset the value
        /// </summary>
        private void ResetBorderColor()
        {
            BorderColor = Constants.GarlaviaBlue;
        }

        /// <summary>
        /// When the BackColor change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the backColor is different to the default value
        /// False: When the backColor is equal to the default value
        /// </returns>
        private bool ShouldSerializeBackColor()
        {
            // The compared value comes from the label, through this class's BackColor property.
            return BackColor != Constants.GarlaviaTransparent;
        }

        /// <summary>
        /// When the BackColor change, Reset the value.
        /// </summary>
        private void ResetBackColor()
        {
            BackColor = Constants.GarlaviaTransparent;
        }

        /// <summary>
        /// When the ForeColor change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the foreColor is different to the default value
        /// False: When the foreColor is equal to the default value
        /// </returns>
        private bool ShouldSerializeForeColor()
        {
            // The designer writes ForeColor only when it differs from GarlaviaBlack.
            return ForeColor != Constants.GarlaviaBlack;
        }

        /// <summary>
        /// When the ForeColor change, Reset the value.
        /// </summary>
        private void ResetForeColor()
        {
            ForeColor = Constants.GarlaviaBlack;
        }

        /// <summary>
        /// When the Image change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the image is different to the default value
        /// False: When the image is equal to the default value
        /// </returns>
        private bool ShouldSerializeImage()
        {
            // An image is serialized only when one is set; resetting clears it.
            return (Image != null);
        }

        /// <summary>
        /// When the Image change, Reset the value.
        /// </summary>
        private void ResetImage()
        {
            Image = null;
        }

        /// <summary>
        /// The designer writes MarginColor only when it differs from GarlaviaWhite, the panel's
        /// designer colour.
        /// </summary>
        private bool ShouldSerializeMarginColor()
        {
            return MarginColor != Constants.GarlaviaWhite;
        }

        private void ResetMarginColor()
        {
            MarginColor = Constants.GarlaviaWhite;
        }
        #endregion DefaultValues
        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not when the finalizer runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiLabel = new Renvaren.UIElements.UILabel();
            uiElementPanelControl1 = new Renvaren.UIElements.Controls.UIElementPanelControl();
            uiElementPanelControl1.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiLabel
            // 
            uiLabel.AutoSize = false;
            uiLabel.BorderColor = Color.FromArgb(0, 102, 204);
            uiLabel.BorderThickness = 2;
            uiLabel.ImageTransparentColor = Color.White;
            uiLabel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 180, 80);
            uiLabel.Name = "uiLabel";
            uiLabel.RoundedCornerRadius = 16;
            uiLabel.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            uiLabel.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageAboveText;
            uiLabel.WordWrap = true;
            // 
            // uiElementPanelControl1
            // 
            uiElementPanelControl1.BackColor = Color.Transparent;
            uiElementPanelControl1.BorderColor = Color.White;
            uiElementPanelControl1.BorderThickness = 10;
            uiElementPanelControl1.Children.Add(uiLabel);
            uiElementPanelControl1.Dock = DockStyle.Fill;
            uiElementPanelControl1.Name = "uiElementPanelControl1";
            uiElementPanelControl1.Size = new Size(200, 100);
            // 
            // InformationBox
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl1);
            Name = "InformationBox";
            Size = new Size(200, 100);
            Resize += new EventHandler(UserInformationBox_Resize);
            uiElementPanelControl1.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
