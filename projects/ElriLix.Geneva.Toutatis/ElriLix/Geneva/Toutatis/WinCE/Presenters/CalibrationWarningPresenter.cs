/*
 * Shows a confirmation screen before calibration replicates are rejected, and passes the user's
 * answer back to the analysis sequencer that owns the run. The constructor works out which kind of
 * calibration is running from the sequencer's runtime type, and the run context's volume
 * calibration type takes priority over that. InitializePresentation fills the title, two labelled
 * lines and a warning text, based on that kind and on the choice the sequencer already holds. The
 * buttons and the instrument's external Start and Stop commands both end in SetUserChoice with
 * either ConfirmRejection or CancelRejection.
 */
using System;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CalibrationWarningPresenter : SequencablePresenter<ICalibrationWarningView>
    {
        private readonly RunContext _context;
        private readonly ElectrodeCalibrationSequencer _electrodeCalibrationSequencer;
        private readonly TitrantCalibrationSequencer _titrantCalibrationSequencer;
        /// <summary>
        /// Read once in InitializePresentation. It picks the warning text and decides whether an
        /// external Stop confirms the rejection.
        /// </summary>
        private bool _rejectFullCalibration;

        public CalibrationWarningPresenter(ICalibrationWarningView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            // The titrant cast is only tried when this one fails, so at most one of the two
            // sequencer fields is set. Both stay null when the sequencer is of some other type.
            _electrodeCalibrationSequencer = context.AnalysisSequencer as ElectrodeCalibrationSequencer;
            if (_electrodeCalibrationSequencer == null)
            {
                _titrantCalibrationSequencer = context.AnalysisSequencer as TitrantCalibrationSequencer;
            }
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.Analysis);
            // The sequencer's stored choice tells a full-calibration reject apart from a reject of
            // single replicates.
            _rejectFullCalibration = _context.AnalysisSequencer.GetUserChoice() == UserChoice.RejectFullCalibration;

            // Volume calibration is checked first, so it wins even when the sequencer is also an
            // electrode or titrant calibration sequencer.
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Resources.VolumeCalibration;
                View.Line1Title = Resources.Standard;
                if (_context.Solution != null)
                {
                    View.Line1Value = _context.Solution.ToString();
                }

                View.Line2Title = Resources.CalibrationTitrantTitle;
                switch(_context.VolumeCalibrationType)
                {
                    // Sample and Titrant1 both show the first titrant of the application, and
                    // Titrant2 needs at least two titrants. Any other volume type leaves
                    // Line2Value as it was.
                    case VolumeCalibrationType.Sample:
                    case VolumeCalibrationType.Titrant1:
                        View.Line2Value = _context.Application.Titrants[0].ToShortString();
                        break;
                    case VolumeCalibrationType.Titrant2:
                        View.Line2Value = _context.Application.Titrants[1].ToShortString();
                        break;
                }

                View.Warning = _rejectFullCalibration ? Resources.CalibrationWithNoReplicateRejectWarning : Resources.CalibrationWithReplicatesRejectWarning;

            }
            else if (_electrodeCalibrationSequencer != null)
            {
                View.Text = Resources.ElectrodeCalibration;
                View.Line1Title = Resources.CalibrationElectrodeTitle;
                View.Line1Value = _context.MeasureProvider.Name;
                View.Line2Title = Resources.CalibrationBufferSetTitle;
                View.Line2Value = _electrodeCalibrationSequencer.CalibrationData.BuffersType;
                // Electrode calibration always shows the no-replicate warning, whatever choice the
                // sequencer holds.
                View.Warning = Resources.CalibrationWithNoReplicateRejectWarning;
            }
            else if (_titrantCalibrationSequencer != null)
            {
                View.Text = Resources.TitrantCalibration;
                View.Line1Title = Resources.Standard;
                if (_context.Solution != null)
                {
                    View.Line1Value = _context.Solution.ToString();
                }

                View.Line2Title = Resources.CalibrationTitrantTitle;
                // The selected calibrable titrant's Key is cast to TitrantBase, so it must be one
                // for this line to succeed.
                View.Line2Value = DataHelper.GetTitrantShortInformation((TitrantBase)_titrantCalibrationSequencer.UserSelectedCalibrableTitrant.Key);
                View.Warning = _rejectFullCalibration ? Resources.CalibrationWithNoReplicateRejectWarning : Resources.CalibrationWithReplicatesRejectWarning;
            }
        }

        protected override void UpdateButtonsState()
        {
            // In titrant calibration, the left Abort button appears only when some replicate is
            // still unrejected or the whole calibration is being rejected. Otherwise it is None
            // and the user can only confirm with Accept.
            if (_titrantCalibrationSequencer != null)
            {
                bool oneReplicateIsAccepted = _context.AnalysisSequencer.Result.AnalysisResults.GetAllItems().Any(sar => !sar.Rejected);
                View.SetButtonsState(oneReplicateIsAccepted || ((AnalysisSequencer)_titrantCalibrationSequencer).GetUserChoice() == UserChoice.RejectFullCalibration
                                         ? ButtonState.Abort : ButtonState.None, ButtonState.Empty, ButtonState.Accept);
            }
            else
            {
                View.SetButtonsState(ButtonState.Abort, ButtonState.Empty, ButtonState.Accept);    
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Home counts as cancelling the rejection, the same as Abort, so the sequencer always
            // gets an answer before the screen is left.
            switch (buttonState)
            {
                case ButtonState.Abort:
                case ButtonState.Home:
                    SetUserChoice(UserChoice.CancelRejection);
                    break;
                case ButtonState.Accept:
                    SetUserChoice(UserChoice.ConfirmRejection);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            // For titrant and volume calibration, Start always confirms. Stop confirms only on a
            // full-calibration reject and otherwise falls through to the base handling.
            if (_titrantCalibrationSequencer != null || _context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                switch (command.Type)
                {
                    case ExternalCommandType.Start:
                        ProcessButtonSelected(ButtonState.Accept);
                        return true;
                    case ExternalCommandType.Stop:
                        if (_rejectFullCalibration)
                        {
                            ProcessButtonSelected(ButtonState.Accept);
                            return true;
                        }
                        break;
                }
            }
            else if (_electrodeCalibrationSequencer != null)
            {
                // For electrode calibration only Stop confirms. Start goes on to the base
                // handling.
                switch (command.Type)
                {
                    case ExternalCommandType.Stop:
                        ProcessButtonSelected(ButtonState.Accept);
                        return true;
                }
            }
            return base.ProcessExternalCommand(command);
        }
    }
}
