/*
 * Keeps an integer within MinValue and MaxValue, drawing it as a knob whose vertical position and
 * label follow it on a panel between two images. The Value setter is the only place the number
 * changes: it repositions the knob through AdjustLocation and then raises ValueChanged. Arrow
 * keys, taps on the panel and drags of the knob all go through ChangeValue, which clamps before
 * assigning, so user input never trips the range check in Value. The MinValue and MaxValue setters
 * adjust each other and Value so that MinValue <= Value <= MaxValue always holds after a setter
 * returns. Resize stretches the panel to the control's height and places the knob again.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Renvaren.UIElements;
    using Renvaren.UIElements.Controls;

    #endregion

    public class BrightnessIndicator : UserControl
    {
        #region Fields

        /// <summary>
        /// Y of the last drag position already turned into value steps; MouseMove moves it by the
        /// pixels it has used, so leftover movement carries into the next move.
        /// </summary>
        private int _dragStartPoint;
        private ToutatisFont _font;
        private int _maxValue;
        private int _minValue;
        private int _value;
        private int _step;
        /// <summary>
        /// Pixels per value unit, worked out when the knob is pressed; it stays 0 until the first
        /// press with MinValue != MaxValue, and MouseMove ignores drags while it is 0.
        /// </summary>
        private double _dragStep;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Element tree hosted in one panel control: the two images, the track panel and the knob
        /// button, whose Location AdjustLocation sets.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIImage uiTopImage;
        private Renvaren.UIElements.UIImage uiBottomImage;
        private Renvaren.UIElements.UIPanel uiPanel;
        private Renvaren.UIElements.UIButton uiButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiTopImage = new Renvaren.UIElements.UIImage();
            this.uiBottomImage = new Renvaren.UIElements.UIImage();
            this.uiPanel = new Renvaren.UIElements.UIPanel();
            this.uiButton = new Renvaren.UIElements.UIButton();
            ((UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
            this.uiElementPanelControl.Children.Add(this.uiTopImage);
            this.uiElementPanelControl.Children.Add(this.uiBottomImage);
            this.uiElementPanelControl.Children.Add(this.uiPanel);
            this.uiElementPanelControl.Children.Add(this.uiButton);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(181, 236);
            this.uiElementPanelControl.TabIndex = 6;
            this.uiElementPanelControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uiElementPanelControl_KeyDown);
            // 
            // uiTopImage
            // 
            this.uiTopImage.ImageTransparentColor = System.Drawing.Color.White;
            this.uiTopImage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 0, 0, 0, 31, 35);
            this.uiTopImage.Name = "uiTopImage";
            // 
            // uiBottomImage
            // 
            this.uiBottomImage.ImageTransparentColor = System.Drawing.Color.White;
            this.uiBottomImage.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 200, 0, 0, 31, 36);
            this.uiBottomImage.Name = "uiBottomImage";
            this.uiBottomImage.TabIndex = 1;
            // 
            // uiPanel
            // 
            this.uiPanel.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Silver, System.Drawing.Color.Silver, System.Drawing.Color.Black, 50, 50, Renvaren.Drawing.FillDirection.ToBottom);
            this.uiPanel.BorderThickness = 1;
            this.uiPanel.EnableScroll = false;
            this.uiPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 55, 0, 36, 236);
            this.uiPanel.Name = "uiPanel";
            this.uiPanel.TabIndex = 2;
            this.uiPanel.TabStop = false;
            this.uiPanel.MouseDown += new Renvaren.UIElements.UIMouseEventHandler(this.uiPanel_MouseDown);
            // 
            // uiButton
            // 
            this.uiButton.BorderColor = System.Drawing.Color.Transparent;
            this.uiButton.BorderThickness = 0;
            this.uiButton.FocusedBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.uiButton.FocusedBackground.BorderColor = System.Drawing.Color.Transparent;
            this.uiButton.FocusedBackground.BorderThickness = 0;
            this.uiButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.uiButton.ForeColor = System.Drawing.Color.White;
            this.uiButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Top, 27, 140, 0, 0, 60, 30);
            this.uiButton.Name = "uiButton";
            this.uiButton.PressedBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.uiButton.PressedContentOffset = 0;
            this.uiButton.PressedText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.uiButton.PressedText.ForeColor = System.Drawing.Color.White;
            this.uiButton.RoundedCornerRadius = 6;
            this.uiButton.TabIndex = 3;
            this.uiButton.TabStop = false;
            this.uiButton.Text = "0";
            this.uiButton.MouseDown += new Renvaren.UIElements.UIMouseEventHandler(this.uiButton_MouseDown);
            this.uiButton.MouseMove += new Renvaren.UIElements.UIMouseEventHandler(this.uiButton_MouseMove);
            this.uiButton.MouseUp += new Renvaren.UIElements.UIMouseEventHandler(this.uiButton_MouseUp);
            // 
            // BrightnessIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "BrightnessIndicator";
            this.Size = new System.Drawing.Size(181, 236);
            this.Resize += new System.EventHandler(this.BrightnessIndicator_Resize);
            ((UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
    

        #endregion

        #region Events

        /// <summary>
        /// Notifies subscribers that the value has changed.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the top image.
        /// </summary>
        /// <value>The top image.</value>
        public Image TopImage
        {
            get { return uiTopImage.Image; }
            set { uiTopImage.Image = value; }
        }

        /// <summary>
        /// Gets or sets the bottom image.
        /// </summary>
        /// <value>The bottom image.</value>
        public Image BottomImage
        {
            get { return uiBottomImage.Image; }
            set { uiBottomImage.Image = value; }
        }

        /// <summary>
        /// Gets or sets the value step
        /// </summary>
        public int Step
        {
            get { return _step; }
            set
            {
                // Zero is allowed and makes taps and arrow keys do nothing; drags do not use Step.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Step", "Value must be greater than or equal to 0");
                }

                if (value != _step)
                {
                    _step = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (value != _maxValue)
                {
                    _maxValue = value;

                    // Pulling MinValue down first keeps the range valid, so the Value assignment
                    // below cannot throw. Example: range 0..10 with value 5, set MaxValue to -3:
                    // MinValue becomes -3, then Value becomes -3.
                    if (_maxValue < MinValue)
                    {
                        MinValue = _maxValue;
                    }

                    if (_maxValue < Value)
                    {
                        Value = _maxValue;
                    }
                    else
                    {
                        // Value is still in range, but the pixels per unit have changed, so the
                        // knob is placed again.
                        AdjustLocation(Value);    
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public int MinValue
        {
            get { return _minValue; }
            set
            {
                if (value != _minValue)
                {
                    _minValue = value;

                    // Mirror of MaxValue: raising MinValue above MaxValue drags MaxValue up with
                    // it before Value is clamped.
                    if (_minValue > MaxValue)
                    {
                        MaxValue = _minValue;
                    }

                    if (_minValue > Value)
                    {
                        Value = _minValue;
                    }
                    else
                    {
                        AdjustLocation(Value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// <exception cref="InvalidOperationException">
        /// if value is below MinValue and larger than MaxValue
        /// </exception>
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                // Out-of-range assignments throw instead of clamping; ChangeValue clamps first.
                if (value > MaxValue || value < MinValue)
                {
                    throw new InvalidOperationException("'Value' should be between 'MinValue' and 'MaxValue'");
                }

                // Assigning the current value does nothing, so ValueChanged fires only on a real
                // change, for example not when ChangeValue clamps at a limit the value already
                // holds.
                if (value != _value)
                {
                    _value = value;
                    // The knob is moved before subscribers are told, so handlers see the new
                    // position and label.
                    AdjustLocation(_value);
                    RaiseValueChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text  font
        /// </summary>
        public ToutatisFont TextFont
        {
            get { return _font; }
            set
            {
                // Setting the same font again returns early and skips looking it up through
                // FontConfiguration.
                if (_font == value)
                {
                    return;
                }

                this.uiButton.Font = FontConfiguration.GetFont(value);
                _font = value;
            }
        }


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BrightnessIndicator"/> class.
        /// </summary>
        public BrightnessIndicator()
        {
            InitializeComponent();
            // Defaults need the elements that InitializeComponent creates, because every range
            // setter calls AdjustLocation.
            DefaultValues();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Occurs after the control has been resized.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="System.EventArgs"/> that contains the event data.
        /// </param>
        private void BrightnessIndicator_Resize(object sender, EventArgs e)
        {
            uiElementPanelControl.SuspendElementLayout();

            // The track fills the control's height; the knob range below depends on it.
            uiPanel.Height = Height;
            // The bottom image sits left of the track by its own width plus the track width, with
            // its bottom edge level with the track's bottom.
            uiBottomImage.Location = new Point(uiPanel.Location.X - (uiBottomImage.Width + uiPanel.Width), uiPanel.Location.Y + uiPanel.Height - uiBottomImage.Height);
            uiTopImage.Location = new Point(uiPanel.Location.X - (uiTopImage.Width + uiPanel.Width), uiPanel.Location.Y);
            uiButton.HorizontalAlignment = HAlignment.Center;
            // The track height changed, so the knob is placed again for the same value.
            AdjustLocation(Value);

            uiElementPanelControl.ResumeElementLayout(false);
        }

        /// <summary>
        /// Occurs when a key is pressed while the control has focus.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.
        /// </param>
        private void uiElementPanelControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                    // Up raises and Down lowers the value by Step; other keys are ignored.
                    case Keys.Up:
                    ChangeValue(Step);
                    break;

                    case Keys.Down:
                    ChangeValue(-Step);
                    break;
            }
        }

        /// <summary>
        /// Occurs when the user presses the mouse button over the button element.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"> A <see cref="Renvaren.UIElements.UIMouseEventArgs"/> that contains the event data.</param>
        private void uiButton_MouseDown(object sender, UIMouseEventArgs e)
        {
            // Capture keeps move and up events coming to the knob while the finger drags past its
            // edges.
            e.TouchCapture = true;

            _dragStartPoint = e.MouseDownLocation.Y;

            if (MaxValue != MinValue)
            {
                // Example: a track 236 high and a knob 30 high leave 206 pixels for a range of
                // 0..10, so 20.6 pixels per unit.
                _dragStep = (double)(uiPanel.Height - uiButton.Height) / (double)(MaxValue - MinValue);    
            }
        }

        /// <summary>
        /// Occurs when the user moves the mouse pointer over the button element.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"> A <see cref="Renvaren.UIElements.UIMouseEventArgs"/> that contains the event data.</param>
        private void uiButton_MouseMove(object sender, UIMouseEventArgs e)
        {
            if (e.TouchCapture && _dragStep > 0)
            {
                // Moving up makes Y smaller, so the step is positive and the value rises. With
                // 20.6 pixels per unit, 45 pixels up gives 45 / 20.6 = 2.18, rounded to 2.
                var step = Convert.ToInt32((_dragStartPoint - e.ContentLocation.Y) / _dragStep);
                // Only the pixels for whole steps are used: round(2 * 20.6) = 41, so 4 pixels
                // carry over to the next move.
                _dragStartPoint = _dragStartPoint - Convert.ToInt32(step * _dragStep);
                // Large drags past a limit are clamped by ChangeValue rather than rejected.
                ChangeValue(step);    
            }
        }
        
        /// <summary>
        /// Occurs when a mouse button is released over the button element.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"> A <see cref="Renvaren.UIElements.UIMouseEventArgs"/> that contains the event data.</param>
        private void uiButton_MouseUp(object sender, UIMouseEventArgs e)
        {
            e.TouchCapture = false;
        }
        
        /// <summary>
        /// Occurs when the user presses the mouse button over the panel element. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"> A <see cref="Renvaren.UIElements.UIMouseEventArgs"/> that contains the event data.</param>
        private void uiPanel_MouseDown(object sender, UIMouseEventArgs e)
        {
            var position = e.ContentLocation;

            // A tap above the knob's top edge raises the value one Step; a tap at or below it
            // lowers the value one Step.
            if (position.Y < uiButton.Location.Y)
            {
                ChangeValue(Step);
            }
            else
            {
                ChangeValue(-Step);
            }
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Calculates the new value and changes it only if it is in the MinValue and MaxValue interval
        /// </summary>
        /// <param name="step">
        /// The step for changes
        /// </param>
        private void ChangeValue(int step)
        {
            // The sum is clamped to the nearer limit. Example: value 9, step 3, max 10 gives 10,
            // and from 1 with step -3 and min 0 it gives 0.
            if (Value + step > MaxValue)
            {
                Value = MaxValue;
            }
            else if (Value + step < MinValue)
            {
                Value = MinValue;
            }
            else
            {
                Value += step;    
            }
        }
        
        /// <summary>
        /// Sets the default values from the Toutatis project
        /// </summary>
        private void DefaultValues()
       {
            // Order matters: MaxValue is raised from 0 to 10 before Value is set to 5, or the
            // Value setter would throw. MinValue 0 equals the field's default, so it does nothing.
            MaxValue = 10;
            MinValue = 0;
            // Changes the value from 0 to 5, so ValueChanged is raised during construction, before
            // any outside handler can subscribe.
            Value = 5;
            Step = 1;
            this.uiButton.BackColor = Constants.GarlaviaBlue;
            TextFont = GraphicLibrary.ToutatisFont.Medium;
            uiButton.FocusedBackground.BorderColor = Constants.GarlaviaBlue;
            uiButton.BorderColor = Constants.GarlaviaBlue;
        }

        /// <summary>
        /// Adjusts the position of the button based on value 
        /// </summary>
        /// <param name="value">
        /// The new value
        /// </param>
        private void AdjustLocation(int value)
        {
            // The label always shows the Value property; every caller passes Value as the
            // argument, so label and position agree.
            uiButton.Text = Value.ToString(CultureInfo.InvariantCulture);

            if (MaxValue != MinValue)
            {
                // Travel is the track height less the knob height, so the knob stays fully on the
                // track at both ends.
                int height = uiPanel.Height - uiButton.Height;
                // Integer math: value 5 in 0..10 over 206 pixels gives 5 * 206 / 10 = 103.
                int indicatorLocation = Convert.ToInt32((value - MinValue) * height / (MaxValue - MinValue));

                // The lowest knob top, where MinValue is drawn; MaxValue is drawn at the track's
                // top.
                int middleLocation = uiPanel.Location.Y + height;
                // Higher values go up: value 5 sits 103 pixels above the lowest position, which is
                // the middle of the 206-pixel travel.
                uiButton.Location = new Point(uiButton.Location.X, middleLocation - indicatorLocation);
            }
            else
            {
                // An empty range has no travel, so the knob is pinned to the track's top.
                uiButton.Location = new Point(uiButton.Location.X, uiPanel.Location.Y);
            }
        }

        /// <summary>
        /// Raises the ValueChanged event.
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            // With no subscribers nothing is raised.
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }
        
		/// <summary>
		/// Whether the TopImage property should be persisted.
		/// </summary>
		/// <returns>true if the TopImage property should be persisted; false otherwise.</returns>
        private bool ShouldSerializeTopImage()
        {
            // Windows Forms design tools find this and the Reset methods by name, so an image is
            // saved only when one is set.
            return TopImage != null;
        }
 
		/// <summary>
		/// Resets the TopImage property to its default value.
		/// </summary>
        private void ResetTopImage()
        {
            TopImage = null;
        }
        
		/// <summary>
		/// Whether the BottomImage property should be persisted.
		/// </summary>
		/// <returns>true if the BottomImage property should be persisted; false otherwise.</returns>
        private bool ShouldSerializeBottomImage()
        {
            return BottomImage != null;
        }

		/// <summary>
		/// Resets the BottomImage property to its default value.
		/// </summary>
        private void ResetBottomImage()
        {
            BottomImage = null;
        }

        #endregion
    }
}
