/*
 * Drives the syringe test run screen. On top of the controls inherited from RunMethodBaseView, it
 * adds a stability bar with a percent label, a warning line, a volume line, a temperature line, a
 * description label and a spin button, and exposes them as set-only properties for a caller to
 * fill in. CreateResult builds the result box with two rows, and UpdateResult then rewrites those
 * rows in place. So CreateResult must run before UpdateResult, and again after DeleteResult has
 * emptied the box. Arrow keys move the selection through the inherited arrow key manager, while
 * every other key goes to the base view.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Represents the Run Syringe Test Screen of the application.
    /// </summary>
    public class RunSyringeTestView : RunMethodBaseView, IRunSyringeTestView
    {
        /// <summary>
        /// Container class to hold all the internal controls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stability progress bar; StabilityPercent sets its value capped at 100, and
        /// ProgressVisible shows or hides it.
        /// </summary>
        private ThreeColorsProgressBar pgbStability;
        /// <summary>
        /// Shows the stability percent as its normal text and, through StabilityMessage, a message
        /// in its Text.
        /// </summary>
        private Pairs pairsStability;
        private AnimatedLabel labelWarning;
        /// <summary>
        /// Volume line whose value text is written by VolumeUnderTest.
        /// </summary>
        private Pairs pairs1;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblDescription;
        protected internal SpinButton spinButton;
        private Pairs pairTemperature;

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        /// <param name="disposing">
        /// whether or not to dispose of managed resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer; the
            // base class then releases its own.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds and places the added controls from the form resources. Each SetChildIndex call
        /// moves its control to index 0, the front of the z-order, so the last one moved,
        /// pairTemperature, ends up in front of all the others.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunSyringeTestView));
            this.pgbStability = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ThreeColorsProgressBar();
            this.pairsStability = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.labelWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.pairs1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.lblDescription = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.spinButton = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinButton();
            this.pairTemperature = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.SuspendLayout();
            //
            // resultBoxInformation
            //
            resources.ApplyResources(this.resultBoxInformation, "resultBoxInformation");
            //
            // pairsSolution
            //
            this.pairsSolution.BoldSplitPercent = 40;
            this.pairsSolution.BoldText = "Syringe:";
            resources.ApplyResources(this.pairsSolution, "pairsSolution");
            //
            // pairsOperator
            //
            resources.ApplyResources(this.pairsOperator, "pairsOperator");
            //
            // clStirring
            //
            resources.ApplyResources(this.clStirring, "clStirring");
            //
            // pairsBlank
            //
            this.pairsBlank.BoldSplitPercent = 70;
            this.pairsBlank.BoldText = "Replicate in progress:";
            this.pairsBlank.NormalText = "";
            resources.ApplyResources(this.pairsBlank, "pairsBlank");
            //
            // pgbStability
            //
            this.pgbStability.BackColor = System.Drawing.Color.Transparent;
            this.pgbStability.Color2 = System.Drawing.Color.Green;
            resources.ApplyResources(this.pgbStability, "pgbStability");
            this.pgbStability.Name = "pgbStability";
            this.pgbStability.ProgressCornerRadius = 15;
            this.pgbStability.RoundedCornerRadius = 17;
            this.pgbStability.Value = 50;
            //
            // pairsStability
            //
            this.pairsStability.BackColor = System.Drawing.Color.Transparent;
            this.pairsStability.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsStability.BoldSplitPercent = 100;
            this.pairsStability.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Right;
            this.pairsStability.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldMedium;
            resources.ApplyResources(this.pairsStability, "pairsStability");
            this.pairsStability.Name = "pairsStability";
            this.pairsStability.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsStability.NormalText = "50%";
            this.pairsStability.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // labelWarning
            //
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            //
            // pairs1
            //
            this.pairs1.BackColor = System.Drawing.Color.Transparent;
            this.pairs1.BoldLabelColor = System.Drawing.Color.Black;
            this.pairs1.BoldSplitPercent = 60;
            this.pairs1.BoldText = "Volume under test:";
            this.pairs1.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldMedium;
            resources.ApplyResources(this.pairs1, "pairs1");
            this.pairs1.Name = "pairs1";
            this.pairs1.NormalLabelColor = System.Drawing.Color.Black;
            this.pairs1.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // lblDescription
            //
            this.lblDescription.AutoSize = false;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblDescription.BorderThickness = -1;
            this.lblDescription.CornerRadius = 0;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblDescription.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            this.lblDescription.WordWrap = true;
            //
            // spinButton
            //
            this.spinButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.spinButton, "spinButton");
            this.spinButton.Name = "spinButton";
            this.spinButton.NumberOfCharacters = 8;
            this.spinButton.NumberOfDecimals = 4;
            this.spinButton.TextValue = "+000.0000";
            this.spinButton.Unit = "g";
            //
            // pairTemperature
            //
            this.pairTemperature.BackColor = System.Drawing.Color.Transparent;
            this.pairTemperature.BoldLabelColor = System.Drawing.Color.Black;
            this.pairTemperature.BoldSplitPercent = 55;
            this.pairTemperature.BoldText = "Temperature:";
            this.pairTemperature.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.pairTemperature.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldMedium;
            resources.ApplyResources(this.pairTemperature, "pairTemperature");
            this.pairTemperature.Name = "pairTemperature";
            this.pairTemperature.NormalLabelColor = System.Drawing.Color.Black;
            this.pairTemperature.NormalText = "0.00";
            this.pairTemperature.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // RunSyringeTestView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pairTemperature);
            this.Controls.Add(this.spinButton);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.pairs1);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.pairsStability);
            this.Controls.Add(this.pgbStability);
            this.Name = "RunSyringeTestView";
            this.Controls.SetChildIndex(this.resultBoxInformation, 0);
            this.Controls.SetChildIndex(this.pgbStability, 0);
            this.Controls.SetChildIndex(this.pairsStability, 0);
            this.Controls.SetChildIndex(this.pairsOperator, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.pairs1, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.spinButton, 0);
            this.Controls.SetChildIndex(this.labelAction, 0);
            this.Controls.SetChildIndex(this.pairsSolution, 0);
            this.Controls.SetChildIndex(this.pairsBlank, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.Controls.SetChildIndex(this.pairTemperature, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new RunSyringeTestView instance.
        /// </summary>
        /// <param name="logger">
        /// Service used to report errors and log events.
        /// </param>
        /// <param name="player">
        /// Service used to play sounds.
        /// </param>
        public RunSyringeTestView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            //
            // required by the window forms designer
            //
            this.InitializeComponent();

            // declare that these controls can be selected by the arrow keys:
            this.labelWarning.Text = string.Empty;
            // Arrow key navigation starts with clStirring selected, at index 0 and sub-index 0.
            this.DefineControlNavigation(defaultIndex: 0, defaultSubIndex: 0, defaultControl: this.clStirring);

        }
        #endregion

        /// <summary>
        /// Rebuilds the result box with exactly two rows: index 0 holds the main and secondary
        /// measures, index 1 the temperature text. Both rows are created with the Blank status, and
        /// UpdateResult later writes the given status into them. Nothing happens once the box has
        /// been disposed.
        /// </summary>
        public void CreateResult(string mainMeasure, string secondaryMeasure, string temperature, TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status)
        {
            if (false == this.resultBoxInformation.IsDisposed)
            {
                status = StatusIndicator.Blank;

                this.resultBoxInformation.Items.Clear();
                this.resultBoxInformation.Items.Add(new ResultItem(status.ToResultStatus(), mainMeasure, secondaryMeasure));

                this.resultBoxInformation.Items.Add(new ResultItem(status.ToResultStatus(), temperature, null));
                this.resultBoxInformation.StartAnimation();
            }
        }

        /// <summary>
        /// Update the controls of the view for the given values of the measure and the elapsed time.
        /// </summary>
        /// <param name="mainMeasure">
        /// Main measure to display.
        /// </param>
        /// <param name="secondaryMeasure">
        /// Secondary measure to display.
        /// </param>
        /// <param name="temperature">
        /// Temperature to display.
        /// </param>
        /// <param name="elapsedTime">
        /// Time elapsed in the measure to display.
        /// </param>
        /// <param name="maxDuration">
        /// Maximum duration of the measure to display.
        /// </param>
        /// <param name="status">
        /// Indicates the status of the measurement as determined by the presenter.
        /// </param>
        public void UpdateResult(string mainMeasure,
                                 string secondaryMeasure,
                                 string temperature,
                                 TimeSpan elapsedTime,
                                 TimeSpan maxDuration,
                                 StatusIndicator status)
        {
            // Relies on the two rows made by CreateResult; a null or empty secondaryMeasure is
            // shown as an empty string.
            ResultItem result = this.resultBoxInformation.Items[0];
            result.MainResultText = mainMeasure;
            result.SecondaryResultText = string.IsNullOrEmpty(secondaryMeasure) ? string.Empty : secondaryMeasure;
            result.Status = status.ToResultStatus();
            this.resultBoxInformation.Items[0] = result;

            // The second row shows elapsed and maximum time followed by the temperature. Minutes
            // come from TotalMinutes, so times past an hour still read as minutes: 125 s elapsed
            // of 10 min gives "02:05 / 10:00" then the temperature, and 65 min 3 s gives "65:03".
            ResultItem temperatureResult = this.resultBoxInformation.Items[1];
            temperatureResult.MainResultText = string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "{0:00}:{1:00} / {2:00}:{3:00}        {4}",
                                                        (int)elapsedTime.TotalMinutes, elapsedTime.Seconds,
                                                        (int)maxDuration.TotalMinutes, maxDuration.Seconds,
                                                        temperature);
            temperatureResult.Status = status.ToResultStatus();
            this.resultBoxInformation.Items[1] = temperatureResult;
        }

        protected override void ProcessKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    {
                        // Without an arrow key manager, arrow keys are ignored and not passed on
                        // to the base view.
                        if (this.ArrowKeyManager == null)
                        {
                            return;
                        }
                        this.Logger.Log(LoggerSeverity.Verbose,
                                        "KEY",
                                        "{0}.ProcessKeyDown: key={1}", this, key.ToString().ToUpper(CultureInfo.InvariantCulture)); 
                        // Asks the manager which control lies in the arrow's direction from the
                        // current one; when there is none, the selection stays where it is.
                        Control nextControl = this.ArrowKeyManager.GetTargetControl(this.CurrentSelectableControl, key);

                        if (nextControl == null)
                        {
                            return;
                        }
                        this.CurrentSelectableControl = nextControl;
                    }
                    break;

                // Every key other than the four arrows is handled by the base view.
                default:
                    base.ProcessKeyDown(key);
                    break;
            }

        }

        /// <summary>
        /// Clears the result.
        /// </summary>
        public void DeleteResult()
        {
            // Hides and empties the box, so CreateResult has to rebuild the two rows before
            // UpdateResult is called again.
            this.resultBoxInformation.Hide();
            this.resultBoxInformation.Items.Clear();
        }

        #region Implementation of IRunMethodBaseView
        public string Status
        {
            set
            {
                // Shows the status text in the action label inherited from the base view.
                this.labelAction.Text = value;
            }
        }

        public string Warning
        {
            set
            {
                this.labelWarning.Text = value;
            }
        }

        #endregion

        #region IRunSyringeTestView Members
        
        /// <summary>
        /// Syringe Name.
        /// </summary>
        public string SyringeName
        {
            set
            {
                this.pairsSolution.NormalText = value;
            }
        }

        /// <summary>
        /// Operator Name.
        /// </summary>
        public string OpearatorName
        {
            set
            {
                this.pairsOperator.NormalText = value;
            }
        }

        /// <summary>
        /// Current Replicate in progress.
        /// </summary>
        public string ReplicateInProgress
        {
            set
            {
                // Setting a replicate also makes its line visible.
                this.pairsBlank.NormalText = value;
                this.pairsBlank.Visible = true;
            }
        }

        /// <summary>
        /// Volume under test.
        /// </summary>
        public string VolumeUnderTest
        {
            set
            {
                this.pairs1.NormalText = value;
            }
        }

        /// <summary>
        /// Stability percent.
        /// </summary>
        public double StabilityPercent
        {
            set
            {
                // The text is rounded with the current culture, while the bar value is truncated
                // and capped at 100: 99.7 shows "100%" with the bar at 99, and 123.4 shows "123%"
                // with the bar full.
                this.pairsStability.NormalText = string.Format(CultureInfo.CurrentCulture, "{0:0}%", value);
                this.pgbStability.Value = (int)Math.Min(100, value);
            }
        }

        /// <summary>
        /// Stability message and to be displayed.
        /// </summary>
        public string StabilityMessage
        {
            set
            {
                // Writes Text, not NormalText, so the percent set by StabilityPercent stays; the
                // line is made visible on each set.
                this.pairsStability.Text = value;
                this.pairsStability.Visible = true;
            }
        }

        /// <summary>
        /// Stability progress bar visibility.
        /// </summary>
        public bool ProgressVisible
        {
            set
            {
                this.pgbStability.Visible = value;
            }
        }

        /// <summary>
        /// Spin button visibility.
        /// </summary>
        public bool SpinButtonVisible
        {
            set
            {
                this.spinButton.Visible = value;
            }
        }

        /// <summary>
        /// Instrciton label visibility.
        /// </summary>
        public bool InstructiionLabelVisible
        {
            set
            {
                this.lblDescription.Visible = value;
            }
        }

        /// <summary>
        /// Set focus to the spin button.
        /// </summary>
        public void SpinButtonInFocus()
        {
            this.spinButton.Focus();
        }

        public void ClearSpinButtonText()
        {
            // Resets the displayed text to the BalanceWeight resource string rather than setting a
            // number.
            this.spinButton.TextValue = (Properties.Resources.BalanceWeight);
        }

        public double SpinButtonValue
        {
            get
            {
                // Reads the number the spin button holds, which InitializeComponent sets up with
                // four decimals and the unit g.
                return this.spinButton.NumericalValue;
            }
            set
            {
                this.spinButton.NumericalValue = value;
            }
        }
        #endregion

        /// <summary>
        /// Writes the separate temperature line, not the temperature row of the result box.
        /// </summary>
        public string Temperature
        {
            set
            {
                this.pairTemperature.NormalText = value;
            }
        }

        public bool TemperatureVisible
        {
            set
            {
                this.pairTemperature.Visible = value;
            }
        }

        public string InstructionText
        {
            set
            {
                this.lblDescription.Text = value;
            }
        }
    }
}
