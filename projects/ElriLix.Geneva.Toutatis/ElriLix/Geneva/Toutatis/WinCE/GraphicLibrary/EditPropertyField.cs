/*
 * Shows one editable setting as a row: a name label on the left and a focusable value label on the
 * right that displays the value followed by its unit. Value and Unit are stored separately, and
 * each setter rebuilds the value label's text from both. Tapping the value label raises
 * FieldClicked with the panel as sender so a form can open an editor, and SetFocus moves keyboard
 * focus to that same label. The focused look comes from the value label's focused background and
 * the focused text colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    internal class EditPropertyField : UIUserPanel
    {
        #region Events

        /// <summary>
        /// Field Clicked event
        /// </summary>
        public event EventHandler FieldClicked;

        #endregion

        #region Variables
        ToutatisFont _nameFont;
        ToutatisFont _valueFont;
        String _unit;
        String _value;
        #endregion

        #region Constructor and standard methods

        public EditPropertyField()
            : base()
        {
            InitializeComponent();
            DefaultValues();
        }

        /// <summary>
        /// Replaces the designer positions: the name label moves to x 0 with widthName, and the
        /// value label starts where the name ends. For widthName 200 and widthValue 300, the value
        /// spans x 200 to 500. Heights and vertical positions stay as designed.
        /// </summary>
        public EditPropertyField(int widthName, int widthValue)
            : base()
        {
            InitializeComponent();
            DefaultValues();
            this.lblName.Size = new Size(widthName, this.lblName.Size.Height);
            this.lblName.Location = new Point(0, this.lblName.Location.Y);

            this.lblValue.Size = new Size(widthValue, this.lblValue.Size.Height);
            this.lblValue.Location = new Point(this.lblName.Location.X + widthName, this.lblValue.Location.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region Non standard properties and methods

        public String Name
        {
            set
            {
                this.lblName.Text = value;
            }
            get
            {
                return this.lblName.Text;
            }
        }

        public String Value
        {
            set
            {
                this._value = value;
                this.DisplayValueAndUnit();
            }
            get { return this._value; }
        }

        public String Unit
        {
            set
            {
                this._unit = value;
                this.DisplayValueAndUnit();
            }
            get { return this._unit; }
        }

        private void DisplayValueAndUnit()
        {
            // Value "12" with Unit "mm" shows "12 mm", and with an empty unit it shows "12"
            // followed by a space. The label is not filled until Value or Unit is first assigned.
            this.lblValue.Text = _value + " " + _unit;
        }

        public Color SelectedBackColor
        {
            set
            {
                this.lblValue.FocusedBackground.BackColor = value;
            }
            get
            {
                return this.lblValue.FocusedBackground.BackColor;
            }
        }

        public Color SelectedTextColor
        {
            set
            {
                this.lblName.FocusedForeColor = value;
                this.lblValue.FocusedForeColor = value;
            }
            // The setter writes both labels, but the getter reads only the name label's color, so
            // the two agree only when they are set through this property.
            get
            {
                return this.lblName.FocusedForeColor;
            }
        }

        public Color TextColor
        {
            set
            {
                this.lblName.ForeColor = value;
                this.lblValue.ForeColor = value;
            }
            get { return this.lblName.ForeColor;}
        }

        public ToutatisFont NameTextFont
        {
            set
            {
                if (this._nameFont != value)
                {
                    this.lblName.Font = FontConfiguration.GetFont(value);
                    this._nameFont = value;
                }
            }
            get
            {
                return this._nameFont;
            }
        }

        public ToutatisFont ValueTextFont
        {
            set
            {
                if (this._valueFont != value)
                {
                    this.lblValue.Font = FontConfiguration.GetFont(value);
                    this._valueFont = value;
                }
            }
            get
            {
                return this._valueFont;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Lbl value click event handler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Parameters</param>
        private void lblValue_Click(object sender, UIMouseEventArgs e)
        {
            // With no subscribers the tap is ignored. The mouse arguments are passed on unchanged,
            // with this panel rather than the label as sender.
            if (FieldClicked != null)
            {
                //Send the event by copying the parameter
               FieldClicked(this, e);
            }
        }

        private void DefaultValues()
        {
            this.HorizontalAlignment = HAlignment.Left;
            // Going through the font properties rather than the labels keeps the cached font
            // settings and the label fonts in sync.
            this.NameTextFont = ToutatisFont.Medium;
            this.ValueTextFont = ToutatisFont.MediumBold;

            this.lblValue.FocusedBackground.BorderColor = SystemColors.Window;

            // Both parts start empty so the Value and Unit getters return empty strings rather
            // than null before any assignment.
            this._value = String.Empty;
            this._unit = String.Empty;
        }

        #endregion

        /// <summary>
        /// Set the focus on the Label of the value
        /// </summary>
        public  new void SetFocus()
        {
            this.lblValue.Focus();
        }

        #region Component Designer generated code

        private IContainer components;
        private UILabel lblName;
        private UILabel lblValue;

        private void InitializeComponent()
        {
            this.lblName = new UILabel();
            this.lblValue = new UILabel();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = false;
            this.lblName.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 40, 0, 0, 0, 260, 24);
            this.lblName.Name = "lblName";
            this.lblName.TextAlignment = Renvaren.Drawing.Alignment.TopCenter;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = false;
            this.lblValue.IsFocusable = true;
            this.lblValue.IsHitTestVisible = true;
            this.lblValue.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 300, 0, 0, 0, 300, 24);
            this.lblValue.Name = "lblValue";
            this.lblValue.RoundedCornerRadius = 10;
            this.lblValue.TabIndex = 1;
            this.lblValue.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.lblValue.Click += new UIMouseEventHandler(this.lblValue_Click);
            // 
            // EditPropertyField
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.lblName);
            this.Children.Add(this.lblValue);
            this.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular);
            this.Size = new Size(600, 25);
            this.ResumeLayout();
        }

        #endregion
    }
}
