/*
 * Provides the cell-conditioning screen on top of RunMethodBaseView. It shows drift threshold,
 * duration and temperature as label pairs, a stability bar, and a single cell entry in the
 * inherited result box. The three cell-representation methods share one ResultItem. Create appends
 * it, Update rewrites list slot 0 with it, and Delete hides and empties the box. Update therefore
 * needs a Create since the last Delete, or index 0 will not exist.
 */
using System.ComponentModel;
using System.Drawing;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class CellConditioningView : RunMethodBaseView, ICellConditioningView
    {
        /// <summary>
        /// The one entry shown for the cell, reused by every create and update call. It starts with
        /// NoResult status.
        /// </summary>
        private readonly ResultItem _driftItem;
        private IContainer components;
        private Pairs pairsCellDriftThreshold;
        private ThreeColorsProgressBar pgbStability;
        private Pairs pairsDuration;
        private Pairs pairsTemperature;
        private Label label1;

        public CellConditioningView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            InitializeComponent();
            pgbStability.Value = 0;

            // These run after InitializeComponent, so the resource strings replace the bold texts
            // set in the designer code.
            pairsCellDriftThreshold.BoldText = Resources.CellDriftThreshold;
            pairsDuration.BoldText = Resources.Duration;
            pairsOperator.BoldText = Resources.Operator;
            pairsTemperature.BoldText = Resources.Temperature;

            DefineControlNavigation(0, 0, clStirring);

            _driftItem = new ResultItem { Status = ResultStatus.NoResult };
        }

        public void CreateCellRepresentation(string cellState, string cellDrift)
        {
            _driftItem.MainResultText = cellDrift;
            _driftItem.SecondaryResultText = cellState;
            // A null or empty state gives NoResult; any other state gives InRangeMeasure. For
            // example, ("", "12.3") shows the drift with no result status.
            _driftItem.Status = string.IsNullOrEmpty(cellState) ? ResultStatus.NoResult : ResultStatus.InRangeMeasure;
            resultBoxInformation.Items.Add(_driftItem);
        }

        public void UpdateCellRepresentation(string cellState, string cellDrift)
        {
            _driftItem.MainResultText = cellDrift;
            _driftItem.SecondaryResultText = cellState;
            _driftItem.Status = string.IsNullOrEmpty(cellState) ? ResultStatus.NoResult : ResultStatus.InRangeMeasure;
            resultBoxInformation.Items[0] = _driftItem;
        }

        public void DeleteCellRepresentation()
        {
            resultBoxInformation.Hide();
            resultBoxInformation.Items.Clear();
        }

        public string CellDriftThreshold { set { pairsCellDriftThreshold.NormalText = value; } }
        public string Temperature { set { pairsTemperature.NormalText = value; } }
        /// <summary>
        /// The value goes through MathHelper.RestrictTo with bounds 0 and 100 before it reaches the
        /// bar.
        /// </summary>
        public int StabilityProgress { set { pgbStability.Value = MathHelper.RestrictTo(value, 0, 100); } }

        public bool HideStabilityProgress
        {
            // The setter is inverted: true hides the bar and false shows it.
            set { pgbStability.Visible = !value; }
        }

        public string Action
        {
            set { labelAction.Text = value; }
        }

        public string Duration
        {
            set { pairsDuration.NormalText = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so it may still be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each child index is set to 0 in turn, so the last call places label1 at index 0.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CellConditioningView));
            pairsCellDriftThreshold = new Pairs();
            pgbStability = new ThreeColorsProgressBar();
            pairsDuration = new Pairs();
            pairsTemperature = new Pairs();
            label1 = new Label();
            SuspendLayout();

            resources.ApplyResources(resultBoxInformation, "resultBoxInformation");

            resources.ApplyResources(clStirring, "clStirring");
            clStirring.TextFont = ToutatisFont.Bold;

            pairsCellDriftThreshold.BackColor = Color.Transparent;
            pairsCellDriftThreshold.BoldLabelColor = Color.Black;
            pairsCellDriftThreshold.BoldSplitPercent = 34D;
            pairsCellDriftThreshold.BoldText = "Cell drift threshold:";
            pairsCellDriftThreshold.BoldTextFont = ToutatisFont.Bold;
            resources.ApplyResources(pairsCellDriftThreshold, "pairsCellDriftThreshold");
            pairsCellDriftThreshold.Name = "pairsCellDriftThreshold";
            pairsCellDriftThreshold.NormalLabelColor = Color.Black;
            pairsCellDriftThreshold.NormalText = "!50!";
            pairsCellDriftThreshold.RegularTextFont = ToutatisFont.Normal;

            pgbStability.BackColor = Color.Transparent;
            resources.ApplyResources(pgbStability, "pgbStability");
            pgbStability.Name = "pgbStability";
            pgbStability.ProgressCornerRadius = 11;
            pgbStability.RoundedCornerRadius = 13;

            pairsDuration.BackColor = Color.Transparent;
            pairsDuration.BoldLabelColor = Color.Black;
            pairsDuration.BoldSplitPercent = 70D;
            pairsDuration.BoldText = "Time:";
            pairsDuration.BoldTextFont = ToutatisFont.Bold;
            resources.ApplyResources(pairsDuration, "pairsDuration");
            pairsDuration.Name = "pairsDuration";
            pairsDuration.NormalLabelColor = Color.Black;
            pairsDuration.NormalText = "!0!";
            pairsDuration.RegularTextFont = ToutatisFont.Normal;

            pairsTemperature.BackColor = Color.Transparent;
            pairsTemperature.BoldLabelColor = Color.Black;
            pairsTemperature.BoldSplitPercent = 70D;
            pairsTemperature.BoldText = "Temperature:";
            pairsTemperature.BoldTextFont = ToutatisFont.Bold;
            resources.ApplyResources(pairsTemperature, "pairsTemperature");
            pairsTemperature.Name = "pairsTemperature";
            pairsTemperature.NormalLabelColor = Color.Black;
            pairsTemperature.NormalText = "!25!";
            pairsTemperature.RegularTextFont = ToutatisFont.Normal;

            label1.AutoSize = false;
            label1.BackColor = Color.Transparent;
            label1.BorderColor = Color.White;
            label1.BorderThickness = -1;
            label1.CornerRadius = 0;
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.TextFont = ToutatisFont.Bold;
            label1.WordWrap = true;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(label1);
            Controls.Add(pairsTemperature);
            Controls.Add(pairsDuration);
            Controls.Add(pgbStability);
            Controls.Add(pairsCellDriftThreshold);
            Name = "CellConditioningView";
            Controls.SetChildIndex(resultBoxInformation, 0);
            Controls.SetChildIndex(labelAction, 0);
            Controls.SetChildIndex(pairsSolution, 0);
            Controls.SetChildIndex(clStirring, 0);
            Controls.SetChildIndex(pairsOperator, 0);
            Controls.SetChildIndex(pairsBlank, 0);
            Controls.SetChildIndex(pairsCellDriftThreshold, 0);
            Controls.SetChildIndex(pgbStability, 0);
            Controls.SetChildIndex(pairsDuration, 0);
            Controls.SetChildIndex(pairsTemperature, 0);
            Controls.SetChildIndex(label1, 0);
            ResumeLayout(false);
        }
    }
}
