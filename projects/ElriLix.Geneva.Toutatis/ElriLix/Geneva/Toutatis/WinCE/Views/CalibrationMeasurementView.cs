/*
 * Shows a running calibration measurement: write-only properties push probe, buffer, measured
 * value, temperature, alarm, stability and stirring values straight into labels and custom
 * controls. Status text and status indicator share one ResultItem, which is kept as the single
 * entry of the result box and rewritten only when a value actually changes. Elapsed, maximum and
 * delayed times share the _elapsed field and labelTimes, so the last time setter called decides
 * the label's format. Up and Down keys, whether pressed or produced by the stirring spin arrows,
 * become view button selections instead of reaching the selected control.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;
using ButtonState = ElriLix.Geneva.Toutatis.WinCE.ButtonState;
using Math = System.Math;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Calibration Measurement view
    /// </summary>
    public class CalibrationMeasurementView : View, ICalibrationMeasurementView
    {
        #region Members

        /// <summary>
        /// Shared by ElapsedTime and DelayedTime; the last of the two to be set wins.
        /// </summary>
        private TimeSpan _elapsed = new TimeSpan(0, 0, 0);
        /// <summary>
        /// Stays zero until MaximumDuration is set, so an elapsed-only update shows "/ 00:00".
        /// </summary>
        private TimeSpan _maxDuration;
        /// <summary>
        /// One item holds both the status text and the status indicator; it is created at the end
        /// of the constructor.
        /// </summary>
        private readonly ResultItem _resultItem;

        #endregion

        #region Properties

        /// <summary>
        /// Probe identification
        /// </summary>
        public string ProbeIdentification { set { labelProbe.Text = value; } }

        /// <summary>
        /// Status text
        /// </summary>
        public string StatusText
        {
            set
            {
                // Unchanged text returns early, so repeated identical updates do not rewrite the
                // result box.
                if (_resultItem.MainResultText == value)
                {
                    return;
                }

                _resultItem.MainResultText = value;
                UpdateResultBox();
            }
        }

        /// <summary>
        /// Status indicator
        /// </summary>
        public StatusIndicator StatusIndicator
        {
            set
            {
                // The indicator is converted to the result box's status type first, so the
                // comparison and stored value use that type.
                ResultStatus status = Helpers.ToResultStatus(value);
                if (_resultItem.Status == status)
                {
                    return;
                }

                _resultItem.Status = status;
                UpdateResultBox();
            }
        }

        /// <summary>
        /// Keeps the box at exactly one item: the first call adds the shared item, later calls
        /// reassign slot 0 instead of appending another copy.
        /// </summary>
        private void UpdateResultBox()
        {
            if (resultBoxStatus.Items.Count > 0)
            {
                resultBoxStatus.Items[0] = _resultItem;
            }
            else
            {
                resultBoxStatus.Items.Add(_resultItem);
            }
        }

        /// <summary>
        /// Alarms coming from measurement
        /// </summary>
        public string MeasurementAlarms { set { lblMeasurementAlarms.Text = value; } }

        /// <summary>
        /// Buffer label
        /// </summary>
        public string BuffersType { set { labelBuffersId.Text = value; } }

        /// <summary>
        /// Last measured value
        /// </summary>
        public string MeasuredValue { set { labelSecondaryMeasure.Text = value; } }

        /// <summary>
        /// Temperature value
        /// </summary>
        public string TemperatureValue { set { labelTemperatureValue.Text = value; } }

        /// <summary>
        /// Elapsed time of calibration measurement
        /// </summary>
        public TimeSpan ElapsedTime
        {
            set
            {
                // Replaces any value set through DelayedTime, since both setters write this field.
                _elapsed = value;
                DisplayTimesInformation();
            }
        }

        /// <summary>
        /// Maximum duration time of calibration measurement
        /// </summary>
        public TimeSpan MaximumDuration
        {
            set
            {
                _maxDuration = value;
                DisplayTimesInformation();
            }
        }

        /// <summary>
        /// Delayed time before calibration measurement
        /// </summary>
        public TimeSpan DelayedTime
        {
            set
            {
                // Reuses _elapsed, so a later ElapsedTime or MaximumDuration call redraws the
                // label in elapsed/maximum form, with this delay as the elapsed part until
                // ElapsedTime overwrites it.
                _elapsed = value;
                DisplayDelayInformation();
            }
        }

        /// <summary>
        /// Stability percent
        /// </summary>
        public int StabilityPercent
        {
            set
            {
                // The text shows the raw value while the bar is capped: 130 gives "130%" but a bar
                // value of 100. Negative values are not clamped.
                pairsStabilityPercent.NormalText = string.Format(CultureInfo.CurrentCulture, "{0:0}%", value);
                stabilityBar.Value = Math.Min(100, value);
            }
        }

        /// <summary>
        /// Stability displayed or not
        /// </summary>
        public bool StabilityVisible
        {
            set
            {
                stabilityBar.Visible = value;
                pairsStabilityPercent.Visible = value;
            }
        }

        /// <summary>
        /// Stirrer organ displayed or not
        /// </summary>
        public bool StirrerVisible { set { clStirring.Visible = value; } }

        /// <summary>
        /// Stirring percent speed
        /// </summary>
        public int StirringSpeedPercent { set { clStirring.SelectedIndex = value; } }

        #endregion

        #region Construction/destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger">Debug logger</param>
        /// <param name="player">Sound player</param>
        public CalibrationMeasurementView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            // Adds 101 entries, 0 through 100, so an index equals its percent;
            // StirringSpeedPercent depends on this when it assigns the percent as SelectedIndex.
            for (int iter = 0; iter <= 100; ++iter)
            {
                clStirring.Items.Add(string.Format(Resources.StirringFormat, iter));
            }
            clStirring.SelectedIndex = 0;

            // Registers the stirring list for navigation at position 0, 0.
            DefineControlNavigation(0, 0, clStirring);

            // Default colors
            clStirring.TextForeColor = Color.Black;
            // Overrides the white arrow colour set in InitializeComponent.
            clStirring.ArrowsForeColor = Color.Black;
            clStirring.IsSpinChanged = true;
            // Spin arrow taps are routed through ProcessKeyDown, so they follow the same Up/Down
            // rules as hardware keys.
            clStirring.SpinButtonClick += OnStirringChanges;

            // Default values
            StabilityPercent = 0;

            // The status setters dereference this item, so they must not run before this line.
            _resultItem = new ResultItem();
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing">Disposing state </param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check is what keeps
            // this call from failing.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Garbage/destroy all objects. The view is not usable any more
        /// </summary>
        public void Terminate()
        {
            // Clearing drops the shared ResultItem from the box; a later status update would add
            // it back through UpdateResultBox.
            resultBoxStatus.Hide();
            resultBoxStatus.Items.Clear();
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ThreeColorsProgressBar stabilityBar;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelSecondaryMeasure;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelTemperatureValue;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelTimes;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsStabilityPercent;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox resultBoxStatus;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelProbe;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelBuffersId;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel lblMeasurementAlarms;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList clStirring;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationMeasurementView));
            this.stabilityBar = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ThreeColorsProgressBar();
            this.labelSecondaryMeasure = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelTemperatureValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelTimes = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.pairsStabilityPercent = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.resultBoxStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.labelProbe = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelBuffersId = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblMeasurementAlarms = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.clStirring = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.SuspendLayout();
            // 
            // stabilityBar
            // 
            this.stabilityBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.stabilityBar, "stabilityBar");
            this.stabilityBar.Name = "stabilityBar";
            this.stabilityBar.ProgressCornerRadius = 15;
            this.stabilityBar.RoundedCornerRadius = 17;
            this.stabilityBar.Value = 100;
            // 
            // labelSecondaryMeasure
            // 
            this.labelSecondaryMeasure.AutoSize = false;
            this.labelSecondaryMeasure.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.labelSecondaryMeasure, "labelSecondaryMeasure");
            this.labelSecondaryMeasure.Name = "labelSecondaryMeasure";
            this.labelSecondaryMeasure.BorderThickness = -1;
            this.labelSecondaryMeasure.BackColor = System.Drawing.Color.Transparent;
            this.labelSecondaryMeasure.CornerRadius = 0;
            this.labelSecondaryMeasure.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelSecondaryMeasure.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.labelSecondaryMeasure.WordWrap = true;
            // 
            // labelTemperatureValue
            // 
            this.labelTemperatureValue.AutoSize = false;
            this.labelTemperatureValue.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.labelTemperatureValue, "labelTemperatureValue");
            this.labelTemperatureValue.Name = "labelTemperatureValue";
            this.labelTemperatureValue.BorderThickness = -1;
            this.labelTemperatureValue.BackColor = System.Drawing.Color.Transparent;
            this.labelTemperatureValue.CornerRadius = 0;
            this.labelTemperatureValue.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelTemperatureValue.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.labelTemperatureValue.WordWrap = true;
            // 
            // labelTimes
            // 
            this.labelTimes.AutoSize = false;
            this.labelTimes.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.labelTimes, "labelTimes");
            this.labelTimes.Name = "labelTimes";
            this.labelTimes.BorderThickness = -1;
            this.labelTimes.BackColor = System.Drawing.Color.Transparent;
            this.labelTimes.CornerRadius = 0;
            this.labelTimes.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelTimes.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.labelTimes.WordWrap = true;
            // 
            // pairsStabilityPercent
            // 
            this.pairsStabilityPercent.BackColor = System.Drawing.Color.Transparent;
            this.pairsStabilityPercent.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsStabilityPercent.BoldText = "Stability:";
            this.pairsStabilityPercent.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            resources.ApplyResources(this.pairsStabilityPercent, "pairsStabilityPercent");
            this.pairsStabilityPercent.Name = "pairsStabilityPercent";
            this.pairsStabilityPercent.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsStabilityPercent.NormalText = "!50%!";
            // 
            // resultBoxStatus
            // 
            this.resultBoxStatus.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBoxStatus, "resultBoxStatus");
            this.resultBoxStatus.Name = "resultBoxStatus";
            // 
            // labelProbe
            // 
            this.labelProbe.AutoSize = false;
            this.labelProbe.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.labelProbe, "labelProbe");
            this.labelProbe.Name = "labelProbe";
            this.labelProbe.BorderThickness = -1;
            this.labelProbe.BackColor = System.Drawing.Color.Transparent;
            this.labelProbe.CornerRadius = 0;
            this.labelProbe.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelProbe.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.labelProbe.WordWrap = true;
            // 
            // labelBuffersId
            // 
            this.labelBuffersId.AutoSize = false;
            this.labelBuffersId.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.labelBuffersId, "labelBuffersId");
            this.labelBuffersId.Name = "labelBuffersId";
            this.labelBuffersId.BorderThickness = -1;
            this.labelBuffersId.BackColor = System.Drawing.Color.Transparent;
            this.labelBuffersId.CornerRadius = 0;
            this.labelBuffersId.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelBuffersId.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.labelBuffersId.WordWrap = true;
            // 
            // lblMeasurementAlarms
            // 
            this.lblMeasurementAlarms.BackColor = System.Drawing.Color.Transparent;
            this.lblMeasurementAlarms.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblMeasurementAlarms, "lblMeasurementAlarms");
            this.lblMeasurementAlarms.Name = "lblMeasurementAlarms";
            this.lblMeasurementAlarms.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            // 
            // clStirring
            // 
            this.clStirring.ArrowsForeColor = System.Drawing.Color.White;
            this.clStirring.BackColor = System.Drawing.Color.Transparent;
            this.clStirring.IsSpinChanged = true;
            resources.ApplyResources(this.clStirring, "clStirring");
            this.clStirring.Name = "clStirring";
            this.clStirring.SelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.List;
            this.clStirring.ShowArrows = true;
            this.clStirring.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.clStirring.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Title;
            this.clStirring.TextForeColor = System.Drawing.Color.Black;
            this.clStirring.UnSelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.Value = "ChoiceList";
            // 
            // CalibrationMeasurementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.clStirring);
            this.Controls.Add(this.lblMeasurementAlarms);
            this.Controls.Add(this.labelBuffersId);
            this.Controls.Add(this.labelProbe);
            this.Controls.Add(this.resultBoxStatus);
            this.Controls.Add(this.pairsStabilityPercent);
            this.Controls.Add(this.labelTimes);
            this.Controls.Add(this.labelTemperatureValue);
            this.Controls.Add(this.labelSecondaryMeasure);
            this.Controls.Add(this.stabilityBar);
            this.Name = "CalibrationMeasurementView";
            this.Controls.SetChildIndex(this.stabilityBar, 0);
            this.Controls.SetChildIndex(this.labelSecondaryMeasure, 0);
            this.Controls.SetChildIndex(this.labelTemperatureValue, 0);
            this.Controls.SetChildIndex(this.labelTimes, 0);
            this.Controls.SetChildIndex(this.pairsStabilityPercent, 0);
            this.Controls.SetChildIndex(this.resultBoxStatus, 0);
            this.Controls.SetChildIndex(this.labelProbe, 0);
            this.Controls.SetChildIndex(this.labelBuffersId, 0);
            this.Controls.SetChildIndex(this.lblMeasurementAlarms, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Manages the arrow keys in this view
        /// </summary>
        /// <param name="key">Key value</param>
        protected override void ProcessKeyDown(Keys key)
        {
            // Up and Down become view button selections, and clearing the flag stops the same key
            // from also reaching the selected control.
            if (key == Keys.Up)
            {
                OnButtonSelected(ButtonState.Up);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else if (key == Keys.Down)
            {
                OnButtonSelected(ButtonState.Down);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else
            {
                // Other keys reset the flag so the base class forwards them to the selected
                // control.
                SendKeyDownToCurrentSelectableControl = true;
                base.ProcessKeyDown(key);
            }
        }

        /// <summary>
        /// Serve the touch screen event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">arguments</param>
        private void OnStirringChanges(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the event ever carries any other EventArgs
            // type.
            Geneva.Toutatis.WinCE.GraphicLibrary.SpinEventArgs args = (Geneva.Toutatis.WinCE.GraphicLibrary.SpinEventArgs)e;
            // A tapped arrow is handled exactly like the matching key press.
            ProcessKeyDown(args.Key);
        }

        /// <summary>
        /// Displays times value
        /// </summary>
        private void DisplayTimesInformation()
        {
            // Minutes come from the truncated TotalMinutes, so they keep counting past an hour: 1
            // h 5 min 30 s shows "65:30". Seconds come from the Seconds component. The invariant
            // culture keeps the format fixed across locales.
            labelTimes.Text = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00} / {2:00}:{3:00}",
                                                   (int)_elapsed.TotalMinutes, _elapsed.Seconds,
                                                   (int)_maxDuration.TotalMinutes, _maxDuration.Seconds);
        }

        /// <summary>
        /// Displays delayed measure time value
        /// </summary>
        private void DisplayDelayInformation()
        {
            // Same minutes:seconds form without the maximum part; 90 seconds gives "01:30".
            labelTimes.Text = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}",
                                                   (int)_elapsed.TotalMinutes, _elapsed.Seconds);
        }

        #endregion
    }
}
