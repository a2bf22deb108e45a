/*
 * Drives the start screen of an electrode calibration. It fills the view from the run context's
 * measure provider and from the calibration data of the sequencer. It sends each button press and
 * external command either to the sequencer, as a user choice, or to navigation. The context must
 * carry an electrode calibration sequencer before InitializePresentation reads its calibration
 * data. The selected user is shared: SetCurrentUser writes it to the system settings, the
 * sequencer and the view together.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using

    using System;

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion Using

    #region Class
    public class CalibrationStartPresenter : SequencablePresenter<ICalibrationStartView>
    {
        private readonly RunContext _context;

        private readonly ElectrodeCalibrationSequencer _sequencer;

        private readonly SystemSettings _settings;

        #region Constructors
        public CalibrationStartPresenter(
            ICalibrationStartView view,
            RunContext context,
            SystemSettings systemSettings,
            ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            // The context's analysis sequencer must be an electrode calibration sequencer, because
            // the 'as' cast gives null otherwise and later members read _sequencer without a
            // check.
            _sequencer = _context.AnalysisSequencer as ElectrodeCalibrationSequencer;
             _settings = systemSettings;
        }

        #endregion Constructors

        #region Protected Methods
        protected override void InitializePresentation()
        {
            Logger.Log(
                LoggerSeverity.Debug,
                "NAV",
                "{0}.InitializePresentation",
                this);

            HomeButtonState = true;

            View.Text = Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.ElectrodeCalibration);
            View.ProbeDescription = _context.MeasureProvider.Name;
            View.BufferSet = _sequencer.CalibrationData.CalibrationSolutionSetName;

            // The start advices are joined into multiline text once, so the view and the
            // instrument's communication manager receive the same string.
            string advices = StringHelper.ToMultilineText(_sequencer.CalibrationData.StartAdvices);
            View.StartAdvices = advices;
            Instrument.CommunicationManager.SendInformation(advices);

            View.TileBufferText = _sequencer.CalibrationData.BufferOrStandardText;

            // The label repeats the tile's buffer-or-standard text with a trailing colon, so
            // 'Buffer' becomes 'Buffer:'.
            View.LabelBuffer = _sequencer.CalibrationData.BufferOrStandardText + ":";

            // The status stays empty unless the measure provider reports an expired calibration.
            View.ProbeStatus = _context.MeasureProvider.CalibrationExpired
                                   ? Resources.CalibrationExpired
                                   : string.Empty;

            // Pushes the user held in the settings into the sequencer and the view, so the screen
            // opens with the last selected operator.
            SetCurrentUser(_settings.SelectedUser);
        }

        protected override void UpdateButtonsState()
        {
            // Under the electrode calibration start profile the third button is TaskUser; any
            // other profile shows Continue in that place.
            if (Profile == NavigationProfile.ElectrodeCalibrationStart)
            {
                View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.TaskUser);
            }
            else
            {
                View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.Continue);
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch(buttonState)
            {
                // Continue and TaskUser share one path, and which of them appears was chosen by
                // UpdateButtonsState from the profile.
                case ButtonState.Continue:
                case ButtonState.TaskUser:
                {
                    // In the start profile the press is handed to the sequencer as the Start
                    // choice; otherwise navigation moves forward and keeps the current profile.
                    if (Profile == NavigationProfile.ElectrodeCalibrationStart)
                    {
                        SetUserChoice(UserChoice.Start);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Forward, Profile);
                    }
                    break;
                }

                case ButtonState.Cancel:
                case ButtonState.Stop:
                case ButtonState.No:
                {
                    // While the sequencer runs, leaving is sent to it as the Exit choice rather
                    // than by navigating; when it is idle, navigation goes back with no profile.
                    if (_sequencer.IsRunning)
                    {
                        SetUserChoice(UserChoice.Exit);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Back, NavigationProfile.None);
                    }
                    break;
                }

                // Home is treated like Cancel while a run is active; when the sequencer is idle,
                // the base class handles Home.
                case ButtonState.Home:
                {
                    // Test launched
                    if (_sequencer.IsRunning)
                    {
                        SetUserChoice(UserChoice.Exit);
                    }
                    else
                    {
                        base.ProcessButtonSelected(buttonState);
                    }
                    break;
                }
                    
                default:
                {
                    base.ProcessButtonSelected(buttonState);
                    break;
                }
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                // An operator check from outside replaces the current user in the settings, the
                // sequencer and the view; the command parameter must be a User, or the cast
                // throws.
                case ExternalCommandType.CheckOperator:
                {
                    SetCurrentUser((User)command.Parameter);
                    return true;
                }
                    
                // A remote TaskUser is first reported through the control-item handler with the
                // start profile and index 0, and then handled exactly as a local TaskUser press.
                case ExternalCommandType.TaskUser:
                {
                    ControlItemSelectedHandler(
                        this,
                        new ControlItemSelectedEventArgs(NavigationProfile.ElectrodeCalibrationStart, 0));

                    ProcessButtonSelected(ButtonState.TaskUser);
                    return true;
                }

                default:
                {
                    // Commands not handled here go to the base class, and its return value is
                    // passed on.
                    return base.ProcessExternalCommand(command);
                }
            }
        }

        #endregion Protected Methods

        #region Private functions
        private void SetCurrentUser(User user)
        {
            _settings.SelectedUser = user;
            _context.AnalysisSequencer.SelectedUser = user;
            View.Operator = user.ToString();
        }
        #endregion Private functions

    }
    #endregion Class

}
