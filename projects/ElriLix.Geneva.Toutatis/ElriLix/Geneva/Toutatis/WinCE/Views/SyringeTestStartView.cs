/*
 * Drives the screen that starts a syringe test. Each text setter pushes a value into a control
 * created by the designer, and most of them hide that control when the value is null or empty. The
 * solution name and replicate number are cached so the sample line can be rebuilt whenever either
 * one changes. Solution, SyringeName, UpdateSolutionName, AnalysisType and UpdateLabels all write
 * to the same sample/calibration pair, so the last call made decides what it shows.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters;
    using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
    using ElriLix.Geneva.WinCE.Tools;

    public partial class SyringeTestStartView : View, ISyringeTestStartView
    {
        /// <summary>
        /// Holds the combined handlers for SampleAnalysisTypeModified, kept by the explicit add and
        /// remove accessors below.
        /// </summary>
        private EventHandler<EventArgs> sampleAnalysisTypeModified;

        /// <summary>
        /// Zero means no replicate is known yet; UpdateSolutionName leaves the sample line alone
        /// while this is zero or less.
        /// </summary>
        private int _replicateNumber;

        /// <summary>
        /// Starts empty, so setting a replicate before a name formats the line with an empty name.
        /// </summary>
        private string _solutionName;

        public SyringeTestStartView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            // Must run first, because the lines below write into controls that InitializeComponent
            // creates.
            this.InitializeComponent();

            this._replicateNumber = 0;
            this._solutionName = string.Empty;
            // Replaces the bold captions set in the designer with the resource strings.
            this.pairsTitrant.BoldText = Resources.SyringeInformation;
            this.pairOperator.BoldText = Resources.Operator;
            this.ArrowKeyManager = new VerticalListArrowKeysManager(logger);
        }

        /// <summary>
        /// Places the four tiles in column 0, rows 0 to 3, each with its own navigation profile.
        /// </summary>
        public override void DefineControlNavigation()
        {
            this.DefineControlNavigation(0, 0, this.tileInformation, NavigationProfile.BackButton);
            this.DefineControlNavigation(0, 1, this.tileOperator, NavigationProfile.SyringeTestStartOperator);
            this.DefineControlNavigation(0, 2, this.tileSample, NavigationProfile.SyringeTestStartSyringe);
            this.DefineControlNavigation(0, 3, this.tileStart, NavigationProfile.SyringeTestStartStart);

            // The start tile is the initial selection; StartTileEnabled moves the selection away
            // from it when the tile is disabled.
            this.CurrentSelectableControl = this.tileStart;
        }

        protected override void ProcessKeyDown(Keys key)
        {
            // Left and Right are forwarded as spin keys only when a ChoiceList is selected; the
            // base class still receives every key afterwards.
            ChoiceList choiceList = this.CurrentSelectableControl as ChoiceList;
            if (choiceList != null)
            {
                switch (key)
                {
                    case Keys.Left:
                        choiceList.SpinButton_KeyDown(null, new KeyEventArgs(Keys.Left));
                        break;
                    case Keys.Right:
                        choiceList.SpinButton_KeyDown(null, new KeyEventArgs(Keys.Right));
                        break;
                }
            }

            base.ProcessKeyDown(key);
        }

        /// <summary>
        /// Sets the name of the solution.
        /// </summary>
        /// <value>
        /// The name of the solution.
        /// </value>
        public string SolutionName
        {
            set
            {
                // Skips the re-format when the name is unchanged. Setting the same name again
                // therefore does not restore a line overwritten by Solution or SyringeName.
                if (this._solutionName == value)
                {
                    return;
                }

                this._solutionName = value;
                this.UpdateSolutionName();
            }
        }
            
        /// <summary>
        /// Sets the operator name.
        /// </summary>
        /// <value>
        /// The operator.
        /// </value>
        public string Operator { set { this.pairOperator.NormalText = value; } }
        
        /// <summary>
        /// Sets the text containing blank information.
        /// </summary>
        /// <value>
        /// The blank.
        /// </value>
        public string Blank { set { } }

        /// <summary>
        /// Sets the syringe parameters.
        /// </summary>
        /// <value>
        /// The syringe parameters.
        /// </value>
        public string SyringeParameters
        {
            set
            {
                this.pairsTitrant.NormalText = value;
                this.pairsTitrant.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>   Gets or sets a message. </summary>
        public string Message { get; set; }

        /// <summary>
        ///  Sets the solution.
        /// </summary>
        public string Solution
        {
            set
            {
                // Shares its pair with SyringeName, so whichever setter ran last decides the text
                // and visibility.
                this.pairsSampleStandardOrLastCalibration.NormalText = value;
                this.pairsSampleStandardOrLastCalibration.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>   Sets the name of the syringe. </summary>
        public string SyringeName
        {
            set
            {
                // Same pair as Solution; a later UpdateSolutionName with a positive replicate
                // overwrites this text.
                this.pairsSampleStandardOrLastCalibration.NormalText = value;
                this.pairsSampleStandardOrLastCalibration.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public string ProbeStatus
        {
            set
            {
                this.lblProbeStatus.Text = value;
                this.lblProbeStatus.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public string TitrantStatus
        {
            set
            {
                this.lblTitrantStatus.Text = value;
                this.lblTitrantStatus.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public int ReplicateNumber
        {
            set
            {
                // For example, setting ReplicateNumber to 3 and SolutionName to "Buffer" shows
                // "Buffer (" + Resources.ReplicateNumber + "3)".
                if (this._replicateNumber == value)
                {
                    return;
                }

                this._replicateNumber = value;
                this.UpdateSolutionName();
            }
        }
            
        /// <summary>
        /// Gets or sets a value indicating whether [start tile enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [start tile enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool StartTileEnabled
        {
            get
            {
                return this.tileStart.Enabled;
            }

            set
            {
                this.tileStart.Enabled = value;
                // The second instruction label is enabled or disabled together with the start
                // tile.
                this.labelInstructions2.Enabled = value;

                if (!value)
                {
                    // Moves focus off the disabled start tile; enabling the tile again does not
                    // move the selection back.
                    this.CurrentSelectableControl = this.tileInformation;
                }
            }
        }

        public bool Instructions1Enable
        {   
            set { this.labelInstructions1.Enabled = value; }
        }

        public string StartAdvices
        {
            get
            {
                return this.labelInstructions2.Text;
            }

            set
            {
                this.labelInstructions2.Text = value;
            }
        }

        private void UpdateSolutionName()
        {
            // A zero or negative replicate keeps whatever text Solution or SyringeName last set.
            if (this._replicateNumber <= 0)
            {
                return;
            }

            // Formats the line as name, then the replicate prefix, then the number, using the
            // current culture.
            this.pairsSampleStandardOrLastCalibration.NormalText = string.Format(CultureInfo.CurrentCulture, "{0} ({1}{2})", this._solutionName, Resources.ReplicateNumber, this._replicateNumber);
        }

        public AnalysisType AnalysisType
        {
            set
            {
                // Only SyringeInterferantTest changes the labels; any other value leaves them as
                // they were, with no reset.
                if (value == AnalysisType.SyringeInterferantTest)
                {
                    this.pairsSampleStandardOrLastCalibration.BoldText = Resources.LastTitrantCalibration;
                    this.labelInstructions1.Text = Resources.Standard;
                }
            }
        }

        public void UpdateLabels()
        {
            // Overwrites the LastTitrantCalibration caption and the instruction text if
            // AnalysisType was set earlier, so call order matters.
            this.pairsSampleStandardOrLastCalibration.BoldText = Resources.Syringe;
            this.labelInstructions1.Text = Resources.ConfigureSyringeTest;
            this.labelInstructions2.Text = Resources.Instructions;
        }

        /// <summary>
        /// Occurs when [sample analysis type modified].
        /// </summary>
        public event EventHandler<EventArgs> SampleAnalysisTypeModified
        {
            add
            {
                // Delegate.Combine accepts a null field, so the first subscriber needs no special
                // case.
                this.sampleAnalysisTypeModified = (EventHandler<EventArgs>)Delegate.Combine(this.sampleAnalysisTypeModified, value);
            }
                
            remove
            {
                // Removing a handler that was never added leaves the list unchanged.
                this.sampleAnalysisTypeModified = (EventHandler<EventArgs>)Delegate.Remove(this.sampleAnalysisTypeModified, value);
            }
        }
    }
}
