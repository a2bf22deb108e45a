namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.Windows.Forms;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// The System Brightness MVP View
    /// </summary>
    public class BrightnessView : View, ISystemBrightness
    {
        /// <summary>
        /// Y Offset common to all child views
        /// </summary>
        private const int Yoffset = 75;

        /// <summary>
        /// Maximum value for brightness adjustment
        /// </summary>
        private const int MaximumBrightness = 100;

        /// <summary>
        /// Minimum value for brightness adjustment
        /// </summary>
        private const int MinimumBrightness = 5;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.BrightnessIndicator brightnessIndicator;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelTitle;

        /// <summary>
        /// An event indicator of brightness value change
        /// </summary>
        public event EventHandler<BrightnessEventArgs> BrightnessChanged;

        /// <summary>
        /// IHM Help Message for User
        /// </summary>
        public string HelpMessage
        { 
            set { this.labelTitle.Text = value;} 
        }
        
        /// <summary>
        /// Brightness real value of the LCD panel seen by the customer
        /// </summary>
        public int Brightness
        {
            get { return this.brightnessIndicator.Value; }
            //System brightness must be set to a minimum value of 5 for iPAQ (as it was on previous Geneva)
            set { this.brightnessIndicator.Value = (value < MinimumBrightness) ? MinimumBrightness : value; }
        }

        /// <summary>
        /// General Dispose call
        /// </summary>
        /// <param name="disposing">Release managed components</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method initialize all children custum components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrightnessView));
            this.brightnessIndicator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.BrightnessIndicator();
            this.labelTitle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // brightnessIndicator
            // 
            this.brightnessIndicator.BackColor = System.Drawing.Color.Transparent;            
            resources.ApplyResources(this.brightnessIndicator, "brightnessIndicator");
            this.brightnessIndicator.Name = "brightnessIndicator";
            this.brightnessIndicator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontA;
            this.brightnessIndicator.ValueChanged += new System.EventHandler(this.brightnessIndicator1_ValueChanged);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = false;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelTitle.BorderThickness = -1;
            this.labelTitle.CornerRadius = 0;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelTitle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontC;
            this.labelTitle.WordWrap = true;
            // 
            // BrightnessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.brightnessIndicator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BrightnessView";
            this.Controls.SetChildIndex(this.brightnessIndicator, 0);
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="logger">Global DataIO Product logger</param>
        /// <param name="player">Default sounds player from dataio services</param>
        public BrightnessView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            this.InitializeComponent();  
            // The form resource places no line: the message, the indicator below it at its own size (its knob runs down it).
            this.labelTitle.Bounds = new System.Drawing.Rectangle(10, 50, 620, 44);
            this.brightnessIndicator.Location = new System.Drawing.Point(229, 110);
            //Initialization of the graphical sliders used to adjust the system brightness
            this.brightnessIndicator.MaxValue = MaximumBrightness;
            //System brightness must be set to a minimum value of 5 for iPAQ (as it was on previous Geneva)
            this.brightnessIndicator.MinValue = MinimumBrightness;
        } 

        /// <summary>
        /// Process a key down.
        /// </summary>
        /// <param name="key">The key pressed</param>
        protected override void ProcessKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                    if (this.brightnessIndicator.Value < MaximumBrightness)
                    {
                        this.brightnessIndicator.Value++;
                    }
                    break;

                case Keys.Down:
                    if (this.brightnessIndicator.Value > MinimumBrightness)
                    {
                        this.brightnessIndicator.Value--;
                    }
                    break;

                default:
                    base.ProcessKeyDown(key);
                    break;
            }
        }

        /// <summary>
        /// Process Brightness Value Change  
        /// </summary>
        private void brightnessIndicator1_ValueChanged(object sender, EventArgs e)
        {
            if (this.BrightnessChanged != null)
            {
                BrightnessEventArgs brightnessEventArgs = new BrightnessEventArgs(this.brightnessIndicator.Value);
                this.BrightnessChanged(this, brightnessEventArgs);
            }
        }
    }
}
