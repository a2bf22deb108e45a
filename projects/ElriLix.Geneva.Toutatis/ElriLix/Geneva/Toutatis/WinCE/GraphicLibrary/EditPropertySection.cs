/*
 * Draws a section heading inside a 600 by 32 panel: a 32-pixel rounded, light gray icon box at the
 * left and a title label beside it. The constructor builds the two labels first and then applies
 * defaults, so the title starts in the large font. Callers then set the image, title text, color
 * and font through properties that write straight through to the labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    internal class EditPropertySection : UIUserPanel
    {
        #region Variables
        ToutatisFont _titleTextFont;
        #endregion

        #region Constructor and standard methods
        public EditPropertySection()
            : base()
        {
            // InitializeComponent must run first because DefaultValues writes to lblTitle, which
            // does not exist until then.
            InitializeComponent();
            DefaultValues();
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

        public Image SectionImage
        {
            set { lblImage.Image = value; }
            get { return lblImage.Image; }
        }

        public String Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        public Color TextColor
        {
            get { return this.lblTitle.ForeColor; }
            set { this.lblTitle.ForeColor = value; }
        }

        public ToutatisFont TitleTextFont
        {
            set
            {
                // The font is looked up through FontConfiguration only when the requested setting
                // differs from the cached one, and the cache is updated after the label so the two
                // stay in step.
                if (this._titleTextFont != value)
                {
                    this.lblTitle.Font = FontConfiguration.GetFont(value);
                    this._titleTextFont = value;
                }
            }
            get
            {
                return this._titleTextFont;
            }
        }
        #endregion

        #region Private methods

        private void DefaultValues()
        {
            this.HorizontalAlignment = HAlignment.Left;
            lblTitle.Font = FontConfiguration.GetFont(ToutatisFont.Large);
            this._titleTextFont = ToutatisFont.Large;
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private UILabel lblImage;
        private UILabel lblTitle;

        private void InitializeComponent()
        {
            this.lblImage = new UILabel();
            this.lblTitle = new UILabel();
            this.SuspendLayout();
            // 
            // lblImage
            // 
            this.lblImage.AutoSize = false;
            this.lblImage.BackColor = Color.LightGray;
            this.lblImage.BorderColor = SystemColors.Window;
            this.lblImage.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 20, 0, 0, 0, 32, 32);
            this.lblImage.Name = "lblImage";
            this.lblImage.RoundedCornerRadius = 10;
            // 
            // lblTitle
            // 
            this.lblTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 60, 0, 0, 0, 100, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 1;
            // 
            // EditPropertySection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.lblImage);
            this.Children.Add(this.lblTitle);
            this.Size = new Size(600, 32);
            this.ResumeLayout();
        }

        #endregion
    }
}
