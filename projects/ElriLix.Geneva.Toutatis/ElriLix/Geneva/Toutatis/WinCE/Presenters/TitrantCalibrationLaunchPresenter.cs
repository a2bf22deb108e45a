/*
 * Starts a titrant or volume calibration when its launch screen initializes. The constructor
 * registers the sequencer on the run context as its analysis sequencer so that it can be reached
 * from there later. The start result decides both the message and the buttons: a successful start
 * shows "please wait" with no way back. A refused start reports that a previous analysis is
 * running and offers Previous.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	public class TitrantCalibrationLaunchPresenter : Presenter<ILaunchView>
	{
		private bool _started;
		private readonly TitrantCalibrationSequencer _titrantCalibrationSequencer;
		private readonly RunContext _context;

		public TitrantCalibrationLaunchPresenter(ILaunchView view, RunContext context, TitrantCalibrationSequencer titrantCalibrationSequencer, ToutatisInstrument instrument)
			: base(view, instrument)
		{
			_started = false;
			_context = context;
			_titrantCalibrationSequencer = titrantCalibrationSequencer;
			context.AnalysisSequencer = _titrantCalibrationSequencer;
		}

		protected override void InitializePresentation()
		{
			Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
			// A volume calibration type other than None switches the title from titrant
			// calibration to volume calibration.
			View.Text = _context.VolumeCalibrationType == VolumeCalibrationType.None ? Resources.TitrantCalibration : Resources.VolumeCalibration;
			View.SetTitleIcon(TitleIcon.Run);
			_started = _titrantCalibrationSequencer.StartTitrantCalibration();
			View.Message = _started ? Resources.PleaseWait : Resources.PreviousAnalysisRunning;
		}

		protected override void UpdateButtonsState()
		{
			// The arrow slot always shows FastForward; only the left button depends on whether the
			// start succeeded.
			View.SetButtonsState(_started ? ButtonState.None : ButtonState.Previous, ButtonState.FastForward, ButtonState.None);
		}
	}
}
