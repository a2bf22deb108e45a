using System;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using System.Drawing;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// The view for the pump activation screen.
    /// </summary>
    public class ManualPumpActivationView : View, IManualPumpActivationView
    {
        #region Private variables

        private bool _withTwoPumps;
        private TimeSpan _time = new TimeSpan(0, 0, 0);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pctbArrowDownBlack;
        private System.Windows.Forms.PictureBox pctbArrowUpBlack;
        private System.Windows.Forms.PictureBox pctbArrowDownWhite;
        private System.Windows.Forms.PictureBox pctbArrowUpWhite;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelElapsedTime;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelStop;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelStart;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelElapsedTimeValue;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelActivePump;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualPumpActivationView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="player">The player.</param>
        public ManualPumpActivationView(ElriLix.Geneva.WinCE.Tools.ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }

        #region Key Handling

        protected override void ProcessKeyDown(Keys key)
        {
            if (key == Keys.Up)
            {
                this.HandleStop();
            }
            else if (key == Keys.Down)
            {
                this.HandleStart();
            }
            else
            {
                base.ProcessKeyDown(key);
            }
        }

        #endregion

        #region IManualPumpActivationView Members

        /// <summary>
        /// Gets or sets a value indicating whether [arrow up black visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [arrow up black visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ArrowUpBlackVisible
        {
            get { return this.pctbArrowUpBlack.Visible; }
            set { this.pctbArrowUpBlack.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [arrow up white visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [arrow up white visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ArrowUpWhiteVisible
        {
            get { return this.pctbArrowUpWhite.Visible; }
            set { this.pctbArrowUpWhite.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [arrow down black visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [arrow down black visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ArrowDownBlackVisible
        {
            get { return this.pctbArrowDownBlack.Visible; }
            set { this.pctbArrowDownBlack.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [arrow down white visible].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [arrow down white visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ArrowDownWhiteVisible
        {
            get { return this.pctbArrowDownWhite.Visible; }
            set { this.pctbArrowDownWhite.Visible = value; }
        }

        /// <summary>
        /// Gets or sets the active message.
        /// For example, Active pump: Sample or Active pump: Reagent.
        /// </summary>
        /// <value>The active message.</value>
        public string ActiveMessage
        {
            get { return this.labelActivePump.Text; }
            set { this.labelActivePump.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [with two pumps].
        /// </summary>
        /// <value><c>true</c> if [with two pumps]; otherwise, <c>false</c>.</value>
        public bool WithMultiplePumps
        {
            get { return this._withTwoPumps; }
            set { this._withTwoPumps = value; }
        }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public PumpCommand Command { get; set; }

        /// <summary>
        /// Gets or sets the elapsed time.
        /// </summary>
        /// <value>The elapsed time.</value>
        public TimeSpan ElapsedTime
        {
            get { return this._time; }
            set
            {
                this._time = value;
                this.labelElapsedTimeValue.Text =
                    String.Format(CultureInfo.InvariantCulture, "{0:0}:{1:00}", (int)this._time.TotalMinutes, this._time.Seconds);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles the start.
        /// </summary>
        private void HandleStart()
        {
            Command = PumpCommand.Start;
            OnButtonSelected(ButtonState.Run);
        }

        /// <summary>
        /// Handles the stop.
        /// </summary>
        private void HandleStop()
        {
            Command = PumpCommand.Stop;
            OnButtonSelected(ButtonState.Run);
        }

        /// <summary>
        /// Handles the Click event of the pctbArrowDownWhite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pctbArrowDownWhite_Click(object sender, EventArgs e)
        {
            this.HandleStart();
        }

        /// <summary>
        /// Handles the Click event of the pctbArrowUpWhite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pctbArrowUpWhite_Click(object sender, EventArgs e)
        {
            this.HandleStop();
        }

        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualPumpActivationView));
            this.pctbArrowDownBlack = new System.Windows.Forms.PictureBox();
            this.pctbArrowUpBlack = new System.Windows.Forms.PictureBox();
            this.pctbArrowDownWhite = new System.Windows.Forms.PictureBox();
            this.pctbArrowUpWhite = new System.Windows.Forms.PictureBox();
            this.labelElapsedTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelStop = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelStart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelElapsedTimeValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelActivePump = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // pctbArrowDownBlack
            // 
            resources.ApplyResources(this.pctbArrowDownBlack, "pctbArrowDownBlack");
            this.pctbArrowDownBlack.Name = "pctbArrowDownBlack";
            // 
            // pctbArrowUpBlack
            // 
            resources.ApplyResources(this.pctbArrowUpBlack, "pctbArrowUpBlack");
            this.pctbArrowUpBlack.Name = "pctbArrowUpBlack";
            // 
            // pctbArrowDownWhite
            // 
            resources.ApplyResources(this.pctbArrowDownWhite, "pctbArrowDownWhite");
            this.pctbArrowDownWhite.Name = "pctbArrowDownWhite";
            this.pctbArrowDownWhite.Click += new System.EventHandler(this.pctbArrowDownWhite_Click);
            // 
            // pctbArrowUpWhite
            // 
            resources.ApplyResources(this.pctbArrowUpWhite, "pctbArrowUpWhite");
            this.pctbArrowUpWhite.Name = "pctbArrowUpWhite";
            this.pctbArrowUpWhite.Click += new System.EventHandler(this.pctbArrowUpWhite_Click);
            // 
            // labelElapsedTime
            // 
            this.labelElapsedTime.AutoSize = false;
            this.labelElapsedTime.BackColor = System.Drawing.Color.Transparent;
            this.labelElapsedTime.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelElapsedTime.BorderThickness = -1;
            this.labelElapsedTime.CornerRadius = 0;
            resources.ApplyResources(this.labelElapsedTime, "labelElapsedTime");
            this.labelElapsedTime.Name = "labelElapsedTime";
            this.labelElapsedTime.TextAlignment = ToutatisTextAlignment.Left;
            this.labelElapsedTime.TextFont = ToutatisFont.Normal;
            this.labelElapsedTime.WordWrap = true;
            // 
            // labelStop
            // 
            this.labelStop.AutoSize = false;
            this.labelStop.BackColor = System.Drawing.Color.Transparent;
            this.labelStop.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelStop.BorderThickness = -1;
            this.labelStop.CornerRadius = 0;
            resources.ApplyResources(this.labelStop, "labelStop");
            this.labelStop.Name = "labelStop";
            this.labelStop.TextAlignment = ToutatisTextAlignment.Left;
            this.labelStop.TextFont = ToutatisFont.Big;
            this.labelStop.WordWrap = true;
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = false;
            this.labelStart.BackColor = System.Drawing.Color.Transparent;
            this.labelStart.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelStart.BorderThickness = -1;
            this.labelStart.CornerRadius = 0;
            resources.ApplyResources(this.labelStart, "labelStart");
            this.labelStart.Name = "labelStart";
            this.labelStart.TextAlignment = ToutatisTextAlignment.Left;
            this.labelStart.TextFont = ToutatisFont.Big;
            this.labelStart.WordWrap = true;
            // 
            // labelElapsedTimeValue
            // 
            this.labelElapsedTimeValue.AutoSize = false;
            this.labelElapsedTimeValue.BackColor = System.Drawing.Color.Transparent;
            this.labelElapsedTimeValue.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelElapsedTimeValue.BorderThickness = -1;
            this.labelElapsedTimeValue.CornerRadius = 0;
            resources.ApplyResources(this.labelElapsedTimeValue, "labelElapsedTimeValue");
            this.labelElapsedTimeValue.Name = "labelElapsedTimeValue";
            this.labelElapsedTimeValue.TextAlignment = ToutatisTextAlignment.Left;
            this.labelElapsedTimeValue.TextFont = ToutatisFont.Big;
            this.labelElapsedTimeValue.WordWrap = true;
            // 
            // labelActivePump
            // 
            this.labelActivePump.AutoSize = false;
            this.labelActivePump.BackColor = System.Drawing.Color.Transparent;
            this.labelActivePump.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelActivePump.BorderThickness = -1;
            this.labelActivePump.CornerRadius = 0;
            resources.ApplyResources(this.labelActivePump, "labelActivePump");
            this.labelActivePump.Name = "labelActivePump";
            this.labelActivePump.TextAlignment = ToutatisTextAlignment.Left;
            this.labelActivePump.TextFont = ToutatisFont.BigBold;
            this.labelActivePump.WordWrap = true;
            // 
            // ManualPumpActivationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelActivePump);
            this.Controls.Add(this.labelElapsedTimeValue);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.labelStop);
            this.Controls.Add(this.labelElapsedTime);
            this.Controls.Add(this.pctbArrowUpWhite);
            this.Controls.Add(this.pctbArrowUpBlack);
            this.Controls.Add(this.pctbArrowDownWhite);
            this.Controls.Add(this.pctbArrowDownBlack);
            this.Name = "ManualPumpActivationView";
            this.Controls.SetChildIndex(this.pctbArrowDownBlack, 0);
            this.Controls.SetChildIndex(this.pctbArrowDownWhite, 0);
            this.Controls.SetChildIndex(this.pctbArrowUpBlack, 0);
            this.Controls.SetChildIndex(this.pctbArrowUpWhite, 0);
            this.Controls.SetChildIndex(this.labelElapsedTime, 0);
            this.Controls.SetChildIndex(this.labelStop, 0);
            this.Controls.SetChildIndex(this.labelStart, 0);
            this.Controls.SetChildIndex(this.labelElapsedTimeValue, 0);
            this.Controls.SetChildIndex(this.labelActivePump, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
