/*
 * Starts an electrode calibration when the launch screen is shown and reports whether it could
 * begin. The constructor registers the sequencer as the run context's analysis sequencer.
 * InitializePresentation then asks the sequencer to start, stores the outcome in _started, and
 * shows either the please-wait message or the previous-analysis-running message.
 * UpdateButtonsState reads that flag: it hides every button while the calibration runs and offers
 * only Home when the start was refused.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    public class CalibrationLaunchPresenter : Presenter<ILaunchView>
    {
        /// <summary>
        /// False until StartCalibration reports success; it also selects the button layout.
        /// </summary>
        private bool _started;
        private readonly ElectrodeCalibrationSequencer _sequencer;

        public CalibrationLaunchPresenter(ILaunchView view, RunContext context, ElectrodeCalibrationSequencer electrodeCalibrationSequencer, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            this._started = false;
            this._sequencer = electrodeCalibrationSequencer;
            context.AnalysisSequencer = this._sequencer;
        }

        protected override void InitializePresentation()
        {
            this.Logger.Log(Geneva.WinCE.Tools.LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            this.View.Text = Properties.Resources.ElectrodeCalibration;
            this.View.SetTitleIcon(TitleIcon.WellDissolvedIcon);
            this._started = this._sequencer.StartCalibration();
            this.View.Message = this._started ? Properties.Resources.PleaseWait : Properties.Resources.PreviousAnalysisRunning;
        }

        protected override void UpdateButtonsState()
        {
            if (this._started)
            {
                this.View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
            }
            else
            {
                this.View.SetButtonsState(ButtonState.ButtonHome, ButtonState.None, ButtonState.None);
            }
        }
    }
}
