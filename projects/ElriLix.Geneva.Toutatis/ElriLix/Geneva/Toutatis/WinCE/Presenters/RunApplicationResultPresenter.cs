/*
 * Shows the outcome of a finished run. InitializePresentation reads the sequencer's results and
 * fills the view with the blank, the replicate counts, and the temperature and duration of the
 * final result or last replicate. It adds one line per visible operation result with an alarm
 * color, graph panes with curves and equivalence-point tables, and per-operation statistics when
 * replicates exist. It also sets two fields, whether the last replicate was rejected and whether
 * any shown result had an alarm, and UpdateButtonsState reads both to pick buttons and a sound.
 * Button presses and remote commands become user choices for the sequencer: calibration runs can
 * accept or reject, and sample runs can continue or exit.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using Business.Processes;
    using ElriLix.Geneva.WinCE.Tools;
    using Data;
    using WinCE;
    using Common.Services;
    using Data.PCCommunication;
    using System;
    using Views;
    using System.Globalization;
    using Common.Data;

    #endregion

    /// <summary>Run Context Presenter for the <see cref="RunApplicationResultView"/>.</summary>
    public class RunApplicationResultPresenter : SequencablePresenter<IRunApplicationResultView>
    {
        #region Fields

        /// <summary>Analysis context.</summary>
        private readonly RunContext _context;

        /// <summary>
        /// Starts true and is cleared the first time a displayed result carries any alarm, after
        /// which it stays false; UpdateButtonsState uses it to pick the ResultsOk or ErrorAlarm
        /// sound.
        /// </summary>
        private bool _playResultsOkSound;
        private readonly SystemSettings _settings;
        /// <summary>
        /// Cached from the instrument model; on KF instruments no equivalence points are collected
        /// and the graph is initialized in KF mode.
        /// </summary>
        private readonly bool _isKFInstrument;
        /// <summary>
        /// When set, the start button is hidden for calibration runs and a remote Accept is refused
        /// with a message.
        /// </summary>
        private bool _isLastReplicateRejected;

        #endregion

        /// <summary>
        /// The base class receives context.AnalysisSequencer, so context must not be null here.
        /// </summary>
        public RunApplicationResultPresenter(IRunApplicationResultView view, RunContext context, SystemSettings settingsProvider, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            _playResultsOkSound = true;
            _settings = settingsProvider;
            _isKFInstrument = Instrument.ModelParameters.InstrumentType == InstrumentType.KF;
        }

        #region Methods
        /// <summary>Initializes the presentation.</summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);

            SetRunformations(_context, true);

            // For a SampleAnalysisSequencer the flag comes from the Final result; otherwise it
            // comes from the last item of GetAllItems. Without volume calibration only titrant
            // calibration sequencers take the last item, and any other sequencer type leaves the
            // flag false.
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                if (_context.AnalysisSequencer as SampleAnalysisSequencer != null)
                {
                    _isLastReplicateRejected = _context.AnalysisSequencer.Result.AnalysisResults.Final.Rejected;
                }
                else
                {
                    // LINQ Last throws on an empty sequence, so GetAllItems is expected to hold at
                    // least one result here.
                    _isLastReplicateRejected = _context.AnalysisSequencer.Result.AnalysisResults.GetAllItems().Last<SampleAnalysisResults>().Rejected;
                }
            }
            else
            {
                if (_context.AnalysisSequencer as SampleAnalysisSequencer != null)
                {
                    _isLastReplicateRejected = _context.AnalysisSequencer.Result.AnalysisResults.Final.Rejected;
                }
                else if (_context.AnalysisSequencer as TitrantCalibrationSequencer != null)
                {
                    _isLastReplicateRejected = _context.AnalysisSequencer.Result.AnalysisResults.GetAllItems().Last<SampleAnalysisResults>().Rejected;
                }
            }

            // Blank could be present.
            if (_context.SampleAnalysisType.UsesBlank() && _context.Blank != null)
            {
                View.Blank = _context.Blank.AnalysisResults.Final.ToBlankDisplay();
            }

            // Both stay 0 when Replicates is null or empty; the view's replicate counts are then
            // left unset, Final is displayed and the statistics pane is hidden.
            int replicateNumber = 0;
            int validReplicatesCount = 0;

            if (_context.AnalysisSequencer.Result.AnalysisResults.Replicates != null)
            {
                replicateNumber = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();

                if (replicateNumber != 0)
                {
                    View.ReplicateNumber = replicateNumber;
                    // Example: three replicates with one rejected give ReplicateNumber 3 and
                    // ValidReplicatesCount 2.
                    validReplicatesCount += _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count(replicate => !replicate.Rejected);
                    View.ValidReplicatesCount = validReplicatesCount;
                }
            }

            int paneCount = 0; // Zero will hide Graphpanes
            bool isStatisticOnly = false;
            var equivalentPointsAdded = new List<int>();

            // With replicates, the last one is displayed; for three replicates the third is shown.
            SampleAnalysisResults finalOrLastreplicate = replicateNumber == 0
                ? _context.AnalysisSequencer.Result.AnalysisResults.Final
                : _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Last<SampleAnalysisResults>();


            View.Temperature = finalOrLastreplicate.Temperature.ToString(_settings.TemperatureUnit);
            View.Duration = finalOrLastreplicate.Duration.ToHourMinSecond();

            bool hasResult = false;

            foreach (SampleOperationResults sampleOperationResult in finalOrLastreplicate)
            {
                // Reset for each sequence and cleared by the first operation result that reaches
                // the graph branches, so a TitrationResult opens a pane only when it is the first
                // result of its sequence.
                bool hasMeasurement = true; // Until there's a calculated result, we assume every operation yields a measurement

                var equivalentPointsForSequence = new List<EQP>();
                // Cleared per sequence, so the duplicate check on EQPIndex applies within one
                // sequence only.
                equivalentPointsAdded.Clear();

                // Names points EQP1, EQP2 and so on in the order they are met; a repeated index
                // does not count. Example: indices 4, 4, 7 give EQP1 for index 4 and EQP2 for
                // index 7.
                int equivalencePointCount = 0;

                foreach (OperationResult operationResult in sampleOperationResult)
                {
                    EquivalencePointResult equivalencePointResult = operationResult as EquivalencePointResult;

                    if (equivalencePointResult != null && !_isKFInstrument)
                    {
                        EquivalencePoint ep = equivalencePointResult.EquivalencePoint;

                        if (ep != null)
                        {
                            // valid equivalence point
                            if (ep.Status != EquivalencePoint.States.NotDetected && !equivalentPointsAdded.Contains(ep.EQPIndex))
                            {
                                // Ordinate and Volume are cast to Magnitude for their numeric
                                // values, while their string forms become the labels.
                                var point = new EQP
                                {
                                    YValue = ((Magnitude)ep.Ordinate).Value,
                                    YLabel = ep.Ordinate.ToString(),
                                    XValue = ((Magnitude)ep.Volume).Value,
                                    XLabel = ep.Volume.ToString(),
                                    Name = string.Format(CultureInfo.CurrentCulture, "EQP{0}", ++equivalencePointCount)
                                };

                                equivalentPointsAdded.Add(ep.EQPIndex);
                                equivalentPointsForSequence.Add(point);
                            }
                        }
                    }

                    // Result could be filtered...
                    if (!operationResult.Hide)
                    {
                        // One a result is displayed, then...
                        if (_playResultsOkSound && operationResult.Alarms != ResultAlarms.None)
                        {
                            _playResultsOkSound = false;
                        }

                        // A result is displayed (could end in error)...
                        hasResult = true;

                        string alarmString = string.Empty;

                        if (operationResult.Alarms != ResultAlarms.None)
                        {
                            alarmString = operationResult.Alarms.GetLocalizedValues();
                        }

                        // The alarm text is empty when there is no alarm, and the color comes from
                        // GetColorIndicator.
                        View.AddResult(operationResult.ToString(), alarmString, GetColorIndicator(operationResult.Alarms));
                    }

                    // Graph stuff...

                    if (operationResult is VolumeCalibrationResult)
                    {
                        // Every volume calibration result adds a pane, whatever hasMeasurement
                        // holds.
                        ++paneCount;

                        View.ResultCurves.Add(sampleOperationResult.Curve);
                        View.DerivativeCurves.Add(sampleOperationResult.SecondaryCurve);

                        // Manage the equivalent point table
                        View.EquivalentPointsList.Add(equivalentPointsForSequence);

                        // Overwritten for each pane, so the last added pane decides whether the
                        // derivative curve is shown.
                        View.DerivativeCurveVisible = sampleOperationResult.SecondaryCurve != null;

                        // At least one graph.
                        isStatisticOnly = true;

                        // Nothing else to do.
                        hasMeasurement = false;
                    }
                    else if (operationResult != null || operationResult as EquationResult != null)
                    {
                        if (operationResult as TitrationResult != null)
                        {
                            if (hasMeasurement)
                            {
                                // just for first pane
                                ++paneCount;

                                View.ResultCurves.Add(sampleOperationResult.Curve);
                                View.DerivativeCurves.Add(sampleOperationResult.SecondaryCurve);

                                // Manage the equivalent point table
                                View.EquivalentPointsList.Add(equivalentPointsForSequence);

                                View.DerivativeCurveVisible = sampleOperationResult.SecondaryCurve != null;
                            }
                        }

                        // At least one graph.
                        isStatisticOnly = true;
                        hasMeasurement = false;
                    }

                }

            }

            // This flag avoids the animation to the blank for instance). 
            // It is desirable only when user tells the results.
            if (hasResult)
            {
                // The animation runs only when at least one result was shown. Otherwise a single
                // NoResult line is added and the temperature and duration set earlier are blanked.
                View.StartAnimation();
            }
            else
            {
                View.AddResult(Properties.Resources.NoResult, null, StatusIndicator.None);
                View.Temperature = string.Empty;
                View.Duration = string.Empty;
            }

            // Graph data
            View.GraphPaneVisible = isStatisticOnly;

            if (isStatisticOnly)
            {
                // The pane count is passed only when the graph is visible.
                View.NbOfPanes = paneCount;
                View.InitializeGraph(_isKFInstrument);
            }

            // Statistics data
            var replicateList = new List<string>();

            if (replicateNumber > 0)
            {

                int operationCount = 0;

                if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
                {
                    // Counts every operation across all sequences of Final, hidden ones included,
                    // to size the indicator array. Only visible results fill it, so trailing
                    // entries keep the enum's default value.
                    operationCount = _context.AnalysisSequencer.Result.AnalysisResults.Final.SelectMany(result => result).Count<OperationResult>();
                }

                if (operationCount != 0)
                {
                    var indicators = new StatusIndicator[operationCount];
                    int index = 0;
                    View.ReplicatePaneVisible = true;

                    foreach (SampleOperationResults sampleResult in _context.AnalysisSequencer.Result.AnalysisResults.Final)
                    {
                        foreach (OperationResult result in sampleResult.Where(operation => !operation.Hide))
                        {
                            replicateList.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", result.Name, result.Result));
                            replicateList.Add(
                                ResolutionHelper.StatisticToString(result.StandardDeviation, result.RelativeStandardDeviation, ((Magnitude)result.Result).Resolution, result.Result.UnitDescription));
                            indicators[index++] = GetColorIndicator(result.Alarms);
                        }
                    }

                    View.SetReplicateInformation(replicateList, indicators);
                }
            }
            else
            {
                View.ReplicatePaneVisible = false;
            }
        }

        /// <summary>
        /// The base terminates first, then the view is told to release its resources.
        /// </summary>
        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();
            View.Terminate();
        }

        /// <summary>Gets the color indicator.</summary>
        /// <param name="alarm">The alarm.</param>
        private static StatusIndicator GetColorIndicator(ResultAlarms alarm)
        {
            // No alarm gives Success. An alarm that includes either calibration-expired flag gives
            // Warning, even when other flags are set, and any other alarm gives Error. Example:
            // TitrantCalibrationExpired plus another flag gives Warning.
            return (alarm != ResultAlarms.None) ? ((AlarmExtensions.HasFlag(alarm, ResultAlarms.ElectrodeCalibrationExpired) || AlarmExtensions.HasFlag(alarm, ResultAlarms.TitrantCalibrationExpired)) ? StatusIndicator.Warning : StatusIndicator.Error) : StatusIndicator.Success;
        }

        /// <summary>Updates the buttons state.</summary>
        protected override void UpdateButtonsState()
        {
            // Titrant calibration and volume calibration runs share one layout, where the start
            // button is hidden if the last replicate was rejected; sample runs get Home, graph and
            // Skip.
            if (_context.AnalysisSequencer as TitrantCalibrationSequencer != null)
            {
                View.SetButtonsState(ButtonState.HomeAndActionOk, ButtonState.TitrationGraph, 
                    _isLastReplicateRejected ? ButtonState.Hidden : ButtonState.HomeAndActionStart);
            }
            else if (_context.VolumeCalibrationType == VolumeCalibrationType.None)
            {
                View.SetButtonsState(ButtonState.Home, ButtonState.TitrationGraph, ButtonState.HomeAndActionSkip);
            }
            else
            {
                View.SetButtonsState(ButtonState.HomeAndActionOk, ButtonState.TitrationGraph, 
                    _isLastReplicateRejected ? ButtonState.Hidden : ButtonState.HomeAndActionStart);
            }

            // The sound is played each time the buttons are refreshed, chosen from the alarm state
            // gathered in InitializePresentation.
            Player.PlaySound(_playResultsOkSound ? SoundId.ResultsOk : SoundId.ErrorAlarm);
        }

        /// <summary>Processes the button selected.</summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Skip and Start both lead to Next, Ok maps to RejectCalibration, and the home-type
            // buttons hide the results before exiting.
            switch (buttonState)
            {
                case ButtonState.HomeAndActionSkip:
                    SetUserChoice(UserChoice.Next);
                    break;
                case ButtonState.HomeAndActionOk:
                    SetUserChoice(UserChoice.RejectCalibration);
                    break;
                case ButtonState.HomeAndActionStart:
                    SetUserChoice(UserChoice.Next);
                    break;
                case ButtonState.Home:
                case ButtonState.HomeAndActionNo:
                case ButtonState.HomeAndActionStop:
                case ButtonState.TitrationProgress:
                    View.HideResults();
                    SetUserChoice(UserChoice.Exit);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>Processes the external commands.</summary>
        /// <param name="command">The command.</param>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            // Calibration runs handle Accept and Reject. A refused Accept still reports the
            // command as handled after sending its message.
            if (_context.AnalysisSequencer as TitrantCalibrationSequencer != null || _context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                switch (command.Type)
                {
                    case ExternalCommandType.Accept:
                        if (_isLastReplicateRejected)
                        {
                            CommunicationManager.SendMessage("Last replicate is rejected, you cannot accept it, you must use RejectReplicate command");
                        }
                        else
                        {
                            ProcessButtonSelected(ButtonState.HomeAndActionStart);
                        }

                        return true;
                    case ExternalCommandType.Reject:
                        ProcessButtonSelected(ButtonState.HomeAndActionOk);
                        return true;
                    default:
                        break;
                }
            }
            else if (_context.AnalysisSequencer as SampleAnalysisSequencer != null)
            {
                // Sample runs map Replicate and NewTest to the Skip button and Back to Home; every
                // other command goes to the base class.
                switch (command.Type)
                {
                    case ExternalCommandType.Replicate:
                    case ExternalCommandType.NewTest:
                        ProcessButtonSelected(ButtonState.HomeAndActionSkip);
                        return false;
                    case ExternalCommandType.Back:
                        ProcessButtonSelected(ButtonState.Home);
                        return true;
                    default:
                        break;
                }
            }

            return base.ProcessExternalCommand(command);
        }
        #endregion
    }
}
