namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System.Drawing;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.WinCE.Tools;
    using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;

    /// <summary>
    /// The balance test MVP view: the weight read from the balance, the raw line it sent and the connection status.
    /// </summary>
    public class BalanceView : View, IBalanceView
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelInformation;
        private Pairs pairsWeight;
        private Label labelStatus;
        private Label labelInformation2;
        private Label labelResponse;

        private string _weight = string.Empty;
        private string _unit = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BalanceView"/> class.
        /// </summary>
        /// <param name="logger">Global logger</param>
        /// <param name="player">Default sounds player</param>
        public BalanceView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            this.InitializeComponent();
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
        /// This method initialize all children custom components
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInformation = NewLabel(70, ToutatisFont.Medium);
            this.pairsWeight = new Pairs();
            this.labelStatus = NewLabel(190, ToutatisFont.Medium);
            this.labelInformation2 = NewLabel(260, ToutatisFont.Medium);
            this.labelResponse = NewLabel(310, ToutatisFont.Normal);
            this.SuspendLayout();
            // 
            // pairsWeight
            // 
            this.pairsWeight.BackColor = System.Drawing.Color.Transparent;
            this.pairsWeight.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsWeight.BoldSplitPercent = 40;
            this.pairsWeight.BoldText = Properties.Resources.BalanceWeight + ":";
            this.pairsWeight.Location = new Point(20, 130);
            this.pairsWeight.Name = "pairsWeight";
            this.pairsWeight.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsWeight.Size = new Size(600, 40);
            // 
            // BalanceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelResponse);
            this.Controls.Add(this.labelInformation2);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.pairsWeight);
            this.Controls.Add(this.labelInformation);
            this.Name = "BalanceView";
            this.Text = Properties.Resources.Balance;
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// First information line (what is read)
        /// </summary>
        public string AdditionalInformationLine
        {
            set { this.labelInformation.Text = value; }
        }

        /// <summary>
        /// Status of the connection to the balance
        /// </summary>
        public string StatusMessage
        {
            set { this.labelStatus.Text = value; }
        }

        /// <summary>
        /// Weight read from the balance
        /// </summary>
        public string WeightFromBalance
        {
            set
            {
                _weight = value ?? string.Empty;
                this.pairsWeight.NormalText = (_weight + " " + _unit).Trim();
            }
        }

        /// <summary>
        /// Unit of the weight read from the balance
        /// </summary>
        public string UnitFromBalance
        {
            set
            {
                _unit = value ?? string.Empty;
                this.pairsWeight.NormalText = (_weight + " " + _unit).Trim();
            }
        }

        /// <summary>
        /// Second information line (raw data)
        /// </summary>
        public string AdditionalInformationLine2
        {
            set { this.labelInformation2.Text = value; }
        }

        /// <summary>
        /// Raw line received from the balance
        /// </summary>
        public string ResponseFromBalance
        {
            set { this.labelResponse.Text = value; }
        }

        /// <summary>
        /// Colour of the status message
        /// </summary>
        public StatusIndicator DescriptionStatus
        {
            set { this.labelStatus.ForeColor = value.ToStatusColor(); }
        }

        private static Label NewLabel(int top, ToutatisFont font)
        {
            return new Label
            {
                AutoSize = false,
                BackColor = System.Drawing.Color.Transparent,
                BorderThickness = -1,
                CornerRadius = 0,
                Location = new Point(20, top),
                Size = new Size(600, 40),
                TextAlignment = ToutatisTextAlignment.Left,
                TextFont = font,
                WordWrap = true,
            };
        }
    }
}
