/*
 * Screen for the sample-injection step of a run. The constructor builds the designer controls,
 * hides the remaining-time pair and sets localized bold captions. Callers of
 * IRunSampleInjectionView then push ready-formatted strings through write-only properties.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using Common.Data.Properties;
    using Common.Services;
    using Properties;
    using System;
    using ElriLix.Geneva.WinCE.Tools;

    public partial class RunSampleInjectionView : View, IRunSampleInjectionView
    {
        #region IRunSampleInjectionView Members

        public RunSampleInjectionView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            // Must run first: the control fields are null until it has run.
            this.InitializeComponent();

            // RemainingTime still writes to this hidden pair.
            this.pairRemainingTime.Visible = false;

            this.pairCellDrift.BoldText = Resources.CurrentCellDrift;
            this.pairRemainingTime.BoldText = Resources.RemainingTime;
            // The elapsed-time caption is not reassigned here, so it keeps its designer or
            // resource text.
            this.pairsTemperaure.BoldText = Resources.Temperature;
        }

        #region Properties
        public string CellDrift
        {
            set { this.pairCellDrift.NormalText = value; }
        }

        public string RemainingTime
        {
            set { this.pairRemainingTime.NormalText = value; }
        }

        public string Amount
        {
            // The prefix is added on each set, so pass only the bare value; "2.5" shows as
            // "<Amount text>: 2.5".
            set { this.labelAmount.Text = string.Format("{0}: {1}", CommonDataResources.Amount, value); }
        }

        public string ElapsedTime
        {
            set { this.pairsElapsedTime.NormalText = value; }
        }

        public string Temperature
        {
            set { this.pairsTemperaure.NormalText = value; }
        }
        #endregion

        #endregion

        private void labelAmount_Click(object sender, EventArgs e)
        {

        }
    }
}
