/*
 * Drives the run-start screen shown before a sample analysis. On initialization it fills the view
 * from the run context, the results repository and the sequencer: the title, the last blank, the
 * operator, the replicate number, titrants and probes with their calibration-expiry status, the
 * analysis-type choices, the solution name, the KF cell drift and the start advice. It then hooks
 * analysis-type changes and KF regulation updates, and TerminatePresentation unhooks them. Start
 * requests from the screen buttons and from external PC commands both end in SetUserChoice or a
 * navigation request. The per-type name fields are filled by RemindDefaultValues and read back by
 * UpdateSolution, so switching type swaps the solution name. A detected KF cell overflow sets
 * _cellOverflowed, which disables Back in the RunStart profile and replaces the normal start
 * advice.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Namespaces

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    #endregion Namespaces 

    public class RunStartPresenter : SequencablePresenter<IRunStartView>
    {
        #region Fields

        /// <summary>
        /// Solution names remembered per analysis type, so switching type in the view restores the
        /// name last used for that type.
        /// </summary>
        private string _sampleName;

        private string _qcName;

        private string _blankName;

        /// <summary>
        /// Shared run state; this presenter writes its Blank, SampleAnalysisType and Solution name
        /// for the later analysis steps.
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// The same object as the context's AnalysisSequencer, cast so sequencer-specific members
        /// are reachable; the explicit cast throws if the sequencer is another type.
        /// </summary>
        private readonly SampleAnalysisSequencer _sequencer;

        private readonly IResultsRepository _repository;

        private readonly SystemSettings _settings;

        /// <summary>
        /// Set once start is chosen; after that, Back and Cancel external commands are left
        /// unhandled instead of exiting.
        /// </summary>
        private bool _startSelected;

        /// <summary>
        /// Stays true from the first overflow until the next InitializePresentation; it drives the
        /// Back button, the start advice and whether KF updates are subscribed.
        /// </summary>
        private bool _cellOverflowed;

        /// <summary>
        /// True when the last stored blank holds a blank; it limits the offered analysis types and
        /// downgrades blank-based types requested by the PC.
        /// </summary>
        private bool _isBlankDefined;

        #endregion Fields

        #region Constructor

        public RunStartPresenter(IRunStartView view, RunContext context, SystemSettings settings, IResultsRepository repository, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _repository = repository;

            _context = context;
            _sequencer = (SampleAnalysisSequencer)context.AnalysisSequencer;
            _settings = settings;

            this._isBlankDefined = false;
        }

        #endregion Constructor 

        #region Base class override

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0} - InitializePresentation", this); 
            HomeButtonState = true;

            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                this.View.Text = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.VolumeCalibration;
                this.View.SetTitleIcon(TitleIcon.MethodParameters);
            }
            else
            {
                this.View.Text = this._context.Application.Name;
                this.View.SetTitleIcon(TitleIcon.MethodSettings);
            }

            // Reloaded on every initialization for the current application. ContainsBlank is
            // called on the result, so the repository must return an object here.
            _context.Blank = _repository.GetLastBlank(_context.Application.DatabaseId);
            this._isBlankDefined = _context.Blank.ContainsBlank();
            SetCurrentUser(_settings.SelectedUser);

            // A final result means a replicate of a finished analysis. The number is the replicate
            // count plus one, with zero counted as one: 0 gives 2 and 3 gives 4. Name and type are
            // locked so that replicates match.
            if (_sequencer.Result.AnalysisResults.Final != null)
            {
                int replicateNumber = _sequencer.Result.AnalysisResults.Replicates.Count();
                View.ReplicateNumber = ((replicateNumber != 0) ? replicateNumber : 1) + 1;
                View.SampleNameEnable = false;
                View.SampleAnalysisTypeEnabled = false;                
            }
            else
            {
                // A new analysis shows replicate number 0 and leaves name and type editable.
                View.ReplicateNumber = 0;
                View.SampleNameEnable = true;
                View.SampleAnalysisTypeEnabled = true;
            }

            // OR-ed over every titrant, so a single expired calibration flags the whole titrant
            // line.
            bool titrantCalibrationExpired = false;
            if (this._context.Application.Titrants.Count == 0)
            {
                this.View.Titrant = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.NoTitrantUsed;
            }
            else
            {
                // Builds a comma list: the first titrant is written alone and each later one is
                // prefixed with ", ". Titrants A and B give "A, B".
                string titrantCsv = string.Empty;
                int titrantNumber = 0;
                foreach (Titrant titrant in this._context.Application.Titrants)
                {
                    if (titrantNumber == 0)
                    {
                        titrantCsv = titrant.GetTitrantShortInformation();
                    }
                    else
                    {
                        titrantCsv = titrantCsv + ", " + titrant.GetTitrantShortInformation();
                    }

                    TitrantInformation lastTitrantCalibration = this._context.ResultsRepository.GetLastTitrantCalibration(titrant);
                    titrantCalibrationExpired |= DataHelper.GetTitrantCalibrationExpired(titrant, lastTitrantCalibration);
                    titrantNumber++;
                }

                // Manual back-titration titrants are appended after the regular ones. They are
                // shown only when at least one regular titrant exists, because this branch needs
                // Titrants to be non-empty.
                foreach (AnalysisTitrationMethod titrationMethod in this._context.Application.Methods.OfType<AnalysisTitrationMethod>().
                    Where(titrationMethod => (titrationMethod.BackTitration != null) && (titrationMethod.BackTitration.ManualTitrant != null)))
                {
                    titrantCsv = titrantCsv + ", " + titrationMethod.BackTitration.ManualTitrant.GetTitrantShortInformation();
                }
                
                this.View.Titrant = titrantCsv;
            }

            this.View.TitrantStatus = titrantCalibrationExpired ? ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.CalibrationExpired : string.Empty;

            // Probe information:
            var requiredSmartProbeNames = new List<string>();
            bool smartProbeCalibrationExpired = false;
            if (this._sequencer != null)
            {
                // A probe chosen by the user replaces the required-probe list, so only its name
                // and expiry are shown.
                if (this._sequencer.UserSelectedSmartProbe != null)
                {
                    requiredSmartProbeNames.Add(this._sequencer.UserSelectedSmartProbe.Name);
                    smartProbeCalibrationExpired |= this._sequencer.UserSelectedSmartProbe.CalibrationExpired;
                }
                else
                {
                    requiredSmartProbeNames.AddRange(from requiredProbe in this._sequencer.RequiredSmartProbes select requiredProbe.Name);

                    foreach (ISmartProbe smartProbe in this._sequencer.RequiredSmartProbes)
                    {
                        smartProbeCalibrationExpired |= smartProbe.CalibrationExpired;
                    }
                }
            }

            View.ProbeDescription = requiredSmartProbeNames.ToCsvText();
            // Zero or one probe both count as single.
            View.HasSingleProbe = requiredSmartProbeNames.Count < 2;
            View.ProbeStatus = smartProbeCalibrationExpired ? ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.CalibrationExpired : string.Empty;

            IEnumerable<SampleAnalysisType> sampleAnalysisTypeChoices = SampleAnalysisTypeExtends.TakeSampleAnalysisTypeChoices(this._isBlankDefined);
            foreach (SampleAnalysisType analysisType in sampleAnalysisTypeChoices)
            {
                View.AddSampleAnalysisTypeChoice(analysisType.GetDescription());
            }

            // Order matters. The type is set first, RemindDefaultValues then stores the context
            // solution name under that type, and UpdateSolution reads it back for the view's type.
            View.SampleAnalysisType = _context.SampleAnalysisType;
            RemindDefaultValues();
            UpdateSolution();

            View.StartTileEnabled = true;
            // Reset before the overflow check, because DisplayCellOverflowInformation sets it.
            _cellOverflowed = false;

            bool kfRegulationInformationAvailable = _sequencer.KFRegulationInformationProvider != null;
            View.KFCellStandbyVisible = kfRegulationInformationAvailable;
            // Stability starts at zero until the first regulation update arrives.
            View.KFCellStandbyStability = 0;
            if (kfRegulationInformationAvailable)
            {
                if (_sequencer.KFRegulationInformationProvider.OverflowDetected)
                {
                    DisplayCellOverflowInformation();
                }
                else
                {
                    View.KFCellDrift = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.PleaseWait;
                }
            }

            // Defines start advices:
            if (!this._cellOverflowed)
            {
                // Skipped after an overflow, so the overflow advice set by
                // DisplayCellOverflowInformation is kept. By default an active leveling method
                // selects the volume-calibration advice.
                switch (_context.Application.StartMessage)
                {
                    case StartMessage.KF:
                        View.StartAdvices = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.RunStartPresenterKFStartAdvices;
                        break;
                    case StartMessage.Petroleum:
                        View.StartAdvices = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.RunStartPresenterPetroleumStartAdvices;
                        break;
                    default:
                        View.StartAdvices = this._context.Application.Methods.OfType<LevelingMethod>().Any(method => method.ActiveOnSampleAnalysis)
                            ? ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.RunStartPresenterVolumeCalibrationAdvice
                            : ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.RunStartPresenterRegularStartAdvices;
                        break;
                }
            }

            // Register "when changed" event handlers
            View.SampleAnalysisTypeModified += SampleAnalysisTypeModifiedHandler;
            // Without this subscription, a cell that has already overflowed keeps its overflow
            // warning instead of switching to drift updates.
            if (kfRegulationInformationAvailable && !_cellOverflowed)
            {
                _sequencer.KFRegulationInformationProvider.KFRegulationUpdated += KFRegulationInformationUpdatedHandler;
            }

            // Cleared on each entry, so Back and Cancel from the PC work again until start is
            // chosen.
            _startSelected = false;
            // The chosen advice text is also forwarded to the PC.
            this.Instrument.CommunicationManager.SendInformation(View.StartAdvices);
        }

        protected override void TerminatePresentation()
        {
            // The choices are emptied so the next initialization does not add them twice.
            View.EmptySampleAnalysisTypeChoice();
            View.SampleAnalysisTypeModified -= SampleAnalysisTypeModifiedHandler;
            if ((_sequencer != null) && (_sequencer.KFRegulationInformationProvider != null))
            {
                _sequencer.KFRegulationInformationProvider.KFRegulationUpdated -= KFRegulationInformationUpdatedHandler;
            }

            base.TerminatePresentation();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "It is what it is")]
        protected override void UpdateButtonsState()
        {
            // Back is Unavailable with no profile, Selectable on RunStart unless the cell
            // overflowed, and Selected for every other profile. Next is highlighted whenever a
            // profile is set.
            ButtonState backButton;
            switch (Profile)
            {
                case NavigationProfile.None:
                    backButton = ButtonState.Unavailable;
                    break;
                case NavigationProfile.RunStart:
                    backButton = _cellOverflowed ? ButtonState.Unavailable : ButtonState.Selectable;
                    break;
                default:
                    backButton = ButtonState.Selected;
                    break;
            }

            ButtonState nextButton = Profile == NavigationProfile.None ? ButtonState.Default : ButtonState.Highlighted;
            ((IView)View).SetButtonsState(ButtonState.Available, nextButton, backButton);
        }

        /// <summary>
        /// Available, Activated, DefaultActivated and Home all exit. Selected and Selectable copy
        /// the view's type into the context, then start when the profile is RunStart or navigate to
        /// the current profile otherwise.
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Available:
                case ButtonState.Activated:
                case ButtonState.DefaultActivated:
                case ButtonState.Home:
                    SetUserChoice(UserChoice.Exit);
                    break;
                case ButtonState.Selected:
                case ButtonState.Selectable:
                    this._context.SampleAnalysisType = View.SampleAnalysisType;
                    if (Profile == NavigationProfile.RunStart)
                    {
                        _startSelected = true;
                        SetUserChoice(UserChoice.Start);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Undefined, Profile);
                    }

                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Returns true when the command was handled here; types not handled here go to the base
        /// class.
        /// </summary>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.SampleAnalysisParameters:
                    SampleAnalysisParameters parameters = (SampleAnalysisParameters)command.Parameter;
                    // Without a stored blank, blank variants fall back to their plain forms:
                    // QCWithBlank becomes QC and SampleWithBlank becomes Sample.
                    if (!_isBlankDefined)
                    {
                        switch (parameters.SampleAnalysisType)
                        {
                            case SampleAnalysisType.QCWithBlank:
                                parameters.SampleAnalysisType = SampleAnalysisType.QC;
                                break;
                            case SampleAnalysisType.SampleWithBlank:
                                parameters.SampleAnalysisType = SampleAnalysisType.Sample;
                                break;
                        }
                    }

                    // The PC receives the stored blank whenever the chosen type uses one.
                    if ((parameters.SampleAnalysisType.UsesBlank()) && (_context.Blank != null))
                    {
                        Instrument.CommunicationManager.SendBlankResult(_context.Blank);
                    }

                    // Context type and name are set before RemindDefaultValues so the PC's sample
                    // name is stored under the new type.
                    this._context.SampleAnalysisType = parameters.SampleAnalysisType;
                    this._context.Solution.Name = parameters.SampleName;
                    RemindDefaultValues();
                    SetCurrentUser(new User {Name = parameters.UserName});
                    View.SampleAnalysisType = parameters.SampleAnalysisType;
                    return true;

                case ExternalCommandType.StartMeasurement:
                    // Passes the RunStart profile through the control-item handler before pressing
                    // Selectable, which is the same path a user on the screen takes.
                    ControlItemSelectedHandler(this, new ControlItemSelectedEventArgs(NavigationProfile.RunStart, 0));
                    ProcessButtonSelected(ButtonState.Selectable);
                    return true;

                case ExternalCommandType.TitrantLevelDefined:
                    // The flag is set only when a leveling method is active on sample analysis;
                    // the command counts as handled either way.
                    if (this._context.Application.Methods.OfType<LevelingMethod>().Any(method => method.ActiveOnSampleAnalysis))
                    {
                        this._context.IsLevelingHasBeenDeactivated = true;
                    }

                    return true;

                case ExternalCommandType.BackMeasurement:
                case ExternalCommandType.Cancel:
                    // Once start has been chosen, the command is reported as unhandled rather than
                    // turned into an exit.
                    if (_startSelected)
                    {
                        return false;
                    }

                    ProcessButtonSelected(ButtonState.Available);
                    return true;

                default:
                    return base.ProcessExternalCommand(command);
            }
        }

        #endregion Base class override

        #region Private

        /// <summary>
        /// The user is stored in the settings and the sequencer and shown in the view;
        /// user.ToString is called, so a user must be given.
        /// </summary>
        private void SetCurrentUser(User user)
        {
            _settings.SelectedUser = user;
            _sequencer.SelectedUser = user;
            View.Operator = user.ToString();
        }

        /// <summary>
        /// Each call resets the blank name to its default and takes the QC name from the solution
        /// when it is a Sample. The current solution name then overwrites the field for the current
        /// type. With type QC and name "X", _qcName becomes "X" and _sampleName is unchanged.
        /// </summary>
        private void RemindDefaultValues()
        {
            if (_context.Solution == null)
            {
                return;
            }

            _blankName = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.RunStart_Blank;
            Sample sample = (_context.Solution) as Sample;
            _qcName = sample != null ? sample.QCName : string.Empty;

            switch (_context.SampleAnalysisType)
            {
                case SampleAnalysisType.QC:
                case SampleAnalysisType.QCWithBlank:
                    _qcName = _context.Solution.Name;
                    break;
                case SampleAnalysisType.DefineBlank:
                    _blankName = _context.Solution.Name;
                    break;
                default:
                    _sampleName = _context.Solution.Name;
                    break;
            }
        }

        /// <summary>
        /// Picks the stored name for the view's type. QC and QCWithBlank share _qcName, DefineBlank
        /// uses _blankName, and every other type uses _sampleName. DefineBlank requires the
        /// solution to be a Sample because of the cast.
        /// </summary>
        private void UpdateSolution()
        {
            View.UpdateSolutionDescription();
            if (_context.Solution == null)
            {
                View.Solution = string.Empty;
                View.SolutionName = string.Empty;
                return;
            }

            _context.Solution.Name = View.SampleAnalysisType == SampleAnalysisType.DefineBlank ? _blankName :
                View.SampleAnalysisType == SampleAnalysisType.QC ? _qcName :
                View.SampleAnalysisType == SampleAnalysisType.QCWithBlank ? _qcName : _sampleName;

            View.Solution = (View.SampleAnalysisType == SampleAnalysisType.DefineBlank) ? ((Sample)_context.Solution).ToStringAsBlank() : _context.Solution.ToString();
            // The name alone is shown normally; during volume calibration the full solution text
            // is shown instead.
            View.SolutionName = _context.VolumeCalibrationType == VolumeCalibrationType.None ? _context.Solution.Name : _context.Solution.ToString();
        }

        #region KF Cell standby

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "To support cell overflow risk")]
        private void KFRegulationInformationUpdatedHandler(object sender, KFRegulationUpdatedEventArgs args)
        {
            View.SynchronizationContext.Post(delegate(object o)
            {
                KFRegulationInformation info = ((KFRegulationUpdatedEventArgs)o).RegulationInformation;

                try
                {
                    // Overflow takes priority and skips the warning, drift and stability updates.
                    if (info.OverflowDetected)
                    {
                        DisplayCellOverflowInformation();
                        return;
                    }

                    // Excess water is checked before excess titrant, and neither clears the
                    // warning.
                    if (info.ExcessOfWater)
                    {
                        View.KFWarningMessage = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.ExcessOfWater;
                    }
                    else if (info.ExcessOfTitrant)
                    {
                        View.KFWarningMessage = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.ExcessOfTitrant;
                    }
                    else
                    {
                        View.KFWarningMessage = null;
                    }

                    // An acceptable drift shows only its threshold, rounded to whole units: 9.6
                    // gives "< 10 µg/min". Otherwise the measured drift is shown, or the wait text
                    // while it is NaN.
                    if (info.DriftAcceptable)
                    {
                        View.KFCellDrift = string.Format(CultureInfo.CurrentCulture, "< {0:0} {1}", info.DriftThreshold, "µg/min");
                    }
                    else
                    {
                        View.KFCellDrift = double.IsNaN(info.CellDrift) ? ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.PleaseWait :
                        string.Format(CultureInfo.CurrentCulture, "{0:0} {1}", info.CellDrift, "µg/min");
                    }

                    View.KFCellStandbyStability = Convert.ToInt32(info.StabilityIndicator);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (NullReferenceException)
                {
                }
            }, args);
        }

        /// <summary>
        /// Marks the overflow, shows the warning and the overflow advice, and hides the stability
        /// indicator. It then refreshes the buttons so Back becomes unavailable in RunStart, and
        /// sounds the error alarm.
        /// </summary>
        private void DisplayCellOverflowInformation()
        {
            _cellOverflowed = true;
            this.View.KFWarningMessage = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.CellOverflowRisk;
            this.View.StartAdvices = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.CellOverflowAdvice;
            this.View.KFCellStandbyStabilityVisible = false;
            UpdateButtonsState();
            this.Player.PlaySound(SoundId.ErrorAlarm);
        }

        #endregion KF Cell standby

        /// <summary>
        /// A type change in the view rewrites the solution name from the stored per-type names.
        /// </summary>
        private void SampleAnalysisTypeModifiedHandler(object sender, EventArgs args)
        {
            UpdateSolution();
        }

        #endregion Private
    }
}
