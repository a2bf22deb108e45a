/*
 * Prepares and drives the start screen for a titrant or volume calibration run, then passes the
 * operator's decision to the analysis sequencer. The screen is filled from the run context, the
 * results repository and the sequencer: the probe, the titrant and its last calibration, the
 * operator, the sample analysis type choices and the replicate number. The Start tile stays
 * disabled until the burette is idle; a burette completion handler re-enables it and then handles
 * remote commands that were queued meanwhile. Buttons and remote PC commands lead to the same
 * paths: a user choice sent to a running sequencer, or navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class TitrantCalibrationStartPresenter : SequencablePresenter<IRunStartView>
    {
        private readonly RunContext _context;
        private readonly AnalysisSequencer _sequencer;
        private readonly IBurette _burette;
        private readonly SystemSettings _settings;
        private readonly IResultsRepository _repository;

        public TitrantCalibrationStartPresenter(IRunStartView view, RunContext context, IResultsRepository repository, SystemSettings systemSettings, ToutatisInstrument instrument) : base(view, context.AnalysisSequencer, instrument)
        {
            _repository = repository;
            _context = context;
            _sequencer = _context.AnalysisSequencer;
            _settings = systemSettings;
            _burette = instrument.Burette;
        }

        #region Events Handlers
        /// <summary>
        /// Runs on the burette's thread, so the tile change is marshalled to the view's
        /// synchronization context. The handler then detaches itself so it fires only once per
        /// presentation.
        /// </summary>
        private void ActionCompletedHandler(object sender, EventArgs args)
        {
            View.SynchronizationContext.Send(() => View.StartTileEnabled = true);
            _burette.OperationCompleted -= ActionCompletedHandler;
            // Commands such as Start that were refused while the burette was busy can be run now.
            ProcessPendingExternalCommands(true);
        }
        #endregion

        #region Overriden Methods
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = true;

            // A context with no volume calibration type means this screen starts a titrant
            // calibration; otherwise it starts a volume calibration, which changes the title, the
            // advice text and whether the last calibration date is shown.
            bool isTitrantCalibration = _context.VolumeCalibrationType == VolumeCalibrationType.None;
            View.Text = isTitrantCalibration ? Resources.TitrantCalibration : Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Blank);

            // Default titrant used when the sequencer is neither of the two known kinds; the later
            // titrant lookups then run on this empty titrant.
            Titrant titrant = new Titrant();
            if (_sequencer is TitrantCalibrationSequencer)
            {
                TitrantCalibrationSequencer titrantSequencer = _sequencer as TitrantCalibrationSequencer;
                titrant = titrantSequencer.UserSelectedCalibrableTitrant.Key;

                View.ProbeDescription = _context.MeasureProvider.Name;
                View.ProbeStatus = _sequencer.UserSelectedSmartProbe.CalibrationExpired ? Resources.CalibrationExpired : string.Empty;
                View.HasSingleProbe = true;
            }
            else if (_sequencer is SampleAnalysisSequencer)
            {
                // For sample analyses the application's first titrant is the one shown and
                // checked.
                titrant = _context.Application.Titrants[0];

                List<string> probeList = new List<string>();
                var sample = _sequencer as SampleAnalysisSequencer;
                bool calibrationExpired;
                // A probe picked by the user takes precedence; otherwise every required probe is
                // listed, and the status reads expired if any one of them is.
                if (sample.UserSelectedSmartProbe != null)
                {
                    probeList.Add(sample.UserSelectedSmartProbe.Name);
                    calibrationExpired = sample.UserSelectedSmartProbe.CalibrationExpired;
                }
                else
                {
                    probeList.AddRange(sample.RequiredSmartProbes.Select(requiredProbe => requiredProbe.Name));
                    calibrationExpired = sample.RequiredSmartProbes.Any(probe => probe.CalibrationExpired);
                }

                View.ProbeDescription = probeList.ToCsvText();
                // With zero or one name the view shows the single-probe layout; two or more names
                // switch to the multi-probe layout.
                View.HasSingleProbe = probeList.Count < 2;
                View.ProbeStatus = calibrationExpired ? Resources.CalibrationExpired : string.Empty;
            }
            View.Titrant = DataHelper.GetTitrantShortInformation(titrant);

            SetCurrentUser(_settings.SelectedUser);
            View.AnalysisType = AnalysisType.TitrantCalibration;

            // The calibration type choices are offered only when a blank result exists for this
            // application; without one the selector is hidden.
            _context.Blank = _repository.GetLastBlank(_context.Application.DatabaseId);
            if (_context.Blank != null)
            {
                // Populate possible choices
                foreach (string choice in SampleAnalysisTypeExtends.TakeTitrantCalibrationTypeChoices())
                {
                    View.AddSampleAnalysisTypeChoice(choice);
                }
            }
            else
                View.HideSampleAnalysisType();

            View.SampleAnalysisType = _context.SampleAnalysisType;

            View.SolutionName = _context.Solution.ToString();
            View.SampleNameEnable = false;

            // A final result means a run has already produced results, so the next replicate
            // number is shown and the sample fields are locked. Zero replicates is counted as one
            // before the increment, so the number is 2; with 3 replicates it is 4.
            if (_sequencer.Result.AnalysisResults.Final != null)
            {
                int count = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (count == 0)
                    count++;

                View.ReplicateNumber = ++count;
                View.SampleNameEnable = false;
                View.SampleAnalysisTypeEnabled = false;
            }

            // View informations for last titrant calibration
            TitrantInformation information = _context.ResultsRepository.GetLastTitrantCalibration(titrant);
            // The last calibration date is shown only for titrant calibrations that have one;
            // otherwise the view shows no data.
            View.LastCalibrationTitrant = (isTitrantCalibration && information.CalibrationDate.HasValue) ? information.CalibrationDate.Value.ToStringChecked() : Resources.NoData;
            View.TitrantStatus = DataHelper.GetTitrantCalibrationExpired(titrant, information) ? Resources.CalibrationExpired : string.Empty;

            // KF instruments always get their own advice; other instruments get titrant or volume
            // calibration advice. The chosen text is also sent to the connected PC.
            string instructions = Instrument.ModelParameters.InstrumentType == InstrumentType.KF ? Resources.RunStartKFAdvice :
                                        isTitrantCalibration ? Resources.TitrantCalibrationStartPresenterStartAdvices : Resources.RunStartPresenterVolumeCalibrationAdvice;
            View.StartAdvices = instructions;
            Instrument.CommunicationManager.SendInformation(instructions);

            // The tile is disabled and the handler attached before the burette state is read, so a
            // completion that happens between the two steps still re-enables the tile. If the
            // burette is already idle, the handler is removed at once.
            View.StartTileEnabled = false;
            _burette.OperationCompleted += ActionCompletedHandler;
            if (_burette.State == BuretteState.Idle)
            {
                _burette.OperationCompleted -= ActionCompletedHandler;
                View.StartTileEnabled = true;
            }
        }

        protected override void TerminatePresentation()
        {
            // When the burette is idle the handler has either been removed at start or has removed
            // itself, so it is detached here only while an operation may still be running.
            if (_burette.State != BuretteState.Idle)
                _burette.OperationCompleted -= ActionCompletedHandler;
            base.TerminatePresentation();
        }

        protected override void UpdateButtonsState()
        {
            // The right button depends on the navigation profile: StartOnEnd after a calibration,
            // an empty slot before run parameters, and Next otherwise. Home appears only before
            // run parameters.
            View.SetButtonsState(ButtonState.Previous, Profile == NavigationProfile.AnalysisBeforeRunParameters ? ButtonState.Home : ButtonState.None,
                    Profile == NavigationProfile.TitrantCalibration_AfterCalibration ? ButtonState.StartOnEnd : Profile == NavigationProfile.AnalysisBeforeRunParameters ? ButtonState.Empty : ButtonState.Next);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Next:
                case ButtonState.StartOnEnd:
                    // The chosen analysis type is stored in the context before the sequencer
                    // continues or the next view opens.
                    _context.SampleAnalysisType = View.SampleAnalysisType;

                    // In these profiles the sequencer is waiting for the operator, so the choice
                    // is handed to it instead of navigating.
                    if (Profile == NavigationProfile.TitrantCalibration_AfterCalibration || Profile == NavigationProfile.RunStart)
                    {
                        SetUserChoice(UserChoice.Select);
                        break;
                    }
                    OnNavigationRequested(NavigationMode.Go, Profile);
                    break;
                case ButtonState.Left:
                case ButtonState.Previous:
                case ButtonState.BackHome:
                case ButtonState.HomeDiscard:
                case ButtonState.Home:
                    // Leaving while a run is in progress must go through the sequencer so it can
                    // exit cleanly; otherwise this is plain back navigation.
                    if (_sequencer.IsRunning)
                        SetUserChoice(UserChoice.Exit);
                    else
                        OnNavigationRequested(NavigationMode.Back);
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.PassOperator:
                    SetCurrentUser((User)command.Parameter);
                    return true;
                case ExternalCommandType.Start:
                    // Returning false refuses a remote Start while the burette is busy, and the
                    // command is not treated as handled.
                    if (_burette.State != BuretteState.Idle)
                        return false;

                    // Puts the presenter into the after-calibration profile first, so the
                    // StartOnEnd button below hands a Select choice to the sequencer.
                    ControlItemSelectedHandler(this, new ControlItemSelectedEventArgs(NavigationProfile.TitrantCalibration_AfterCalibration, 0));
                    ProcessButtonSelected(ButtonState.StartOnEnd);
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }

        #endregion

        /// <summary>
        /// Keeps the system settings, the sequencer and the displayed operator name on the same
        /// user; a null user would fail at ToString.
        /// </summary>
        private void SetCurrentUser(User user)
        {
            _settings.SelectedUser = user;
            _context.AnalysisSequencer.SelectedUser = user;
            View.Operator = user.ToString();
        }
    }
}
