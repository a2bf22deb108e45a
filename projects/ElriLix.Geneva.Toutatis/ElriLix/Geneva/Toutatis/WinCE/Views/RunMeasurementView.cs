/*
 * Provides the measurement-run screen. It adds a two-row result box, a stability percentage with a
 * bar, and a warning line to RunMethodBaseView. CreateResult appends the measure row and the
 * time/temperature row, then starts the box animation. UpdateResult rewrites items 0 and 1 in
 * place, so CreateResult must have run since the last DeleteResult. DeleteResult hides the box and
 * clears both rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class RunMeasurementView : RunMethodBaseView, IRunMeasurementView
    {
        private IContainer components;
        private ThreeColorsProgressBar pgbStability;
        private Pairs pairsStability;
        private AnimatedLabel labelWarning;

        public RunMeasurementView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            InitializeComponent();

            // Clears the warning after InitializeComponent, so any text from resources is not
            // shown.
            labelWarning.Text = string.Empty;
            DefineControlNavigation(0, 0, clStirring);
        }

        public void CreateResult(string mainMeasure, string secondaryMeasure, string temperature, 
                                 TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status)
        {
            resultBoxInformation.Items.Add(new ResultItem(Helpers.ToResultStatus(status), mainMeasure, secondaryMeasure));
            // Minutes come from truncated TotalMinutes, so the count does not wrap at an hour. For
            // example, an elapsed time of 1:15:30 with a 10-minute maximum and temperature "25 °C"
            // gives "75:30 / 10:00        25 °C".
            var time = string.Format(CultureInfo.InvariantCulture,"{0:00}:{1:00} / {2:00}:{3:00}        {4}", (int)elapsedTime.TotalMinutes, elapsedTime.Seconds, (int)maxDuration.TotalMinutes, maxDuration.Seconds, temperature);
            // The time row has null secondary text and takes the same status as the measure row.
            resultBoxInformation.Items.Add(new ResultItem(Helpers.ToResultStatus(status), time, null));
            resultBoxInformation.StartAnimation();
        }

        public void UpdateResult(string mainMeasure, string secondaryMeasure, string temperature, 
                                 TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status)
        {
            var resultItem = resultBoxInformation.Items[0];
            resultItem.MainResultText = mainMeasure;
            // A null secondary measure is stored as an empty string.
            resultItem.SecondaryResultText = string.IsNullOrEmpty(secondaryMeasure) ? string.Empty : secondaryMeasure;
            resultItem.Status = Helpers.ToResultStatus(status);
            // Each edited item is written back to its own index: item 0 holds the measure and item
            // 1 holds the time.
            resultBoxInformation.Items[0] = resultItem;

            var timeItem = resultBoxInformation.Items[1];
            timeItem.MainResultText = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00} / {2:00}:{3:00}        {4}", (int)elapsedTime.TotalMinutes, elapsedTime.Seconds, (int)maxDuration.TotalMinutes, maxDuration.Seconds, temperature);
            timeItem.Status = Helpers.ToResultStatus(status);
            resultBoxInformation.Items[1] = timeItem;
        }

        public void DeleteResult()
        {
            resultBoxInformation.Hide();
            resultBoxInformation.Items.Clear();
        }

        public int StabilityPercent { set
        {
            // The text shows the raw value, so 150 reads "150%" while Math.Min holds the bar at
            // 100. Only the top of the range is capped.
            pairsStability.NormalText = string.Format(CultureInfo.CurrentCulture, "{0:0}%", value);
            pgbStability.Value = Math.Min(100, value);
        } }

        public string Status { set { labelAction.Text = value; } }
        public string Warning { set { labelWarning.Text = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Bounds below are assigned after the ApplyResources calls, so they take precedence
        /// over any layout from resources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RunMeasurementView));
            pgbStability = new ThreeColorsProgressBar();
            pairsStability = new Pairs();
            labelWarning = new AnimatedLabel();
            SuspendLayout();

            resources.ApplyResources(resultBoxInformation, "resultBoxInformation");

            clStirring.TextFont = ToutatisFont.Bold;

            pgbStability.BackColor = Color.Transparent;
            resources.ApplyResources(pgbStability, "pgbStability");
            pgbStability.Name = "pgbStability";
            pgbStability.ProgressCornerRadius = 15;
            pgbStability.RoundedCornerRadius = 17;

            pairsStability.BackColor = Color.Transparent;
            pairsStability.BoldLabelColor = Color.Black;
            pairsStability.BoldText = "Stability:";
            pairsStability.BoldTextAlignment = ToutatisTextAlignment.Center;
            pairsStability.BoldTextFont = ToutatisFont.Bold;
            resources.ApplyResources(pairsStability, "pairsStability");
            pairsStability.Name = "pairsStability";
            pairsStability.NormalLabelColor = Color.Black;
            pairsStability.RegularTextFont = ToutatisFont.Normal;

            labelWarning.BackColor = Color.Transparent;
            labelWarning.ForeColor = Color.Coral;
            resources.ApplyResources(labelWarning, "labelWarning");
            labelWarning.Name = "labelWarning";
            labelWarning.TextAlignment = ToutatisTextAlignment.Left;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(labelWarning);
            Controls.Add(pairsStability);
            Controls.Add(pgbStability);
            Name = "RunMeasurementView";
            // the run's lines, the result box (measure pair of 60 px and time line of 45, made before the view is first shown), stability and warning
            PlaceRunLines();
            resultBoxInformation.Bounds = new Rectangle(10, 180, 620, 115);
            pgbStability.Bounds = new Rectangle(10, 300, 620, 36);
            pairsStability.Bounds = new Rectangle(10, 340, 620, 30);
            labelWarning.Bounds = new Rectangle(10, 375, 620, 25);
            Controls.SetChildIndex(labelAction, 0);
            Controls.SetChildIndex(pairsOperator, 0);
            Controls.SetChildIndex(pairsSolution, 0);
            Controls.SetChildIndex(clStirring, 0);
            Controls.SetChildIndex(pairsBlank, 0);
            Controls.SetChildIndex(resultBoxInformation, 0);
            Controls.SetChildIndex(pgbStability, 0);
            Controls.SetChildIndex(pairsStability, 0);
            Controls.SetChildIndex(labelWarning, 0);
            ResumeLayout(false);
        }
    }
}
