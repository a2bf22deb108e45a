using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;
using ResultStatus = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultStatus;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// CleanElectrodeView.
    /// </summary>
    public class CleanElectrodeView : View, ICleanElectrodeView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox resultBoxInformation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList clStirring;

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

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanElectrodeView));
            this.resultBoxInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.labelAdditionalInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.clStirring = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.SuspendLayout();
            // 
            // resultBoxInformation
            // 
            this.resultBoxInformation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBoxInformation, "resultBoxInformation");
            this.resultBoxInformation.Name = "resultBoxInformation";
            // 
            // labelAdditionalInformation
            // 
            this.labelAdditionalInformation.AutoSize = false;
            this.labelAdditionalInformation.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation.BorderThickness = -1;
            this.labelAdditionalInformation.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation, "labelAdditionalInformation");
            this.labelAdditionalInformation.Name = "labelAdditionalInformation";
            this.labelAdditionalInformation.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelAdditionalInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelAdditionalInformation.WordWrap = true;
            // 
            // clStirring
            // 
            this.clStirring.ArrowsForeColor = System.Drawing.Color.White;
            this.clStirring.BackColor = System.Drawing.Color.Transparent;
            this.clStirring.IsSpinChanged = true;
            resources.ApplyResources(this.clStirring, "clStirring");
            this.clStirring.Name = "clStirring";
            this.clStirring.SelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Big;
            this.clStirring.ShowArrows = true;
            this.clStirring.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.clStirring.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Big;
            this.clStirring.TextForeColor = System.Drawing.Color.Black;
            this.clStirring.UnSelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.Value = "ChoiceList";
            // 
            // CleanElectrodeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.clStirring);
            this.Controls.Add(this.labelAdditionalInformation);
            this.Controls.Add(this.resultBoxInformation);
            this.Name = "CleanElectrodeView";
            // the result box (the remaining time's caption and value, two items of 45 px, made before the view is first shown), the step's line and the stirring choice at its own 48 px
            this.resultBoxInformation.Bounds = new System.Drawing.Rectangle(10, 50, 620, 95);
            this.labelAdditionalInformation.Bounds = new System.Drawing.Rectangle(10, 150, 620, 30);
            this.clStirring.Bounds = new System.Drawing.Rectangle(195, 190, 250, 48);
            this.Controls.SetChildIndex(this.resultBoxInformation, 0);
            this.Controls.SetChildIndex(this.labelAdditionalInformation, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Construction

        public CleanElectrodeView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
            SendKeyDownToCurrentSelectableControl = true;

            for (var index = 0; index <= MaximumStirring; index++)
            {
                clStirring.Items.Add(string.Format(Resources.StirringFormat, index));
            }

            clStirring.SelectedIndex = MinimumStirring;

            DefineControlNavigation(0, 0, clStirring);

            // Fix the major issue with colors of default ChoiceList controls
            clStirring.TextForeColor = System.Drawing.Color.Black;
            clStirring.ArrowsForeColor = System.Drawing.Color.Black;
            clStirring.IsSpinChanged = true;
            clStirring.SpinButtonClick += OnStirringChanges;
            // Clear the text just in case
            labelAdditionalInformation.Text = string.Empty;
        }

        #endregion
        
        #region private attributes
        private readonly System.TimeSpan _zeroTime = new System.TimeSpan(0, 0, 0);
        #endregion

        #region View overrides

        /// <summary>
        /// Process Key Press.
        /// </summary>
        /// <param name="key"></param>
        protected override void ProcessKeyDown(Keys key)
        {
            if (clStirring.Visible && key == Keys.Up)
            {
                OnButtonSelected(ButtonState.StirringIncrease);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else if (clStirring.Visible && key == Keys.Down)
            {
                OnButtonSelected(ButtonState.StirringDecrease);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else
            {
                SendKeyDownToCurrentSelectableControl = true;
                base.ProcessKeyDown(key);
            }
        }

        /// <summary>
        /// It is useful to reset the teller stirring speed on press the UP and DOWN key.
        /// SpinButtonClick is invoked every time the user presses the UP and DOWN key.
        /// </summary>
        /// <param name="sender">Sender (ChoiceList).</param>
        /// <param name="e">SpinEventArg.</param>
        private void OnStirringChanges(object sender, System.EventArgs e)
        {
            var eSpin = (SpinEventArgs)e;
            ProcessKeyDown(eSpin.Key);
        }

        #endregion

        #region ICleanElectrodeView Members

        /// <summary>
        /// Put additional information to display.
        /// </summary>
        public string AdditionalInformationLine
        {
            set
            {
                labelAdditionalInformation.Text = value;
                labelAdditionalInformation.Visible = true;
            }
        }

        /// <summary>
        /// Create the remaining time animation block.
        /// </summary>
        /// <param name="header">Header.</param>
        public void CreateRemainingTime(string header)
        {
            ResultStatus defaultStatus = Helpers.ToResultStatus(StatusIndicator.NoStatus);
            resultBoxInformation.Items.Add(new ResultItem(defaultStatus, header, null));
            resultBoxInformation.Items.Add(new ResultItem(defaultStatus, " ", null));
        }

        /// <summary>
        /// Update the remaining time in the animation block.
        /// </summary>
        /// <param name="value">TimeSpan.</param>
        public void UpdateRemainingTime(System.TimeSpan value)
        {
            var result = resultBoxInformation.Items[1];
            var remainingTime = (value.TotalSeconds > 0) ? value : _zeroTime;
            result.MainResultText = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", remainingTime.Minutes,
                remainingTime.Seconds);
            resultBoxInformation.Items[1] = result;
        }

        /// <summary>
        /// Hide information and stirring block.
        /// </summary>
        public void HideInformationAndStirringBlock()
        {
            labelAdditionalInformation.Visible = false;

            resultBoxInformation.Visible = false;
            resultBoxInformation.StopAnimation();

            clStirring.Visible = false;
        }

        /// <summary>
        /// Termine.
        /// </summary>
        public void Terminate()
        {
            resultBoxInformation.Hide();
            resultBoxInformation.Items.Clear();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Constant values to avoid literal values in code.
        /// </summary>
        public const int MaximumStirring = 100;
        public const int MinimumStirring = 0;
        #endregion

        #region ICleanElectrodeView Members

        /// <summary>
        /// Set Stirring speed percent from IStirrerSetting interface
        /// </summary>
        public int StirringSpeedPercent
        {
            set
            {
                clStirring.SelectedIndex = value;
                clStirring.Visible = true;
            }
        }

        #endregion
    }
}
