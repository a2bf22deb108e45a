/*
 * Runs one titration analysis. It looks up the method's titrant, builds an addition worker and a
 * detection worker from the method's parameter types, then loops on probe measurements that
 * MeasureHandler signals through an AutoResetEvent. Each measurement passes through sample
 * preparation, volume reporting and dosing regulation, and each new curve point goes through curve
 * building, derivative computation, equivalence point detection and publication. The loop ends on
 * a stop cause, a user stop or skip, probe disconnection, or a long run without measurements.
 * Stirring then stops and the syringe refills, and only a successful run collects alarms and
 * computes results.
 */
using System;
using System.Globalization;
using System.Threading;

using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal sealed class TitrationWorker : OperationWorker, ITitrationWorker, IMeasurementProvider, IKFRegulationInformationProvider, IMessageProvider
    {
        #region Fields

        /// <summary>
        /// Read after the loop ends: when it holds Exit, the outcome becomes StopAskedByUser even
        /// if the titration succeeded, so no results are computed.
        /// </summary>
        public UserChoice ForegroundUserChoice;

        /// <summary>
        /// MeasureHandler sets this on each probe measurement, and the loop waits on it for 50 ms
        /// at a time. Because it resets automatically, several measurements arriving between two
        /// waits count as one, and _measure then holds only the latest.
        /// </summary>
        private readonly AutoResetEvent _measureSignal = new AutoResetEvent(false);
        private readonly ToutatisApplication _application;
        private readonly IViewNavigator _viewNavigator;
        private readonly IMeasureProvider _measureProvider;
        private readonly IStirrer _stirrer;
        private readonly IBurette _burette;
        private readonly TitrationDebugger _titrationDebugger;
        private readonly IExternalCommunicationManager _communicationManager;
        /// <summary>
        /// A single instance that MeasureHandler overwrites on each measurement; the loop also
        /// writes its ElapsedTime and TitrationStartElapsedTimeOffset.
        /// </summary>
        private readonly MeasurementSet _measure = new MeasurementSet();

        private SamplePreparationWorker _samplePreparationWorker;
        private AdditionWorker _additionWorker;
        private DetectionWorker _detectionWorker;
        private Titrant _titrant;
        /// <summary>
        /// Only assigned for KF addition parameters; otherwise it stays null and is passed to the
        /// sample preparation worker as it is.
        /// </summary>
        private KFRegulationWorker _regulationWorker;
        /// <summary>
        /// Counts consecutive 50 ms waits that ended without a measurement; each received
        /// measurement resets it to 0.
        /// </summary>
        private int _noMeasureSignaledCounter;
        /// <summary>
        /// Makes sure the titration start offset is captured only once per run.
        /// </summary>
        private bool _isTitrationStartElapsedTimeOffsetSaved;
        /// <summary>
        /// Decides the main curve axes (time or volume), how the displayed volume is computed,
        /// overflow reporting, KF volume totalizing and the shape of the secondary curve.
        /// </summary>
        private readonly bool _isKfWorker;
        private readonly bool _isAmperometricTitration;

        #endregion

        /// <summary>
        /// Only method is checked for null. The instrument's stirrer, burette and communication
        /// manager are read here, and the debugger log is cleared for the new analysis.
        /// </summary>
        internal TitrationWorker(
            AnalysisMethod method,
            RunContext context,
            ToutatisInstrument instrument,
            TitrationDebugger titrationDebugger,
            IViewNavigator viewNavigator)
            : base(context)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }
            Method = method;
            _stirrer = instrument.Stirrer;
            _burette = instrument.Burette;
            _communicationManager = instrument.CommunicationManager;
            // The measure provider comes from the run context rather than from the instrument.
            _measureProvider = RunContext.MeasureProvider;
            _titrationDebugger = titrationDebugger;
            _application = context.Application;
            _noMeasureSignaledCounter = 0;

            _isKfWorker = (instrument.ModelParameters.InstrumentType == InstrumentType.KF);
            _isAmperometricTitration = (Method.MeasurementType == TitrationMeasurementType.uA);

            _viewNavigator = viewNavigator;

            // DoOperation enqueues every published curve point here, so other code can read the
            // points while the run is still going.
            TitrationPointQueue = new ThreadSafeQueue<ResultCurvePoint>();

            Logger.Log(LoggerSeverity.Information, "CTOR", "{0}", this);

            _titrationDebugger.LogClear();
            _titrationDebugger.LogMessage("Toutatis Software: {0}", instrument.SoftwareVersion);
        }

        public Duration PreviousOperationsDuration { get; set; }

        public AnalysisMethod Method { get; private set; }

        #region Events

        public event EventHandler<KFRegulationUpdatedEventArgs> KFRegulationUpdated;

        public event EventHandler<CurvePointAddedEventArgs> CurvePointAdded;

        public event EventHandler<VolumeUpdatedEventArgs> VolumeUpdated;

        #endregion

        /// <summary>
        /// This worker reports no analysis state of its own.
        /// </summary>
        internal override AnalysisState State
        {
            get { return AnalysisState.None; }
        }

        public ThreadSafeQueue<ResultCurvePoint> TitrationPointQueue { get; private set; }

        /// <summary>
        /// Write-only from outside. DoOperation passes it to sample preparation, and in the
        /// volume-calibration branch it blocks on it and then clears it, so it must be set before
        /// such a run.
        /// </summary>
        public ManualResetEvent ForegroundInputEvent { private get; set; }

        /// <summary>
        /// Always false on non-KF instruments, whatever the overflow manager reports.
        /// </summary>
        public bool OverflowDetected
        {
            get { return _isKfWorker && RunContext.OverflowManager.OverflowDetected; }
        }

        /// <summary>
        /// While sample preparation is running, the skip request goes to the sample preparation
        /// worker and the base skip is not invoked.
        /// </summary>
        protected internal override void SkipOperation()
        {
            if (_samplePreparationWorker != null &&
                _samplePreparationWorker.IsRunning)
            {
                _samplePreparationWorker.SkipOperation();
                return;
            }
            base.SkipOperation();
        }

        /// <summary>
        /// Follows the same delegation as SkipOperation, so the answer matches whichever worker
        /// would receive the skip.
        /// </summary>
        protected internal override bool WillSkipNavigate
        {
            get
            {
                if (_samplePreparationWorker != null &&
                    _samplePreparationWorker.IsRunning)
                {
                    return _samplePreparationWorker.WillSkipNavigate;
                }
                return base.WillSkipNavigate;
            }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: Start operation", this);
            _titrationDebugger.LogMessage("Start analysis using application [{0}].", _application.Name);

            // These stay NaN until the first curve point is published; a successful run with no
            // points builds its duration, temperature and volume from NaN.
            var lastResultTime = double.NaN;
            var lastResultTemperature = double.NaN;
            var lastResultVolume = double.NaN;
            // Alarm flags are OR-ed into this throughout the run and after the loop, then passed
            // to result computation on success.
            var resultsAlarms = (ResultAlarms)0;
            // Set when a user skip is taken, so the next measured pass processes one more point
            // before the run may end as Success.
            var skipRequestPending = false;

            OperationResults.Clear();
            // KF runs plot volume against time; other runs plot the measured magnitude against
            // volume.
            OperationResults.Curve = _isKfWorker
                ? new ResultCurve(Method.Name, CurveAbscisseType.Time, CurveOrdinateType.Volume)
                : new ResultCurve(Method.Name, CurveAbscisseType.Volume, CurveExtensions.ConvertToCurveOrdinateType(Method.MeasurementType));
            _communicationManager.SendResultCurve(OperationResults.Curve);
            _stirrer.StartStirring(Method.StirrerSpeed);
            _measureProvider.UseNextSimulationData();

            // The first titrant whose UsageId matches the method is used; any later duplicates are
            // ignored.
            _titrant = RunContext.Application.Titrants.FirstOrDefault(item => item.UsageId == Method.TitrantUsageId);
            // Without a titrant the run fails before the measurement handler is subscribed, so
            // only stirring and the wait handle need cleanup here.
            if (_titrant == null)
            {
                FailureMessage = Resources.NoTitrantInformation;
                Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: no titrant information", this);

                _additionWorker = null;
                _detectionWorker = null;
                _measureSignal.Close();
                _stirrer.StopStirring();

                return OperationEnd.Failure;
            }

            TitrationSyringe titrationSyringe = OperationWorkerFactory.GetTitrationSyringe(_burette, _titrant.SyringeId);
            TitrationData titrationData = OperationWorkerFactory.GetTitrationData();
            var titrationCurve = new TitrationCurve();
            var titrationFirstDerivativeCurve = new FirstDerivativeCurve();

            // Must follow the titrant check, because TitrationInitialize reads _titrant.SyringeId
            // for the syringe speed limits.
            TitrationInitialize(titrationCurve, titrationFirstDerivativeCurve, titrationData);

            var titrantConcentrationManager = new TitrantConcentrationManager(RunContext.ResultsRepository, RunContext.Application.Titrants);

            // Preparation addition handler and data properties
            var additionParams = Method.Addition as IncrementalAdditionParameters;
            // Only incremental and KF addition parameters are supported; any other type throws
            // InvalidOperationException.
            if (additionParams != null)
            {
                _additionWorker = new IncrementalAdditionWorker(Method.MeasurementType, additionParams, titrationData, titrationSyringe, _titrationDebugger);
            }
            else
            {
                var kfAdditionParams = Method.Addition as KFAdditionParameters;
                if (kfAdditionParams != null)
                {
                    _regulationWorker = OperationWorkerFactory.GetKFRegulationWorker(
                        titrationData, kfAdditionParams, RunContext.OverflowManager, titrationSyringe, _titrationDebugger, Logger);

                    _additionWorker = new KFAdditionWorker(Method.MeasurementType, Method.Addition, _regulationWorker, titrationData, titrationSyringe, _titrationDebugger, Logger);
                    // The KF regulation receives the titrant concentration from the manager, keyed
                    // by the method's titrant usage.
                    titrationData.KFRegulation.TitrantConcentration = titrantConcentrationManager.GetConcentration(Method.TitrantUsageId);

                    // The method's limit only lowers the syringe maximum and never raises it: a
                    // maximum of 10 with a method limit of 5 becomes 5, while a method limit of 12
                    // leaves it at 10.
                    if (kfAdditionParams.MaximumSpeedAddition < titrationData.SyringeSpeedLimit.Maximum)
                    {
                        titrationData.SyringeSpeedLimit.Maximum = kfAdditionParams.MaximumSpeedAddition;
                    }
                }
                else
                {
                    throw new InvalidOperationException("unknown titration addition type: " + Method.Addition.GetType());
                }
            }

            // Preparation detection handler
            var epParams = Method.Detection as EPDetectionParameters;
            // The detection type is tried in order EP, IP, angle, then KF, and anything else
            // throws; only the angle detector receives titrationData.
            if (epParams != null)
            {
                _detectionWorker = new EPDetectionWorker(epParams, _titrationDebugger);
            }
            else
            {
                var ipParams = Method.Detection as IPDetectionParameters;
                if (ipParams != null)
                {
                    _detectionWorker = new IPDetectionWorker(ipParams, _titrationDebugger);
                }
                else
                {
                    var angleDetectionParams = Method.Detection as AngleDetectionParameters;
                    if (angleDetectionParams != null)
                    {
                        _detectionWorker = new AngleDetectionWorker(angleDetectionParams, titrationData, _titrationDebugger);
                    }
                    else
                    {
                        var kfDetectionParams = Method.Detection as KFDetectionParameters;
                        if (kfDetectionParams != null)
                        {
                            _detectionWorker = new KFDetectionWorker(kfDetectionParams, _titrationDebugger);
                        }
                        else
                        {
                            throw new InvalidOperationException("unknown titration detection type: " + Method.Detection.GetType());
                        }
                    }
                }
            }


            // Sample Preparation Handler
            _samplePreparationWorker = new SamplePreparationWorker(
                _application,
                Method,
                _regulationWorker,
                _viewNavigator,
                OnMessageRequired,
                OnExcessTitrantAdditionMessaging,
                OnKFRegulationUpdated,
                _burette,
                Logger,
                _titrationDebugger);

            _titrationDebugger.InitializeTitrationDetectionCurves(Method);
            _titrationDebugger.LogDetectionType(Method);

            // Resetting before subscribing means the first wait returns only for a measurement
            // that arrives during this run.
            _measureSignal.Reset();
            _measureProvider.MeasureReceived += MeasureHandler;

            // True for end-point volume calibration with a weighed sample outside a calibration
            // run. After a successful run with no KF alarms, it sends the user to a filling view
            // and waits for input.
            var returnVolumeCalibrationProcess = (RunContext.VolumeCalibrationType == VolumeCalibrationType.EndPoint)
                && RunContext.Solution.Amount.IsWeight
                && (RunContext.SampleAnalysisType != SampleAnalysisType.Calibration);

            _measure.ElapsedTime = new Duration { Unit = DurationUnit.ms };

            // A tick origin of 0 counts as unset, so the first measurement with a non-zero tick
            // count becomes the time origin.
            var stop = OperationEnd.StillRunning;
            var measureStartTickCount = 0;

            _measure.TitrationStartElapsedTimeOffset = new Duration(0, DurationUnit.ms);
            _isTitrationStartElapsedTimeOffsetSaved = false;

            do
            {
                // Waits at most 50 ms, so stop and skip requests are checked even when no
                // measurement arrives.
                var receivedSignaled = _measureSignal.WaitOne(50, false);
                if (receivedSignaled)
                {
                    _noMeasureSignaledCounter = 0;

                    if (measureStartTickCount == 0)
                    {
                        measureStartTickCount = _measure.TickCount;
                    }

                    // With an origin tick of 1000 and a current tick of 1250, the elapsed time is
                    // 250 ms.
                    _measure.ElapsedTime.Value = _measure.TickCount - measureStartTickCount;

                    // Returns whether the titration itself is running; until it is, measurements
                    // only drive sample preparation and no dosing regulation happens.
                    var isTitrationOngoing = _samplePreparationWorker.PrepareSample(_measure, titrationData, titrationSyringe, ForegroundInputEvent);

                    if (!_isTitrationStartElapsedTimeOffsetSaved &&
                        _samplePreparationWorker.IsTitrationStarted == true)
                    {
                        // Records the elapsed time at the moment sample preparation reports that
                        // titration has started.
                        _measure.TitrationStartElapsedTimeOffset.Value = _measure.ElapsedTime.Value;
                        _isTitrationStartElapsedTimeOffsetSaved = true;
                    }

                    OnMeasureReceived(_measure);

                    var timeStampedVolume = new TimeStampedVolume();
                    // On KF runs the reported volume is measured from the regulation's origin
                    // while the titration runs, and is 0 before that. For example, a total of 3.2
                    // with an origin of 1.0 reports 2.2. Other runs report the raw total.
                    if (titrationSyringe.GetTimeStampedTotalVolume(timeStampedVolume))
                    {
                        var volume = timeStampedVolume.Volume;
                        if (_isKfWorker)
                        {
                            volume -= isTitrationOngoing ? _regulationWorker.MeasurementVolumeOrigin : volume;
                        }
                        OnVolumeUpdated(volume);
                    }

                    if (isTitrationOngoing)
                    {
                        // Regulation drives the dosing and may set HasNewPoint and NewPoint.
                        _additionWorker.Regulate(_measure, titrationData, Logger);

                        // On the pass after a skip, this branch runs even without a new point and
                        // uses whatever NewPoint holds; a null NewPoint is only logged.
                        if (titrationData.HasNewPoint || skipRequestPending)
                        {
                            titrationData.HasNewPoint = false;

                            var newPoint = titrationData.NewPoint;
                            if (newPoint != null)
                            {
                                titrationCurve.AddPoint(newPoint);

                                // With KF detection the first derivative curve is not extended; a
                                // regulation update is raised instead.
                                if (Method.Detection is KFDetectionParameters)
                                {
                                    OnKFRegulationUpdated(titrationData.KFRegulation);
                                }
                                else
                                {
                                    _titrationDebugger.DrawTitrationCurvePoint(titrationCurve, titrationData, Method);
                                    GeneratesTitrationFirstDerivativeCurve(titrationCurve, titrationFirstDerivativeCurve, titrationData);
                                }

                                // Detection runs after the derivative step because it reads both
                                // the titration curve and the first derivative curve.
                                _detectionWorker.DetectEQP(titrationCurve, titrationFirstDerivativeCurve, titrationData);

                                // The ResultCurvePoint arguments are, in order: ordinate,
                                // potential, volume, time and temperature.
                                var point = new ResultCurvePoint(newPoint.Ordinate, newPoint.Potential, newPoint.Volume, newPoint.Time, newPoint.Temperature);
                                TitrationPointQueue.Enqueue(point);
                                OperationResults.Curve.AddPoint(point);
                                _communicationManager.SendResultCurvePoint(point);

                                // The last published point's time, temperature and volume feed the
                                // duration and parameters of the results.
                                lastResultTime = point.Time;
                                lastResultTemperature = point.Temperature;
                                lastResultVolume = point.Volume;

                                OnCurvePointAdded(newPoint.Time);
                            }
                            else
                            {
                                Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: System error.", this);
                            }
                        }
                    }

                    if (titrationData.StopCause == TitrationStopCause.SystemError)
                    {
                        resultsAlarms |= ResultAlarms.SystemError;
                    }

                    // Cleared only after a measured pass, so a skip stays pending across empty
                    // waits until one more measurement is processed.
                    skipRequestPending = false;
                }
                else
                {
                    _noMeasureSignaledCounter++;
                }

                // Evaluated on every pass, including 50 ms timeouts, so stops are seen without
                // waiting for a measurement.
                switch (titrationData.StopCause)
                {
                    case TitrationStopCause.SystemError:
                        FailureMessage = titrationData.StopCauseDescription;
                        stop = OperationEnd.Failure;
                        Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: System error.", this);
                        break;

                    case TitrationStopCause.KFCellOverflow:
                        FailureMessage = Resources.CellOverflows;
                        stop = OperationEnd.Failure;
                        Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: Cell overflow.", this);
                        break;

                    // Checks run in this order: terminate, skip, stop, disconnection, silence.
                    // Tracing a skip: pass N sets pending, TerminateRequest and UserSkip and stays
                    // running. The next measured pass handles a point and clears pending, and this
                    // branch then returns Success.
                    case TitrationStopCause.UserStop:
                    default:
                        if (titrationData.TerminateRequest && !skipRequestPending)
                        {
                            stop = OperationEnd.Success;
                        }
                        else if (SkipAsked && !skipRequestPending)
                        {
                            stop = OperationEnd.StillRunning;
                            skipRequestPending = true;
                            titrationData.TerminateRequest = true;
                            titrationData.StopCause = TitrationStopCause.UserSkip;

                            _titrationDebugger.LogStopCause(this + ".DoOperation", "Skipped by user", titrationData);
                        }
                        else if (StopAsked)
                        {
                            resultsAlarms |= ResultAlarms.StopRequested;
                            stop = OperationEnd.StopAskedByUser;
                            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation Stopped by user.", this);
                        }
                        else if (_measureProvider.ElectrodeHasBeenDisconnected)
                        {
                            resultsAlarms |= ResultAlarms.SystemError;
                            stop = OperationEnd.Failure;
                            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: Probe disconnected.", this);
                        }
                        else if (_noMeasureSignaledCounter > 50)
                        {
                            stop = OperationEnd.Failure;
                            FailureMessage = Resources.NoMeasureReceived;
                            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: No signals received from probe.", this);
                        }
                        break;
                }

            } while (stop == OperationEnd.StillRunning);

            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation Titration completed", this);
            // Unsubscribing stops further measurements from writing _measure or signalling the
            // closed wait handle.
            _measureProvider.MeasureReceived -= MeasureHandler;

            // These flags come from the last received measurement only, because _measure is
            // overwritten each time.
            if (_measure.MeasureOutOfRange)
            {
                resultsAlarms |= ResultAlarms.MeasureOutOfRange;
            }
            if (_measure.TemperatureOutOfRange)
            {
                resultsAlarms |= ResultAlarms.MeasureTemperatureOutOfRange;
            }

            _stirrer.StopStirring();

            // The excess-addition flag is passed to the refill; a failed refill is only logged and
            // does not change the outcome.
            bool excessTitrantAdditionPerformed =
                _samplePreparationWorker != null && _samplePreparationWorker.IsExcessTitrantAddition;
            if (!titrationSyringe.StopThenFill(excessTitrantAdditionPerformed))
            {
                Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: StopThenFill Fails.", this);
            }

            if (_isKfWorker)
            {
                RunContext.OverflowManager.TotalizeTitrantVolume();
            }

            // The offset is reset after the refill, before any result processing.
            titrationSyringe.VolumeOffset = 0d;

            _titrationDebugger.Terminate(true);


            // Blocks this worker until the foreground input event is set, then drops it, so a
            // later run needs a new event.
            if (returnVolumeCalibrationProcess && (stop == OperationEnd.Success) && titrationData.KFRegulation.SpecificAlarms == 0)
            {
                _viewNavigator.ChangeView(Method is TitrantCalibrationMethod ? AnalysisState.CalibrationFilling : AnalysisState.SampleFilling);
                ForegroundInputEvent.WaitOne();
                ForegroundInputEvent = null;
            }

            // A user Exit overrides any outcome, including Success.
            if (ForegroundUserChoice == UserChoice.Exit)
            {
                stop = OperationEnd.StopAskedByUser;
            }

            // Only Success adds computed results; on stop or failure OperationResults keeps just
            // the main curve, having been cleared at the start.
            switch (stop)
            {
                case OperationEnd.Success:
                    _viewNavigator.ShowAutoHideWaitingBox(Resources.ProcessingResult);

                    if (RunContext.MeasureProvider.CalibrationExpired)
                    {
                        resultsAlarms |= ResultAlarms.ElectrodeCalibrationExpired;
                    }

                    if (titrationData.KFRegulation.IsCellConditioningSkipped)
                    {
                        resultsAlarms |= ResultAlarms.CellConditioningSkipped;
                    }

                    // Stop causes not listed here, such as LastEQPReached, add no alarm of their
                    // own.
                    switch (titrationData.StopCause)
                    {
                        case TitrationStopCause.UserSkip:
                            resultsAlarms |= ResultAlarms.AnalysisSkipped;
                            break;
                        case TitrationStopCause.MaxTimeReached:
                            resultsAlarms |= ResultAlarms.MaxTimeReached;
                            break;
                        case TitrationStopCause.MaxOrdinateReached:
                            resultsAlarms |= ResultAlarms.MaxOrdinateReached;
                            break;
                        case TitrationStopCause.MaxVolumeReached:
                            resultsAlarms |= ResultAlarms.MaxVolReached;
                            break;
                        case TitrationStopCause.FlatSignalDetected:
                            resultsAlarms |= ResultAlarms.FlatSignal;
                            break;
                    }

                    // Angle detection alarms are dropped when the run ended by reaching its last
                    // equivalence point.
                    if (titrationData.StopCause != TitrationStopCause.LastEQPReached)
                    {
                        resultsAlarms |= titrationData.AngleInformation.SpecificAlarms;
                    }

                    resultsAlarms |= titrationData.KFRegulation.SpecificAlarms;

                    var lastTitrantCalibration = RunContext.ResultsRepository.GetLastTitrantCalibration(_titrant);
                    // A titrant calibration run is not flagged for an expired titrant calibration.
                    if (!(Method is TitrantCalibrationMethod) && _titrant.GetTitrantCalibrationExpired(lastTitrantCalibration))
                    {
                        resultsAlarms |= ResultAlarms.TitrantCalibrationExpired;
                    }

                    // The duration in seconds is the last point time plus any earlier operations:
                    // 120 s of titration after 30 s of earlier operations gives 150 s.
                    var titrationDuration = new Duration(lastResultTime, DurationUnit.s);

                    if (PreviousOperationsDuration != null)
                    {
                        titrationDuration.Value += PreviousOperationsDuration.ToSeconds();
                    }

                    var lastResultTemperatureParameter = new Celsius(lastResultTemperature);

                    var lastResultVolumeParameter = new Volume(lastResultVolume);

                    var lastBlank = RunContext.ResultsRepository.GetLastBlank(RunContext.Application.DatabaseId);

                    var results = TitrationResultComputer.ComputeResults(
                        RunContext.Solution,
                        Method,
                        _detectionWorker.FoundEQPCollection,
                        resultsAlarms,
                        titrationDuration,
                        lastResultTemperatureParameter,
                        lastResultVolumeParameter,
                        titrantConcentrationManager,
                        RunContext.SampleAnalysisType,
                        lastBlank,
                        RunContext.Logger);

                    foreach (var result in results)
                    {
                        OperationResults.Add(result);
                    }

                    // KF runs get a current-against-time curve, amperometric runs get none, and
                    // the others get a derivative-against-volume curve. The points are copied from
                    // the first derivative curve for indices 0 to the titration curve's LineBound,
                    // with x as volume and y as ordinate.
                    OperationResults.SecondaryCurve = _isKfWorker
                        ? new ResultCurve(Method.Name, CurveAbscisseType.Time, CurveOrdinateType.Current)
                        : _isAmperometricTitration
                        ? null
                        : new ResultCurve(Method.Name, CurveAbscisseType.Volume, CurveOrdinateType.dY);
                    if (OperationResults.SecondaryCurve != null)
                    {
                        double value_x = 0.0;
                        double value_y = 0.0;

                        for (int point_i = 0; point_i <= titrationCurve.Curve.LineBound; point_i++)
                        {
                            titrationFirstDerivativeCurve.Curve.Point_ItoV(0, point_i, ref value_x);
                            titrationFirstDerivativeCurve.Curve.Point_ItoV(1, point_i, ref value_y);
                            var firstDerivativeCurvePoint = new ResultCurvePoint(value_y, double.NaN, value_x, double.NaN, double.NaN);
                            OperationResults.SecondaryCurve.AddPoint(firstDerivativeCurvePoint);
                        }
                    }

                    OperationResults.Date = DateTime.Now;
                    OperationResults.ElectrodeName = RunContext.MeasureProvider.Name;
                    // The titrant's titer is replaced by the computed value while keeping its
                    // resolution; the same titrant object is updated and then attached to the
                    // results.
                    var titerParameter = new Titer(TitrationResultComputer.TiterValue);
                    titerParameter.Resolution = _titrant.Titer.Resolution;
                    _titrant.Titer = titerParameter;
                    OperationResults.Titrant = _titrant;
                    break;
                case OperationEnd.StopAskedByUser:
                    break;
                case OperationEnd.Failure:
                    break;
            }

            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: End operation. Status= {1}", this, stop);

            // The workers are cleared so CanSkip reports false after the run. The wait handle is
            // closed, so this instance cannot wait for measurements again.
            _additionWorker = null;
            _detectionWorker = null;
            _measureSignal.Close();

            return stop;
        }

        public int AdjustStirrerSpeed(int variation)
        {
            return _stirrer.AdjustStirrerSpeed(variation);
        }

        public bool CanSkip
        {
            // False before DoOperation has built the detection worker and after it ends.
            get { return (_detectionWorker != null) && _detectionWorker.CanSkip; }
        }

        private void OnCurvePointAdded(double time)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var handler = CurvePointAdded;
            if (handler != null)
            {
                handler(this, new CurvePointAddedEventArgs(time));
            }
        }

        private void OnVolumeUpdated(double volume)
        {
            var handler = VolumeUpdated;
            if (handler != null)
            {
                handler(this, new VolumeUpdatedEventArgs(volume));
            }
        }

        private void OnKFRegulationUpdated(KFRegulationInformation information)
        {
            var handler = KFRegulationUpdated;
            if (handler != null)
            {
                handler(this, new KFRegulationUpdatedEventArgs(information));
            }
        }

        /// <summary>
        /// Clears titration data, takes the syringe speed range from the burette for the titrant's
        /// syringe, and sets the back titration flag only for analysis titration methods. It also
        /// initializes the titration and predose curves with the detection's derivative filter.
        /// </summary>
        private void TitrationInitialize(
            TitrationCurve titrationCurve,
            FirstDerivativeCurve derivativeCurve,
            TitrationData titrationData)
        {
            titrationData.Reset();
            titrationData.SyringeSpeedLimit = new Range(
                _burette.GetMinimumDosingFlowRate(_titrant.SyringeId),
                _burette.GetMaximumDosingFlowRate(_titrant.SyringeId));
            titrationData.OrdinateUnit = Method.MeasurementType;

            var analysisTitrationMethod = Method as AnalysisTitrationMethod;
            if (analysisTitrationMethod != null)
            {
                titrationData.IsBackTitration = analysisTitrationMethod.BackTitration != null;
            }

            var derivativeFilter = Method.Detection.DerivativeFilter;
            titrationCurve.Initialize(derivativeFilter);
            titrationData.PredoseCurve.Initialize(derivativeFilter);
            derivativeCurve.Initialize();
        }

        /// <summary>
        /// Extends the derivative curve behind the last titration point by the derivation offset.
        /// With LineBound 10 and offset 3 it computes index 7 only. Once termination is requested
        /// it computes indices 7 through 10, so the tail is not lost; with fewer points than the
        /// offset it adds nothing.
        /// </summary>
        private void GeneratesTitrationFirstDerivativeCurve(
            TitrationCurve titrationCurve,
            FirstDerivativeCurve derivativeCurve,
            TitrationData titrationData)
        {
            titrationCurve.Curve.Base.BaseType = titrationCurve.DerivationBaseType;
            titrationCurve.Curve.Base.W_Coef = titrationCurve.DerivationBaseWCoef;
            double titrationLastPoint = titrationCurve.Curve.LineBound;
            double newDerivativePoint = titrationLastPoint - titrationCurve.DerivationBaseOffset;
            if (newDerivativePoint < 0)
            {
				return;
            }
            double lastDerivativePoint = titrationData.TerminateRequest ? titrationLastPoint : newDerivativePoint;

            for (double titrationPointIndex = newDerivativePoint; titrationPointIndex <= lastDerivativePoint; titrationPointIndex++)
            {
                double value_x = 0.0;
                double value_y = 0.0;
                titrationCurve.Curve.Point_ItoV(0, titrationPointIndex, ref value_x);
                titrationCurve.Curve.Point_ItodY_dX(0, 1, titrationPointIndex, ref value_y);

                // Flipping the sign for decreasing titrations makes jumps in either direction show
                // as positive slopes.
                if (titrationData.Direction == TitrationDirection.Decreasing)
                {
                    value_y = -value_y;
                }

                // Arsinh compresses large slopes while keeping the sign and staying near linear
                // close to zero: asinh(0) is 0 and asinh(10) is about 3.0.
                value_y = TitrationTools.Arsinh(value_y);

                // Line_New appends a row and returns its index; column 0 holds x and column 1
                // holds the derivative.
                int derivativePointIndex = derivativeCurve.Curve.Line_New();
                derivativeCurve.Curve.SetArray(derivativePointIndex, 0, value_x);
                derivativeCurve.Curve.SetArray(derivativePointIndex, 1, value_y);

                _titrationDebugger.DrawTitrationFirstDerivativeCurvePoints(derivativeCurve, titrationData, titrationPointIndex, titrationLastPoint);
            }
        }

        /// <summary>
        /// Runs on the measure provider's event; it copies every field into _measure before setting
        /// the signal, so the loop wakes up after the copy.
        /// </summary>
        private void MeasureHandler(object sender, MeasureReceivedEventArgs args)
        {
            _measure.MainMagnitude = args.MainMagnitude;
            _measure.SecondaryMagnitude = args.SecondaryMagnitude;
            _measure.Temperature = args.Temperature;
            _measure.TickCount = args.TickCount;
            _measure.MeasureOutOfRange = args.MeasureOutOfRange;
            _measure.TemperatureOutOfRange = args.TemperatureOutOfRange;
            _measure.Period = args.Period;
            _measureSignal.Set();
        }

        public event EventHandler<ExcessTitrantAdditionMessagingEventArgs> ExcessTitrantAdditionMessaging;

        /// <summary>
        /// Nothing is raised when no handler is subscribed.
        /// </summary>
        private void OnExcessTitrantAdditionMessaging(ExcessTitrantAdditionMessage excessTitrantAdditionMessage)
        {
            var handler = ExcessTitrantAdditionMessaging;
            if (handler == null)
            {
                return;
            }

            ExcessTitrantAdditionMessagingEventArgs e = new ExcessTitrantAdditionMessagingEventArgs(excessTitrantAdditionMessage);
            handler(this, e);
        }

        /// <summary>
        /// Forwards to the sample preparation worker, which exists only once DoOperation has
        /// created it.
        /// </summary>
        public bool ExcessTitrantAdditionEnded
        {
            get { return _samplePreparationWorker.ExcessTitrantAdditionEnded; }
            set { _samplePreparationWorker.ExcessTitrantAdditionEnded = value; }
        }

        /// <summary>
        /// Used as the prefix of this worker's log messages, in the form Name[method name].
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}[{1}]",
                Name,
                Method == null ? "null" : Method.Name);
        }
    }
}
