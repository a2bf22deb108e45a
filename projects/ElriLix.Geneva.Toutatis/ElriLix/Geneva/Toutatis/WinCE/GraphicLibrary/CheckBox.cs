/*
 * Presents a labelled check box built from a Renvaren UICheckBox hosted in a panel that fills the
 * control, with two optional arrow buttons at its right edge. The inner UICheckBox holds the
 * checked state and the text, the wrapper's properties read and write it, and the wrapper's
 * CheckedChanged event relays the inner one. Left or Right keys and either arrow button invert the
 * state. Focus events swap colours, switch between the TextFont and TextFontFocused fonts, and set
 * the flag behind Focused. Resize stretches the check box and pins the arrows to the right edge.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public class CheckBox : UserControl
    {
        #region Private attributes
        private IContainer components;
        private UICheckBox uiCheckBox;
        private UIElementPanelControl uiElementPanelControl1;
        private UISpinButton spbCheck;
        private UISpinButton spbUncheck;
        /// <summary>
        /// Arrows start hidden. ShowArrows and Enabled both decide whether they are visible.
        /// </summary>
        bool _showArrows = false;
        ToutatisFont _font;
        ToutatisFont _selectedFont;
        #endregion

        #region Constructor methods
        /// <summary>
        /// Defaults run after InitializeComponent because they set fonts and colours on the child
        /// elements it creates.
        /// </summary>
        public CheckBox()
        {
            InitializeComponent();
            InitializeDefaultValues();
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckBox));
            this.uiCheckBox = new UICheckBox();
            this.uiElementPanelControl1 = new UIElementPanelControl();
            this.spbUncheck = new UISpinButton();
            this.spbCheck = new UISpinButton();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiCheckBox
            // 
            this.uiCheckBox.AutoSize = false;
            this.uiCheckBox.BorderColor = Color.Transparent;
            this.uiCheckBox.CheckedBoxImage = (Bitmap)resources.GetObject("uiCheckBox.CheckedBoxImage");
            this.uiCheckBox.DisabledBackground.BorderColor = Color.Transparent;
            this.uiCheckBox.DisabledBackground.BorderThickness = 0;
            this.uiCheckBox.DisabledCheckBoxImage = (Bitmap)resources.GetObject("uiCheckBox.DisabledCheckBoxImage");
            this.uiCheckBox.FocusedBackground.BackColor = Color.FromArgb(0, 102, 204);
            this.uiCheckBox.FocusedBackground.BorderColor = Color.Transparent;
            this.uiCheckBox.FocusedBackground.BorderThickness = 0;
            this.uiCheckBox.FocusedText.ForeColor = Color.White;
            this.uiCheckBox.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.uiCheckBox.ForeColor = Color.Black;
            this.uiCheckBox.IndeterminatedCheckBoxImage = (Bitmap)resources.GetObject("uiCheckBox.IndeterminatedCheckBoxImage");
            this.uiCheckBox.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 540, 40);
            this.uiCheckBox.Name = "uiCheckBox";
            this.uiCheckBox.Padding = new Thickness(8);
            this.uiCheckBox.RoundedCornerRadius = 10;
            this.uiCheckBox.TextPadding = new Thickness(10, 0, 0, 0);
            this.uiCheckBox.UncheckedBoxImage = (Bitmap)resources.GetObject("uiCheckBox.UncheckedBoxImage");
            this.uiCheckBox.WordWrap = false;
            this.uiCheckBox.GotFocus += new EventHandler(this.CheckBox_GotFocus);
            this.uiCheckBox.CheckedChanged += new EventHandler(this.uiCheckBox_CheckedChanged);
            this.uiCheckBox.KeyDown += new KeyEventHandler(this.CheckBox_KeyDown);
            this.uiCheckBox.LostFocus += new EventHandler(this.CheckBox_LostFocus);
            // 
            // uiElementPanelControl1
            // 
            this.uiElementPanelControl1.BackColor = Color.Transparent;
            this.uiElementPanelControl1.BorderColor = Color.Transparent;
            this.uiElementPanelControl1.Children.Add(this.uiCheckBox);
            this.uiElementPanelControl1.Children.Add(this.spbUncheck);
            this.uiElementPanelControl1.Children.Add(this.spbCheck);
            this.uiElementPanelControl1.DisabledBackground.BorderColor = Color.Transparent;
            this.uiElementPanelControl1.Dock = DockStyle.Fill;
            this.uiElementPanelControl1.FocusedBackground.BorderColor = Color.Transparent;
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Size = new Size(540, 40);
            // 
            // spbUncheck
            // 
            this.spbUncheck.AdornmentSize = 14;
            this.spbUncheck.AdornmentType = AdornmentType.LeftArrow;
            this.spbUncheck.BackColor = Color.Transparent;
            this.spbUncheck.BorderColor = Color.Transparent;
            this.spbUncheck.BorderThickness = 0;
            this.spbUncheck.DisabledBackground.BorderColor = Color.Transparent;
            this.spbUncheck.DisabledText.ForeColor = SystemColors.Window;
            this.spbUncheck.ForeColor = SystemColors.Window;
            this.spbUncheck.IsFocusable = false;
            this.spbUncheck.Layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, 500, 0, 0, 0, 20, 40);
            this.spbUncheck.Name = "spbUncheck";
            this.spbUncheck.PressedBackground.BackColor = Color.Transparent;
            this.spbUncheck.PressedText.ForeColor = Color.Black;
            this.spbUncheck.TabIndex = 2;
            this.spbUncheck.Text = "uiSpinButton2";
            this.spbUncheck.Visible = false;
            this.spbUncheck.SpinChanged += new UISpinChangedEventHandler(this.spbUncheck_SpinChanged);
            // 
            // spbCheck
            // 
            this.spbCheck.AdornmentSize = 14;
            this.spbCheck.BackColor = Color.Transparent;
            this.spbCheck.BorderColor = Color.Transparent;
            this.spbCheck.BorderThickness = 0;
            this.spbCheck.DisabledBackground.BorderColor = Color.Transparent;
            this.spbCheck.DisabledText.ForeColor = SystemColors.Window;
            this.spbCheck.ForeColor = SystemColors.Window;
            this.spbCheck.IsFocusable = false;
            this.spbCheck.Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 520, 0, 0, 0, 20, 40);
            this.spbCheck.Name = "spbCheck";
            this.spbCheck.PressedBackground.BackColor = Color.Transparent;
            this.spbCheck.PressedText.ForeColor = Color.Black;
            this.spbCheck.TabIndex = 1;
            this.spbCheck.Text = "uiSpinButton1";
            this.spbCheck.Visible = false;
            this.spbCheck.SpinChanged += new UISpinChangedEventHandler(this.spbCheck_SpinChanged);
            // 
            // CheckBox
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "CheckBox";
            this.Size = new Size(540, 40);
            this.Resize += new EventHandler(this.CheckBox_Resize);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public methods
        public override String Text
        {
            get
            {
                return uiCheckBox.Text;
            }
            set
            {
                // A null value is ignored, so the previous text stays.
                if (value != null) uiCheckBox.Text = value;
            }
        }

        /// <summary>
        /// Declared without override, so only calls made through a CheckBox reference reach this
        /// setter and update the arrows.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                // Arrows show only when the control is enabled and ShowArrows is true, so
                // disabling always hides them.
                this.spbUncheck.Visible = this.spbCheck.Visible = value && this.ShowArrows;
            }
        }

        public bool ShowArrows
        {
            get
            {
                return _showArrows;
            }
            set
            {
                if (_showArrows != value)
                {
                    _showArrows = value;
                    if (this.ShowArrows && this.Enabled)
                    {
                        this.spbCheck.Visible = true;
                        this.spbUncheck.Visible = true;
                    }
                    else
                    {
                        this.spbCheck.Visible = false;
                        this.spbUncheck.Visible = false;
                    }
                    // Relayout so the check box reflects the arrows being shown or hidden.
                    this.uiCheckBox.UpdateLayout();
                }
            }
        }

        public bool Checked
        {
            get
            {
                return uiCheckBox.Checked;
            }
            set
            {
                // Assigning the current value does nothing, and this setter then raises no event.
                if (uiCheckBox.Checked != value)
                {
                    // The inner check box raises its own CheckedChanged, which is relayed.
                    uiCheckBox.Checked = value;
                }
            }
        }

        public void SetFocus()
        {
            // Focuses the hosting panel rather than the inner check box element.
            uiElementPanelControl1.Focus();
        }

        /// <summary>
        /// Set and cleared only by the inner check box's focus handlers, so Focused reports that
        /// element's focus, not the control's own.
        /// </summary>
        bool _isFocused = false;
        public override bool Focused
        {
            get
            {
                return _isFocused;
            }
        }

        public ToutatisFont TextFont
        {
            get
            {
                return _font;
            }
            set
            {
                // Each font setter applies its font at once, so whichever is assigned last is
                // shown until the next focus change swaps fonts.
                if (_font != value)
                {
                    uiCheckBox.Font = FontConfiguration.GetFont(value);
                    _font = value;
                }
            }
        }

        public ToutatisFont TextFontFocused
        {
            get
            {
                return _selectedFont;
            }
            set
            {
                if (_selectedFont != value)
                {
                    this.uiCheckBox.Font = FontConfiguration.GetFont(value);
                    _selectedFont = value;
                }
            }
        }

        #region Events
        public event EventHandler CheckedChanged;
        #endregion
        #endregion

        #region Private methods
        public void CheckBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Both keys invert the state, so Right on a checked box unchecks it.
                case Keys.Left:
                case Keys.Right:
                    uiCheckBox.Checked = !uiCheckBox.Checked;
                    break;
            }
        }

        private void CheckBox_GotFocus(object sender, EventArgs e)
        {
            this.uiCheckBox.FocusedBackground.BorderColor = Constants.GarlaviaBlue;
            this.uiCheckBox.BackColor = Constants.GarlaviaBlue;
            this.uiCheckBox.ForeColor = Constants.GarlaviaWhite;
            this.uiCheckBox.Font = FontConfiguration.GetFont(this.TextFontFocused);
            _isFocused = true;
        }

        private void CheckBox_LostFocus(object sender, EventArgs e)
        {
            this.uiCheckBox.BackColor = Constants.GarlaviaTransparent;
            this.uiCheckBox.ForeColor = Constants.GarlaviaBlack;
            this.uiCheckBox.Font = FontConfiguration.GetFont(this.TextFont);
            _isFocused = false;
        }
        
        private void CheckBox_Resize(object sender, EventArgs e)
        {
            // Narrower widths keep the previous layout. If each arrow is 20 wide and the width is
            // 540, spbUncheck goes to x 500 and spbCheck to x 520.
            if (this.Width > 93)
            {
                this.uiCheckBox.Size = this.Size;
                this.spbUncheck.Location = new Point(this.uiCheckBox.Width - this.spbCheck.Width - this.spbUncheck.Width, 0);
                this.spbCheck.Location = new Point(this.uiCheckBox.Width - this.spbCheck.Width, 0);
            }
        }

        private void uiCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }

        private void spbCheck_SpinChanged(object sender, UISpinChangedEventArgs e)
        {
            // Both buttons invert the state whatever their arrow, then return focus to the check
            // box because the buttons cannot take focus.
            uiCheckBox.Checked = !uiCheckBox.Checked;
            uiCheckBox.Focus();
        }

        private void spbUncheck_SpinChanged(object sender, UISpinChangedEventArgs e)
        {
            uiCheckBox.Checked = !uiCheckBox.Checked;
            uiCheckBox.Focus();
        }

        private void InitializeDefaultValues()
        {
            // TextFontFocused is assigned last, so its font is the one on screen until the first
            // focus change.
            this.TextFont = ToutatisFont.Medium;
            this.TextFontFocused = ToutatisFont.MediumBold;
            this.spbCheck.ForeColor = Constants.GarlaviaWhite;
            this.spbUncheck.ForeColor = Constants.GarlaviaWhite;
        }
        #endregion
    }
}
