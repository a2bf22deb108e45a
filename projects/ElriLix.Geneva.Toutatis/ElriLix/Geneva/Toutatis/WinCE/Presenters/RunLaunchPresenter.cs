/*
 * Launches a sample analysis or volume calibration run. The constructor publishes its sequencer on
 * the run context, where later sequence screens read it. On start StartAnalysis is called once;
 * its result picks the message and whether Back is offered.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunLaunchPresenter : Presenter<ILaunchView>
    {
        private bool _started;
        private readonly ToutatisApplication _application;
        private readonly SampleAnalysisSequencer _sampleAnalysisSequencer;
        private readonly RunContext _context;

        public RunLaunchPresenter(ILaunchView view, RunContext context, SampleAnalysisSequencer sampleAnalysisSequencer, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _started = false;
            _application = context.Application;
            _context = context;
            _sampleAnalysisSequencer = sampleAnalysisSequencer;
            // RunOperatorIdPresenter reads context.AnalysisSequencer in its constructor, so this
            // assignment has to happen before that screen is built.
            context.AnalysisSequencer = _sampleAnalysisSequencer;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Notice, "NAV", "{0}.InitializePresentation", this);
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Resources.VolumeCalibration;
                View.SetTitleIcon(TitleIcon.BalanceCalibration);
            }
            else
            {
                View.Text = Resources.SampleAnalysis;
                View.SetTitleIcon(TitleIcon.SampleAnalysis);
            }
            
            // A false result is shown as a previous analysis still running.
            _started = _sampleAnalysisSequencer.StartAnalysis(_application);
            View.Message = _started ? Resources.PleaseWait : Resources.PreviousAnalysisRunning;
        }

        protected override void UpdateButtonsState()
        {
            // Back appears only when the start failed; during a started run no button is shown.
            View.SetButtonsState(_started ? ButtonState.None : ButtonState.BackButton, ButtonState.None, ButtonState.None);
        }
    }
}
