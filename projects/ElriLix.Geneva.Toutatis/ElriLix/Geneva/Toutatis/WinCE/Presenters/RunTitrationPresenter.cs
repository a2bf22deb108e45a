/*
 * Presenter for the titration run screen: it takes the running titration worker from the analysis
 * sequencer, fills the view with default values and a graph when the screen opens, then mirrors
 * the worker's events onto the view until the screen closes. Worker events come in on the worker's
 * side, so most handlers post their view updates through the view's SynchronizationContext, and
 * the excess titrant handler uses a blocking Send. Time-based throttles limit the cell drift,
 * measurement and, on KF instruments, curve refreshes to about one per second. The skip state in
 * _canSkip and _skippableMessageShown decides whether a Skip button is shown and whether an
 * external StopAndSkip command acts. Handlers are attached in InitializePresentation and detached
 * in TerminatePresentation, so the two calls must stay paired.
 */
using System;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Magnitude = ElriLix.Geneva.Common.Data.Magnitude;
using ResultCurvePoint = ElriLix.Geneva.Toutatis.WinCE.Data.ResultCurvePoint;
using UserMessageBoxType = ElriLix.Geneva.Toutatis.WinCE.Views.UserMessageBoxType;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.WinCE.Tools;
    
    public class RunTitrationPresenter : SequencablePresenter<IRunTitrationView>
    {
        #region private class-attributes

        /// <summary>
        /// Identifier passed to the slow-action monitor so that log entries show which presenter
        /// was slow.
        /// </summary>
        private const string ClassName = "RunTitrationPresenter";

        /// <summary>
        /// Minimal delay (in seconds) between two refreshes of the same information
        /// </summary>
        private const double throtleTimeDelay = 1;

        /// <summary>
        /// Delay (in ms) above which a graph update is considered slow
        /// </summary>
        private const long debugSlowActionsDelayInMs = 900;

        /// <summary>
        /// Current run context
        /// </summary>
        RunContext _context;

        /// <summary>
        /// Current worker
        /// </summary>
        ITitrationWorker _worker;
        User _currentUser;

        /// <summary>
        /// Previous alarm value in order to refresh the warning only
        /// when the alarms change
        /// </summary>
        ResultAlarms _previousAlarm;

        /// <summary>
        /// Last user settings
        /// </summary>
        SystemSettings _settings;

        //Check if it's KF instrument
        //Performance purpose only
        private readonly bool _isKFInstrument;

        //Check of first point
        //Performance purpose only
        private bool _isFirstPointAdded;

        //Main method measurement type.
        //Main measurement can be different from primary axis measurement.
        TitrationMeasurementType _methodMeasurementType;

        //Skip flag
        private bool _canSkip;

        //Special skip flag management
        private bool _skippableMessageShown;

        //Next times at which the display may be refreshed
        private double _nextCurvePointTime = double.MinValue;
        /// <summary>
        /// Starting at double.MinValue means the first event of each kind always passes its
        /// throttle check.
        /// </summary>
        private double _nextCellDriftTime = double.MinValue;
        private double _nextMeasureTime = double.MinValue;

        #endregion

        #region Init

        /// <summary>
        /// Creates a presenter and anchors it to the view
        /// </summary>
        public RunTitrationPresenter(IRunTitrationView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // Taken from the sequencer once at construction; every handler and subscription in
            // this presenter uses this same worker instance.
            _worker = (ITitrationWorker)context.AnalysisSequencer.CurrentOperationWorker;
            if (_worker == null)
                throw new InvalidOperationException("Context's Current Operation Worker is a null reference");
            // Cached once because the KF/non-KF choice is made on every incoming event.
            _isKFInstrument = instrument.ModelParameters.InstrumentType == InstrumentType.KF;
            _context = context;
            _currentUser = settings.SelectedUser;
            _settings = settings;
        }
        #endregion

        #region KF specific code
        /// <summary>
        /// Shows cell drift, its stability and the excess warnings on KF runs, throttled by the
        /// regulation timestamp.
        /// </summary>
        private void KFRegulationUpdated(object sender, KFRegulationUpdatedEventArgs args)
        {
            // Throttle: with a delay of 1, an update at time 10.3 sets the next allowed time to
            // 11.3, so an update at 11.0 is dropped and one at 11.4 is shown and moves the limit
            // to 12.4.
            if (args.RegulationInformation.Time < _nextCellDriftTime)
            {
                return;
            }
            _nextCellDriftTime = args.RegulationInformation.Time + throtleTimeDelay;

            // The event args travel as the post state and are cast back inside the callback, which
            // runs on the UI side.
            View.SynchronizationContext.Post(
                obj =>
                    {
                        KFRegulationInformation regulationInformation = ((KFRegulationUpdatedEventArgs)obj).RegulationInformation;

                        double cellDrift = regulationInformation.CellDrift;
                        try
                        {
                            // A NaN drift clears the field instead of showing "NaN µg/min";
                            // otherwise the drift is rounded to a whole number, e.g. 12.6 becomes
                            // "13 µg/min".
                            View.CellDriftValue =
                                double.IsNaN(cellDrift)
                                    ? string.Empty
                                    : string.Format(CultureInfo.CurrentCulture,
                                                    "{0:0} {1}",
                                                    cellDrift, "µg/min");

                            View.CellDriftStability = Convert.ToInt32(regulationInformation.StabilityIndicator);

                            // Excess of water takes precedence over excess of titrant; when
                            // neither is set the warning is cleared on every accepted update.
                            View.Warning = regulationInformation.ExcessOfWater
                                ? Properties.Resources.ExcessOfWater
                                : regulationInformation.ExcessOfTitrant
                                    ? Properties.Resources.ExcessOfTitrant
                                    : string.Empty;

                            // Buttons are redrawn only when the skip permission actually changes,
                            // not on every regulation update.
                            if (regulationInformation.CanSkip != _canSkip)
                            {
                                _canSkip = regulationInformation.CanSkip;

                                UpdateButtonsState();
                            }
                        }
                        catch (ObjectDisposedException)
                        {
                            //do nothing, it append a lot in KF because updated KF information crash with lock...
                        }
                    },
                args);
        }
        #endregion

        #region Events Handlers

        /// <summary>
        /// Shows the main measurement, the titration duration and the temperature, and raises a
        /// warning when the measurement or temperature is out of range, throttled on the
        /// measurement's elapsed time.
        /// </summary>
        private void MeasureReceivedHandler(object sender, MeasurementEventArgs args)
        {
            if (args.Measurement.ElapsedTime.ToSeconds() < _nextMeasureTime)
            {
                return;
            }
            _nextMeasureTime = args.Measurement.ElapsedTime.ToSeconds() + throtleTimeDelay;
            View.SynchronizationContext.Post(obj =>
                {
                    var measurementSet = (MeasurementSet)obj;

                    //this is the only place where FixCanSkipStateForPandora is and it is only needed
                    //in this place.
                    if (_isKFInstrument == false && _canSkip != _worker.CanSkip)
                    {
                        _canSkip = _worker.CanSkip;

                        UpdateButtonsState();
                    }


                    try
                    {
                        // Uses the method's own measurement type, set in InitializePresentation,
                        // which can differ from the quantity on the graph axis.
                        View.MainMeasureValue = measurementSet.GetMeasure(_methodMeasurementType).ToString();
                        // Duration counts from the titration start, not from the start of the
                        // operation, by subtracting the start offset from the elapsed time.
                        View.DurationValue = (measurementSet.ElapsedTime - measurementSet.TitrationStartElapsedTimeOffset).ToHourMinSecond();
                        View.TemperatureValue = measurementSet.Temperature.ConvertTo(_settings.TemperatureUnit);

                        // Alarm flags are rebuilt from zero on each measurement, so an alarm that
                        // clears is removed from the warning.
                        ResultAlarms alarm = 0;

                        if (measurementSet.MeasureOutOfRange)
                        {
                            alarm |= ResultAlarms.ResultOutOfRange;
                        }

                        if (measurementSet.TemperatureOutOfRange)
                        {
                            alarm |= ResultAlarms.MeasureTemperatureOutOfRange;
                        }

                        // _previousAlarm starts at zero, so while no alarm is ever raised the
                        // warning text is never written from here.
                        if (alarm == _previousAlarm)
                        {
                            //Same alarms - Return to avoid a UI lag
                            return;
                        }

                        _previousAlarm = alarm;

                        // The combined flags become one localized text; a set that has returned to
                        // zero replaces an earlier warning with the zero-alarm text.
                        string error = alarm.GetLocalizedValues();
                        View.Warning = error;
                    }
                    catch (ObjectDisposedException)
                    {
                        //do nothing, it append a lot in KF because updated KF information crash with lock...
                    }

                }, args.Measurement);
        }

        /// <summary>
        /// Draws newly queued curve points; only KF runs are throttled here, using the point time.
        /// </summary>
        private void CurvePointAddedHandler(object sender, CurvePointAddedEventArgs args)
        {
            if (_isKFInstrument)
            {
                if (args.Time < _nextCurvePointTime)
                {
                    return;
                }
                _nextCurvePointTime = args.Time + throtleTimeDelay;
            }
            View.SynchronizationContext.Post(() =>
            {

                // force immediate evaluation
                var points = _worker.TitrationPointQueue.DequeueAll().ToArray();

                // An earlier posted callback may already have drained the queue, leaving nothing
                // for this one.
                if (!points.Any())
                {
                    return;
                }

                // Points are drained from the worker's queue inside the UI callback, so one post
                // can draw several points collected since the previous one.
                var lastPoint = points.Last();

                try
                {
                    //Optimization : display only last point
                    if (_isKFInstrument && _isFirstPointAdded)
                    {
                        // After the first batch on KF, only the newest point of each batch is
                        // drawn; the other dequeued points are not plotted.
                        Action displayLastPoint = () => View.AddGraphData(lastPoint.Time, lastPoint.Volume);

                        DebuggerHelper.MonitorActionDuration(displayLastPoint, debugSlowActionsDelayInMs, ClassName, "CurvePointAddedHandler", "Add point to graph", Logger);
                    }
                    else
                    {
                        // The first batch, and every batch on non-KF instruments, is drawn in
                        // full; setting the flag switches KF runs to last-point mode.
                        View.AddGraphData(points);
                        _isFirstPointAdded = true;
                    }
                }
                //Because we are working on a separate thread the reference can sometimes become null before accessing the reference
                catch (ObjectDisposedException) { } // object disposed. Just swallow the exception and end this activity.
            });
        }

        private void VolumeUpdatedHandler(object sender, VolumeUpdatedEventArgs args)
        {
            // Volume updates are neither throttled nor guarded against ObjectDisposedException.
            View.SynchronizationContext.Post(() => { View.VolumeValue = args.Volume; });
        }

        /// <summary>
        /// Unlike the other handlers, this one calls the view directly on the thread that raised
        /// the event, without posting.
        /// </summary>
        private void MessageRequiredHandler(object sender, MessageEventArgs eventArgs)
        {
            switch (eventArgs.Action)
            {
                case MessageEventArgs.MessageAction.Show:
                    View.ShowUserMessageBox(eventArgs.Message, UserMessageBoxType.Information, null);
                    break;

                case MessageEventArgs.MessageAction.Hide:
                    // Hiding the message also withdraws the skip right that came with a skippable
                    // message.
                    _skippableMessageShown = false;
                    View.HideUserMessageBox();
                    break;

                case MessageEventArgs.MessageAction.ShowWithStopAndSkipButtons:
                    // Remembered so that an external StopAndSkip command can skip even while
                    // _canSkip is false.
                    _skippableMessageShown = true;
                    View.ShowUserMessageBox(eventArgs.Message, UserMessageBoxType.SkippableMeasurement, ProcessButtonSelected, false);
                    break;
            }
        }

        /// <summary>
        /// Shows the prompts for the back-titration excess titrant addition; it does nothing when
        /// the args are null or the worker's method is not an AnalysisTitrationMethod.
        /// </summary>
        private void ExcessTitrantAdditionMessagingHandler(object sender, ExcessTitrantAdditionMessagingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var titrationMethod = _worker.Method as AnalysisTitrationMethod;

            if (titrationMethod == null)
            {
                return;
            }

            // Send blocks the worker's thread until the UI has shown or hidden the message box.
            View.SynchronizationContext.Send(() =>
                {
                    switch (e.AdditionMessage)
                    {
                        case ExcessTitrantAdditionMessage.CheckTitrantUsedForAdditionWithCube:
                            // Manual back titration: the titrant label is built from its solution
                            // name, nominal concentration and unit description.
                            var backTitrant = titrationMethod.BackTitration.ManualTitrant;

                            //"Position a solution cuvette containing{0:} {1}{2:} on stirrer and press continue"
                            string backTitrantName = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
                                backTitrant.SolutionName, backTitrant.NominalConcentration.Value,
                                backTitrant.NominalConcentration.Unit.GetDescription());

                            string message = string.Format(CultureInfo.CurrentCulture,
                                                           Properties.Resources.RunAnalysisAddManuallyBackTitrant,
                                                           titrationMethod.BackTitration.ExcessVolume.Value,
                                                           titrationMethod.BackTitration.ExcessVolume.Unit,
                                                           backTitrantName);

                            // The worker learns that the manual addition is done only when the
                            // message box's action runs and sets ExcessTitrantAdditionEnded.
                            View.ShowUserMessageBox(message, UserMessageBoxType.Information,
                                     action: state => { _worker.ExcessTitrantAdditionEnded = true; });

                            // sending the message to the automatic titrator
                            Instrument.CommunicationManager.SendMessage(message);

                            break;
                            
                        // Automatic back titration: the titrant is looked up by the method's usage
                        // id; First throws InvalidOperationException if no titrant in the
                        // application matches.
                        case ExcessTitrantAdditionMessage.CheckTitrantUsedForAdditionWithAutomaticTitrator:

                            //gets the the currently used back titration titrant
                            var usedTitrant = _context.Application.Titrants.First(
                                titrant => titrant.UsageId == titrationMethod.BackTitration.AutomaticTitrant);

                            message = string.Format(CultureInfo.CurrentCulture,
                                                    Properties.Resources.RunAnalysisAddAutoBackTitrant,
                                                    titrationMethod.BackTitration.ExcessVolume.Value,
                                                    titrationMethod.BackTitration.ExcessVolume.Unit,
                                                    DataHelper.GetTitrantShortInformation(usedTitrant));


                            // The Skip box sends its button back into ProcessButtonSelected, so
                            // pressing Skip skips the current operation.
                            View.ShowUserMessageBox(message, UserMessageBoxType.Skip, ProcessButtonSelected);

                            //After displaying the message, we don't do anything
                            //We let the automatic titrator do its job, computing the right amount of titrant to add.
                            break;

                        case ExcessTitrantAdditionMessage.Fill:
                            // The fill prompt also offers Skip through ProcessButtonSelected.
                            View.ShowUserMessageBox(Properties.Resources.RunAnalysisBackTitrantFill, UserMessageBoxType.Skip, ProcessButtonSelected);
                            break;

                        case ExcessTitrantAdditionMessage.HideUserMessage:
                            View.HideUserMessageBox();
                            break;
                    }
                });
        }
        #endregion

        #region Overriden methods

        /// <summary>
        /// Initializes the presentation
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", new object[] { this });

            // The home button is disabled and skipping is off until the worker reports otherwise.
            HomeButtonState = false;
            _canSkip = false;

            View.VolumeValue = 0;
            View.DurationValue = string.Empty;

            //Default temperature is 25
            var defaultTemperature = new Celsius(25).ConvertTo(_settings.TemperatureUnit);
            // The temperature field shows 25 °C in the user's unit until the first measurement
            // arrives.
            View.TemperatureValue = defaultTemperature;
            View.TemperatureUnit = _settings.TemperatureUnit.GetDescription();

            View.StirringSpeedPercent = _worker.Method.StirrerSpeed;

            SetRunformations(_context);


            // The blank result is shown only when the analysis type uses a blank and one exists in
            // the context.
            if (_context.SampleAnalysisType.UsesBlank() && _context.Blank != null)
            {
                View.Blank = _context.Blank.AnalysisResults.Final.ToBlankDisplay();
            }

            // When a final result already exists, the replicate number is the replicate count plus
            // one, treating zero replicates as one: 0 gives 2, 3 gives 4.
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                var replicateCount = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();

                if (replicateCount == 0)
                {
                    replicateCount = 1;
                }

                View.ReplicateNumber = replicateCount + 1;

            }


            // Re-read from the sequencer to check its type; when it is not a titration worker only
            // an error is logged, and the subscriptions below still use _worker.
            var worker = _context.AnalysisSequencer.CurrentOperationWorker as ITitrationWorker;

            if (worker != null)
            {
                View.ProgressMessage = Properties.Resources.ApplicationAnalysisInProgress + " - " + worker.Method.Name;

                _methodMeasurementType = worker.Method.MeasurementType;

                if (_isKFInstrument)
                {
                    // KF runs plot drift against volume and show a cell drift field, initially
                    // "---", until the first regulation update.
                    View.InitializeGraph(CurveAbscisseType.Volume, CurveOrdinateType.DriftInMicrogramPerMinute,ResultCurveExtensions.GetMinimumRange(CurveOrdinateType.DriftInMicrogramPerMinute));
                    View.CellDriftValue = "---";
                    View.CellDriftVisible = true;
                    View.PrimaryAxisFormatString = "N3";
                }
                else
                {
                    // Other instruments plot the method's measurement against time, with a minimal
                    // axis range that depends on the ordinate type.
                    var primaryOrdinateType = worker.Method.MeasurementType.ConvertToCurveOrdinateType();
                    double primaryOrdinateMinimalRange = primaryOrdinateType.GetMinimumRange();

                    View.InitializeGraph(CurveAbscisseType.Time, primaryOrdinateType, primaryOrdinateMinimalRange);
                    View.MainMeasureValue = string.Empty;

                    // Potential, absorbance and pH get 1, 3 and 2 decimals; any other ordinate
                    // type leaves the axis format unchanged.
                    switch (primaryOrdinateType)
                    {
                        case CurveOrdinateType.Potential:
                            View.PrimaryAxisFormatString = "N1";
                            break;

                        case CurveOrdinateType.Absorbance:
                            View.PrimaryAxisFormatString = "N3";
                            break;

                        case CurveOrdinateType.pH:
                            View.PrimaryAxisFormatString = "N2";
                            break;
                    }
                }
            }
            else
            {
                Logger.Log(LoggerSeverity.Error, "RUN",
                       "{0}.InitializePresentation: Bad worker type. Expected 'titration', get {1}",
                       new object[] { this, _context.AnalysisSequencer.CurrentOperationWorker.GetType() });
            }
            //Event subscriptions
            _worker.KFRegulationUpdated += KFRegulationUpdated;
            _worker.CurvePointAdded += CurvePointAddedHandler;
            _worker.VolumeUpdated += VolumeUpdatedHandler;
            _worker.MeasureReceived += MeasureReceivedHandler;
            _worker.MessageRequired += MessageRequiredHandler;
            _worker.ExcessTitrantAdditionMessaging += ExcessTitrantAdditionMessagingHandler;
        }

        /// <summary>
        /// Stop and stirrer buttons are always present; Skip is added only while _canSkip is true.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.Stirrer, _canSkip ? ButtonState.Skip : ButtonState.None);
        }

        /// <summary>
        /// Notify the the corresponding button was pressed. Some actions are mandatory.
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Handles buttons from the screen, from message boxes and from external StopAndSkip
            // commands alike.
            switch (buttonState)
            {
                case ButtonState.Stop:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;

                // Back is swallowed here so that it never reaches the base handling during a run.
                case ButtonState.Back:
                    break;

                case ButtonState.Skip:
                    // The skippable message flag is cleared before skipping so that a later
                    // StopAndSkip command cannot skip twice.
                    _skippableMessageShown = false;
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;

                case ButtonState.StirringUp:
                case ButtonState.StirringDown:
                    // Adjusts the speed by one step up or down and shows the value the worker
                    // returns.
                    View.StirringSpeedPercent = _worker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                // The command counts as handled even when skipping is not allowed and nothing
                // happens.
                case ExternalCommandType.StopAndSkip:
                    if (_canSkip || _skippableMessageShown)
                    {
                        ProcessButtonSelected(ButtonState.Skip);
                    }

                    return true;

                // Hides any message box shown by this screen and reports the command as handled.
                case ExternalCommandType.HideUserMessage:
                    // hiding the user message
                    View.HideUserMessageBox();

                    return true;
            }
            // Commands not handled above go to the base presenter.
            return base.ProcessExternalCommand(command);
        }

        /// <summary>
        /// Detaches exactly the six handlers attached in InitializePresentation before the base
        /// teardown.
        /// </summary>
        protected override void TerminatePresentation()
        {
            //Events desubscriptions, otherwise the worker keeps the presenter alive
            _worker.KFRegulationUpdated -= KFRegulationUpdated;
            _worker.CurvePointAdded -= CurvePointAddedHandler;
            _worker.VolumeUpdated -= VolumeUpdatedHandler;
            _worker.MeasureReceived -= MeasureReceivedHandler;
            _worker.MessageRequired -= MessageRequiredHandler;
            _worker.ExcessTitrantAdditionMessaging -= ExcessTitrantAdditionMessagingHandler;

            base.TerminatePresentation();
        }
        #endregion
    }
}
