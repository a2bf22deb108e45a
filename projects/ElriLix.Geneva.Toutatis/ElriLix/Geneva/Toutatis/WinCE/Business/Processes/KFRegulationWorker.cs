/*
 * Runs a KF drift regulation loop that advances one measurement at a time. AcceptCommand queues
 * commands, and each Regulate call takes at most one of them. A command switches the job (standby,
 * conditioning or titration) and the state (regulating, waiting for sample injection or
 * refilling), and resets origins, histories and PID terms as needed. Each call then turns the raw
 * measurement into a point relative to shared time and volume origins and trims the sliding
 * windows of points and drifts. While regulating, it derives the drift from the volume delivered
 * across the window, grades stability from the spread of recent drifts, and sets the burette speed
 * with a PID on the potential error to the end point. Flags, results and stop causes go into the
 * shared TitrationData, and a refill parks the current state and restores it once the syringe
 * stops filling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Karl Fisher regulation worker.<br/>
    /// Calculate the volume on the burette in order to regulate the cell drift.
    /// </summary>
    internal class KFRegulationWorker
    {
        #region Nested types

        /// <summary>
        /// Mutable sample whose fields all start as NaN, so a value never set shows up as NaN in
        /// arithmetic and formatting rather than as a plausible zero.
        /// </summary>
        private class Point
        {
            public Point()
            {
                Volume = double.NaN;
                Potential = double.NaN;
                Temperature = double.NaN;
                Time = double.NaN;
            }

            public double Volume { get; set; }
            public double Potential { get; set; }
            public double Temperature { get; set; }

            /// <summary>
            /// Time in second
            /// </summary>
            public double Time { get; set; }
            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "point= {0:0.000}mL, {1:0.0}mV, {2:0.0}s",
                    Volume, Potential, Time);
            }
        }

        /// <summary>
        /// One drift value in ug/min and the relative time of the point it was computed at; the
        /// list of these is the window whose standard deviation drives stability.
        /// </summary>
        private struct Drift
        {
            public double Value;
            public double Timestamp;

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "Drift point= {0:0.000}ug/min, {1:0.0}s", Value, Timestamp);
            }
        }

        /// <summary>
        /// Commands handled by AcceptCommand; Stop acts at once, and every other command is queued
        /// and executed one per Regulate call.
        /// </summary>
        public enum ControlCommand
        {
            StartCellStandby,
            StartCellConditioning,
            StartSampleInjectionDetection,
            StartTitration,
            Stop,
            Refill
        }

        /// <summary>
        /// What the regulation is working on; it selects the drift window length, the stability
        /// acceptance delay and the end test in IsRegulationEnded.
        /// </summary>
        private enum RegulationJob
        {
            Idle,
            CellStandby,
            CellConditioning,
            Titration
        }

        /// <summary>
        /// What Regulate does with each point: only Regulating runs the drift and the PID,
        /// WaitingSampleInjection only watches the potential, and SyringeRefilling waits for the
        /// fill to end.
        /// </summary>
        private enum RegulationState
        {
            Idle,
            Regulating,
            WaitingSampleInjection,
            SyringeRefilling
        }

        /// <summary>
        /// Steps of the stability detector in ComputeRegulationStability: Unstable until full
        /// stability, Delay while it must hold for the acceptance delay, then Stable.
        /// </summary>
        private enum StabilityState
        {
            Unstable,
            Delay,
            Stable
        }

        #endregion Nested types

        #region Constants

        /// <summary>
        /// Delay before drift calculation since the beginning of regulation, near 10s
        /// </summary>
        private const double MaxDriftCalculationDelay = 10.0;
        /// <summary>
        /// Delay before drift calculation since standby starting, near 10s
        /// </summary>
        private const double CellStandbyDriftCalculationDelay = 10.0;
        /// <summary>
        /// Delay before drift calculation since conditioning starting, near 10s
        /// </summary>
        private const double CellConditioningDriftCalculationDelay = 10.0;
        /// <summary>
        /// Delay before drift calculation since titration starting, near 10s
        /// </summary>
        private const double TitrationDriftCalculationDelay = 10.0;
        /// <summary>
        /// Time during which the measure shall be conform to the stability threshold, near 10s
        /// </summary>
        private const int DriftStabilityPeriod = 10;
        /// <summary>
        /// Time for waiting pollution of cell during standby, near 3s
        /// </summary>
        private const double CellStandbyStabilityAcceptanceDelay = 3.0;
        /// <summary>
        /// Time for waiting pollution of cell during conditionning, near 3s
        /// </summary>
        private const double CellConditioningStabilityAcceptanceDelay = 3.0;
        /// <summary>
        /// Time for waiting pollution of cell during titration, near 3s
        /// </summary>
        private const double TitrationStabilityAcceptanceDelay = 3.0;
        /// <summary>
        /// Seconds during which the PID runs proportional-only after each initialisation; divided
        /// by the measurement period it gives a cycle count, e.g. 2.0 / 0.4 s = 5 cycles.
        /// </summary>
        private const double PIDTimeConstant = 2.0;
        /// <summary>
        /// Added to the end point to get the potential below which excess titrant is flagged; e.g.
        /// an end point of 100 mV gives 50 mV.
        /// </summary>
        private const double ExcessTitrantRelativeThreshold = -50.0; // mV
        /// <summary>
        /// Added to the end point to get the excess water potential threshold; the same value also
        /// scales the stability indicator from 0..1 to 0..100.
        /// </summary>
        private const double ExcessWaterRelativeThreshold = 100.0; // mV

        // Cell drift statistics standard deviation thresholds
        private const double CellDriftStandardDeviationStable = 10.0;   // microg/min
        /// <summary>
        /// Between these two standard deviations stability falls linearly from 1 to 0; see
        /// CalculateStabilityValue.
        /// </summary>
        private const double CellDriftStandardDeviationUnstable = 80.0; // microg/min

        /// <summary>
        /// A drift above this level forces the excess water flag even when the potential is still
        /// under its threshold.
        /// </summary>
        private const double DriftExcessWaterLevel = 999.0; // microg/min

        /// <summary>
        /// A falling potential slope steeper than this clears the integral term in
        /// RegulateBuretteSpeed.
        /// </summary>
        private const double MinDerivativeAction = -5.0; // mV/s

        /// <summary>
        /// Floor applied to the drift carried from conditioning into the background correction of
        /// the titration result.
        /// </summary>
        private const double TitrationMinimumDriftThreshold = 5.0; // ug/min

        #endregion Constants

        private const string ClassName = "KFRegulationWorker";

        /// <summary>
        /// Written only through RegulationStatus, so every real change is logged.
        /// </summary>
        private RegulationState _regulationStatus;
        /// <summary>
        /// State restored when a refill ends; BuretteRefill and BuretteInitialize store it before
        /// switching to SyringeRefilling.
        /// </summary>
        private RegulationState _statusBeforeRefill;
        private RegulationJob _regulationJob;
        private StabilityState _stabilityStatus;
        /// <summary>
        /// FIFO filled by AcceptCommand; Regulate dequeues at most one command per call and none
        /// while refilling.
        /// </summary>
        private readonly Queue<ControlCommand> _commands;
        /// <summary>
        /// Drift history trimmed to DriftStabilityPeriod seconds of timestamps; its sample standard
        /// deviation measures stability.
        /// </summary>
        private readonly List<Drift> _drifts;
        /// <summary>
        /// Reused buffer that the syringe fills on each UpdateRawMeasure.
        /// </summary>
        private readonly TimeStampedVolume _buretteData = new TimeStampedVolume();
        /// <summary>
        /// Latest drift in ug/min; NaN after a resetting InitializeRegulation until a window with a
        /// positive duration exists.
        /// </summary>
        private double _drift;
        private double _driftStandardDeviation;
        /// <summary>
        /// Drift taken at the end of conditioning, floored at TitrationMinimumDriftThreshold, and
        /// subtracted as background water in ComputeTitrationResult.
        /// </summary>
        private double _titrationInitialDrift;
        /// <summary>
        /// Relative points trimmed to DriftCalculationDelay seconds; the first and last points give
        /// the drift, and the last one feeds the PID.
        /// </summary>
        private readonly List<Point> _measures;
        /// <summary>
        /// Latest absolute measurement: time in seconds since measurement start and the total
        /// volume the burette has delivered.
        /// </summary>
        private readonly Point _rawMeasure;
        /// <summary>
        /// Potential and time of the previous PID step, used for the derivative and for the
        /// integration time step.
        /// </summary>
        private double _lastPotential;
        /// <summary>
        /// Measurement period in seconds, refreshed by every successful UpdateRawMeasure.
        /// </summary>
        private double _period;
        private bool _isRegulationStable;
        /// <summary>
        /// Makes the stability end of a job log only once per initialisation.
        /// </summary>
        private bool _isRegulationStableSignaled;
        private double _lastRegulateBuretteTime;

        /// <summary>
        /// Raw values subtracted to build relative points; NaN means the next UpdateRelativeMeasure
        /// adopts the current raw value as the origin.
        /// </summary>
        private double _measurementTimeOrigin;
        private double _measurementVolumeOrigin;
        /// <summary>
        /// Raw time at which conditioning stopped regulating for a refill; the span up to the
        /// titration start is added to the drift correction.
        /// </summary>
        private double _unregulatedTimeOrigin;
        private double _titrationTimeOrigin;
        /// <summary>
        /// Raw time and volume at the titration start, used for elapsed time, the maximum-duration
        /// check and the titrated volume.
        /// </summary>
        private double _titrationVolumeOrigin;
        /// <summary>
        /// Drift timestamp at which stability first reached 1 in the current Delay phase.
        /// </summary>
        private double _stabilityTimeOrigin;
        /// <summary>
        /// Offset added to relative time so that conditioning following standby continues the time
        /// axis instead of restarting at zero.
        /// </summary>
        private double _standbyDuration;


        /// <summary>
        /// PID steps since initialisation; once it exceeds _timeConstantCycles, the derivative and
        /// integral terms start.
        /// </summary>
        private int _pidMeasureCounter;

        /// <summary>
        /// Proportional action from additionParameters
        /// </summary>
        private readonly double _proportionalAction;

        /// <summary>
        /// Integral action from additionParameters
        /// </summary>
        private readonly double _integralAction;

        /// <summary>
        /// Derivative action from additionParameters
        /// </summary>
        private readonly double _derivativeAction;
        /// <summary>
        /// Accumulated error times seconds, clamped to ±_maxIntegralAction and cleared when the
        /// error goes negative or the potential falls fast.
        /// </summary>
        private double _integralValue;

        /// <summary>
        /// Cycle counts within the PID time constant
        /// </summary>
        private double _timeConstantCycles;

        /// <summary>
        /// Proportional constant to convert %PB to speed
        /// </summary>
        private double _proportionalCoefficient;

        /// <summary>
        /// Integral constant to convert %PB to speed
        /// </summary>
        private double _integralCoefficient;

        /// <summary>
        /// Derivative constant to convert %PB to speed
        /// </summary>
        private double _derivativeCoefficient;

        /// <summary>
        /// High limit of the integral action, relative to %PB
        /// </summary>
        private double _maxIntegralAction;
        /// <summary>
        /// False during the first PID cycles after initialisation, when only the proportional term
        /// acts.
        /// </summary>
        private bool _isInitializeTerminated;

        private readonly TitrationData _titrationData;
        private readonly KFAdditionParameters _additionParameters;
        private readonly CellOverflowManager _overflowManager;
        private readonly TitrationSyringe _syringe;
        private readonly TitrationDebugger _titrationDebugger;
        private readonly ILogger _logger;

        public KFRegulationWorker(TitrationData titrationData,
            KFAdditionParameters additionParameters,
            CellOverflowManager overflowManager,
            TitrationSyringe syringe,
            TitrationDebugger titrationDebugger,
            ILogger logger)
        {
            logger.Log(LoggerSeverity.Debug, "CTOR", "{0}", ClassName);
            // Only the overflow manager is checked here; titrationData and additionParameters are
            // dereferenced just below.
            if (overflowManager == null)
            {
                throw new ArgumentNullException("overflowManager");
            }
            _overflowManager = overflowManager;

            _commands = new Queue<ControlCommand>();
            _measures = new List<Point>();
            _drifts = new List<Drift>();
            _titrationData = titrationData;
            // The drift threshold is copied into the shared data so that readers of TitrationData
            // see the same limit the end tests use.
            _titrationData.KFRegulation.DriftThreshold = additionParameters.DriftThreshold;
            _additionParameters = additionParameters;
            _syringe = syringe;
            _titrationDebugger = titrationDebugger;
            _logger = logger;

            _rawMeasure = new Point();
            _measurementTimeOrigin = Double.NaN;
            _measurementVolumeOrigin = Double.NaN;
            _titrationTimeOrigin = Double.NaN;
            _titrationVolumeOrigin = Double.NaN;
            _standbyDuration = 0.0;

            _proportionalAction = additionParameters.ProportionnalAction;
            _integralAction = additionParameters.IntegralAction;
            _derivativeAction = additionParameters.DerivativeAction;

            // The status is still the enum default Idle here.
            _statusBeforeRefill = RegulationStatus;

            // Excess thresholds are fixed once from the end point; e.g. an end point of 100 mV
            // flags excess titrant below 50 mV and excess water above 200 mV.
            _titrationData.KFRegulation.ExcessOfTitrantThreshold = additionParameters.EndPoint +
                                                                   ExcessTitrantRelativeThreshold;
            _titrationData.KFRegulation.ExcessOfWaterThreshold = additionParameters.EndPoint +
                                                                 ExcessWaterRelativeThreshold;
        }

        #region Public methods

        /// <summary>
        /// Accept a command for futures executions (thereon fifo).
        /// </summary>
        /// <param name="command"></param>
        public void AcceptCommand(ControlCommand command)
        {
            // Called outside Regulate: most commands are only queued, but Stop takes effect at
            // once and drops anything still queued.
            switch (command)
            {
                case ControlCommand.StartCellConditioning:
                    {
                        // The job switch itself happens only in a later Regulate call, when this
                        // command is dequeued.
                        if (_regulationJob == RegulationJob.CellStandby)
                        {
                            _syringe.Stop(); // Stop before, because cell standby always inject
                        }
                        _commands.Enqueue(command);
                        break;
                    }
                case ControlCommand.Stop:
                    {
                        _logger.Log(LoggerSeverity.Information, "RUN", "{0}.AcceptCommand: command={1}.", ClassName, command);
                        _titrationDebugger.LogMessage("Accepted command: " + command);
                        // ResetAll stops the burette, clears the queue and returns to Idle before
                        // the stop is reported through TitrationData.
                        ResetAll();
                        _titrationData.TerminateRequest = true;
                        _titrationData.StopCause = TitrationStopCause.UserStop;
                        _titrationDebugger.LogStopCause("KFRegulationWorker.AcceptCommand", 
                            "Stop command",
                            _titrationData);
                        break;
                    }
                default:
                    {
                        _commands.Enqueue(command);
                        break;
                    }
            }
        }


        /// <summary>
        /// Calculate the drift, and accordingly send new commands to the dosing means.<br/>
        /// Returns true if OK, false if fails.
        /// </summary>
        /// <param name="measure"></param>
        /// <returns></returns>
        public bool Regulate(MeasurementSet measure)
        {
            // A failed burette read has already ended the run through BuretteProcessError, so
            // nothing else runs for this point.
            if (!UpdateRawMeasure(measure))
            {
                return false;
            }

            // Commands wait while the syringe refills, so a job change cannot interrupt the fill.
            if (RegulationStatus != RegulationState.SyringeRefilling && _commands.Count > 0)
            {
                ControlCommand command = _commands.Dequeue();
                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Regulate: Process command '{1}'.",
                    ClassName,
                    command);
                switch (command)
                {
                    case ControlCommand.StartCellStandby:
                        {
                            // Standby starts a new run: the shared results are cleared, both
                            // origins are reset and the drift history is emptied.
                            _titrationData.Reset();
                            InitializeCellStandby();
                            InitializeRegulation(true);
                            _regulationJob = RegulationJob.CellStandby;
                            RegulationStatus = RegulationState.Regulating;
                            BuretteInitialize();
                            break;
                        }
                    case ControlCommand.StartCellConditioning:
                        {
                            // Coming from standby keeps the drift windows, PID state and volume
                            // origin and shifts the time axis by the standby duration; otherwise
                            // everything is reset.
                            if (_regulationJob == RegulationJob.CellStandby)
                            {
                                InitializeCellConditioning(true);
                            }
                            else
                            {
                                InitializeCellConditioning(false);
                                InitializeRegulation(true);
                            }
                            _regulationJob = RegulationJob.CellConditioning;
                            RegulationStatus = RegulationState.Regulating;
                            // BuretteInitialize switches to refilling if a fill is already in
                            // progress, and regulation then resumes into the new job once the fill
                            // ends.
                            BuretteInitialize();
                            break;
                        }
                    case ControlCommand.StartTitration:
                        {
                            // Titration returns right after setup without handling this point;
                            // regulation starts with the next measurement, which sets fresh
                            // origins.
                            _overflowManager.TotalizeTitrantVolume();
                            InitializeTitration();
                            InitializeRegulation(true);
                            _regulationJob = RegulationJob.Titration;
                            RegulationStatus = RegulationState.Regulating;
                            return true;
                        }
                    case ControlCommand.StartSampleInjectionDetection:
                        {
                            // Injection watching runs with no job, so trimming falls back to
                            // MaxDriftCalculationDelay.
                            _regulationJob = RegulationJob.Idle;
                            RegulationStatus = RegulationState.WaitingSampleInjection;
                            break;
                        }
                    case ControlCommand.Refill:
                        {
                            // A refill during conditioning marks the start of unregulated time and
                            // restarts the time axis; that gap later counts in the titration drift
                            // correction.
                            if (RegulationStatus == RegulationState.Regulating &&
                                _regulationJob == RegulationJob.CellConditioning
                                )
                            {
                                _unregulatedTimeOrigin = _rawMeasure.Time;
                                InitializeSampleInjectionDetection();
                                _titrationData.KFRegulation.Time = 0.0; // for lays Time counter in cell conditioning
                            }
                            // Idle is what BuretteRefill saves as the state to return to, so the
                            // worker does not resume regulating on its own after this fill.
                            RegulationStatus = RegulationState.Idle;
                            BuretteRefill();
                            break;
                        }
                }
            }

            // The point is built after the command so that it uses any origins just reset; it is
            // new on each call because _measures keeps the references.
            Point measurementPoint = new Point();
            UpdateRelativeMeasure(measurementPoint);

            // Only keeps point during drift calculation period
            int lastIndex = _measures.Count - 1;
            // The first point is dropped while the window spans DriftCalculationDelay or more;
            // e.g. points every 0.4 s from 0 to 10.0 s lose only the 0 s point, leaving 25 before
            // the new point is added.
            if (lastIndex > 0)
            {
                var lastMeasTime = _measures[lastIndex].Time;
                while (lastMeasTime - _measures[0].Time >= DriftCalculationDelay)
                {
                    _measures.RemoveAt(0);
                }
            }
            // Same trimming for the drift history over DriftStabilityPeriod seconds, so the
            // standard deviation covers about the last 10 s of drifts.
            lastIndex = _drifts.Count - 1;
            if (lastIndex > 0)
            {
                var lastDriftTimestamp = _drifts[lastIndex].Timestamp;
                while (lastDriftTimestamp - _drifts[0].Timestamp >= DriftStabilityPeriod)
                {
                    _drifts.RemoveAt(0);
                }
            }

            bool isContinued;
            // Loops again only when a refill ends, so that the same point is processed in the
            // restored state during this call.
            do
            {
                isContinued = false;
                switch (RegulationStatus)
                {
                    case RegulationState.Regulating:
                        // Points reach the application only during titration; standby and
                        // conditioning points are only drawn for monitoring.
                        AcknowledgePoint(measurementPoint, _regulationJob == RegulationJob.Titration, true);
                        _overflowManager.TitrantVolume = measurementPoint.Volume;
                        // The manager gets this point's relative volume; a detected overflow ends
                        // the run before any dosing for this point.
                        if (_overflowManager.OverflowDetected)
                        {
                            ResetAll();
                            _titrationData.TerminateRequest = true;
                            _titrationData.StopCause = TitrationStopCause.KFCellOverflow;
                            _titrationData.KFRegulation.OverflowDetected = true;
                            _titrationDebugger.LogStopCause("KFRegulationWorker.Regulate",
                                "Cell overflow detected", _titrationData);
                            return false;
                        }

                        // An empty syringe triggers a refill instead of a PID step; the saved
                        // state is restored when the fill ends.
                        if (BuretteCheckEmpty())
                        {
                            BuretteRefill();
                        }
                        else
                        {

                            if (!ExecuteRegulation())
                            {
                                return false;
                            }

                            // The end flag is recomputed on every point, so conditioning can
                            // return to not ended if the drift rises again; a pending terminate
                            // request also counts as ended.
                            var regulEnded = _titrationData.KFRegulation.IsRegulationEnded;
                            _titrationData.KFRegulation.IsRegulationEnded = _titrationData.TerminateRequest ||
                                                                            IsRegulationEnded();

                            if (regulEnded != _titrationData.KFRegulation.IsRegulationEnded)
                            {
                                // Le fonctionnement de la régulation de conditioning a changé (terminé ou reprise)
                                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Regulate: End of job '{1}'. Cell drift={2:0.000} ug/min", ClassName, _regulationJob, _drift);
                            }

                            if (_titrationData.KFRegulation.IsRegulationEnded)
                            {
                                if (_regulationJob == RegulationJob.CellConditioning)
                                {
                                    // A user skip arrives as a terminate request; clearing it
                                    // keeps the run going so that titration can follow.
                                    if (_titrationData.KFRegulation.IsCellConditioningSkipped)
                                    {
                                        _titrationData.TerminateRequest = false;
                                        _titrationDebugger.LogMessage("User skip Cell Conditioning at {0}s", measurementPoint.Time);
                                    }

                                    // The last drift becomes the titration background drift,
                                    // floored; e.g. 3 ug/min is raised to 5, and 8 is kept.
                                    var lastDrift = _drifts.Last().Value;
                                    _titrationInitialDrift = lastDrift < TitrationMinimumDriftThreshold
                                        ? TitrationMinimumDriftThreshold
                                        : lastDrift;
                                    _titrationData.KFRegulation.CellDrift = _titrationInitialDrift; // Force drift on screen to average drift
                                }
                                else if (_regulationJob == RegulationJob.Titration)
                                {
                                    // Dosing stops before the volume is used for the result, and
                                    // the worker then returns to Idle.
                                    BuretteStop();
                                    ComputeTitrationResult();
                                    _titrationData.TerminateRequest = true;
                                    // A skip or time-out cause set earlier is kept; any other end
                                    // is reported as reaching the end point.
                                    if (_titrationData.StopCause != TitrationStopCause.UserSkip
                                        && _titrationData.StopCause != TitrationStopCause.MaxTimeReached)
                                    {
                                        _titrationData.StopCause = TitrationStopCause.LastEQPReached;
                                        _titrationData.StopCauseDescription = string.Empty;
                                    }
                                    _titrationDebugger.LogStopCause("KFRegulationWorker.Regulate",
                                        "End of regulation", _titrationData);
                                    _regulationJob = RegulationJob.Idle;
                                    RegulationStatus = RegulationState.Idle;
                                }
                            }
                        }
                        break;
                    // Points are recorded but not drawn; with automatic start, injection is
                    // flagged once the potential reaches the end point plus 200 mV, and the flag
                    // stays set.
                    case RegulationState.WaitingSampleInjection:
                        AcknowledgePoint(measurementPoint, false, false);
                        if (_additionParameters.AutomaticStartOnSampleInjection
                            && IsSampleInjected(measurementPoint)
                            )
                        {
                            if (!_titrationData.KFRegulation.IsSampleInjected) // Log only first time
                            {
                                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Regulate: Sample injection detected.",
                                            ClassName);
                                _titrationDebugger.LogMessage("Sample injection detected");
                            }
                            _titrationData.KFRegulation.IsSampleInjected = true;
                            _titrationData.HasNewPoint = false; // Mask system parameters capability so that injection is un notice for users
                        }
                        break;
                    case RegulationState.SyringeRefilling:
                        // Once the syringe leaves the filling state, the PID restarts while the
                        // drift history is kept, and the loop runs again in the saved state.
                        if (_syringe.State != BuretteState.FillInProgress)
                        {
                            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Regulate: Syringe refilling ended.", ClassName);
                            InitializeRegulation(false);
                            RegulationStatus = _statusBeforeRefill;
                            isContinued = true; // Continue regulation because refilling is ended
                        }
                        else
                        {
                            // While filling, points still enter the windows but are neither
                            // signalled nor drawn.
                            AcknowledgePoint(measurementPoint, false, false);
                        }
                        break;
                }
            }
            while (isContinued);

            return true;
        }

        /// <summary>
        /// True while the job is standby, whether or not a refill is in progress.
        /// </summary>
        public bool IsCellStandbyWorking
        {
            get
            {
                return _regulationJob == RegulationJob.CellStandby;
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Stops dosing, clears queued commands and returns job and state to Idle; drifts, origins
        /// and TitrationData are left as they are.
        /// </summary>
        private void ResetAll()
        {
            BuretteStop();
            _commands.Clear();
            _regulationJob = RegulationJob.Idle;
            RegulationStatus = RegulationState.Idle;
        }

        /// <summary>
        /// Set the parameter at the beginning of regulation
        /// </summary>
        /// <param name="resume">True if it follows a refill or a stop, false it it is the first one</param>
        private void InitializeRegulation(bool resume)
        {
            _titrationData.KFRegulation.IsRegulationEnded = false;
            _isRegulationStable = false;
            _isRegulationStableSignaled = false;
            _titrationData.KFRegulation.StabilityIndicator = 0.0;
            // Histories and drift are cleared only when resume is true, which every job start
            // passes; the refill-end path passes false and keeps them.
            if (resume)
            {
                _measures.Clear();
                _drifts.Clear();
                _titrationData.KFRegulation.CellDrift = Double.NaN;
                _drift = Double.NaN;
                _driftStandardDeviation = Double.NaN;
            }
            // PID state is always reset, so each job start and each refill end begins with
            // proportional-only cycles.
            _pidMeasureCounter = 0;
            _isInitializeTerminated = false;
            _lastPotential = Double.NaN;
            _lastRegulateBuretteTime = double.NaN;
            _integralValue = 0.0;

            // The period comes from the last measurement; zero or more than 1 s is replaced by 0.4
            // s so that the cycle count below stays finite.
            if (_period.AlmostZero() || _period > 1.0)
            {
                _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.InitializeRegulation. Meas. period= {1:0.0} ms. Use 0.4 seconds.", ClassName, _period);
                _period = 0.4;
            }
            else
            {
                _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.InitializeRegulation. Meas. period= {1:0} ms, raw.time={2:0.0}s.", ClassName, _period * 1000, _rawMeasure.Time);
            }
            _timeConstantCycles = PIDTimeConstant / _period;

            // KP, KI, KD
            double propBandSpeed;
            // Speed at the full proportional band depends on the syringe maximum: below 0.2 the
            // maximum itself, below 2 the value 0.2, below 10 a tenth of the maximum, otherwise 1;
            // e.g. a maximum of 5 gives 0.5.
            if (_titrationData.SyringeSpeedLimit.Maximum < 0.2)
            {
                propBandSpeed = _titrationData.SyringeSpeedLimit.Maximum;
            }
            else if (_titrationData.SyringeSpeedLimit.Maximum < 2.0)
            {
                propBandSpeed = 0.2;
            }
            else if (_titrationData.SyringeSpeedLimit.Maximum < 10.0)
            {
                propBandSpeed = _titrationData.SyringeSpeedLimit.Maximum / 10.0;
            }
            else
            {
                propBandSpeed = 1.0;
            }

            // All three coefficients turn mV of error into speed; e.g. 0.5 over a 100 mV band
            // gives 0.005 per mV.
            _proportionalCoefficient = propBandSpeed / _additionParameters.ProportionalBand;
            _integralCoefficient = _proportionalCoefficient;
            _derivativeCoefficient = _proportionalCoefficient;
            // The clamp lets the integral term alone add at most the speed left above
            // propBandSpeed; e.g. maximum 5, band speed 0.5, action 1 and coefficient 0.005 give
            // (5 - 0.5) / 0.005 = 900.
            _maxIntegralAction = (_titrationData.SyringeSpeedLimit.Maximum - propBandSpeed) / (_proportionalAction * _integralAction * _integralCoefficient);

            // Debug
            _titrationDebugger.LogMessage("KF application parameters:");
            _titrationDebugger.LogMessage(". End point= {0:0.0} mV, prop. band= {1:0.0} mV", _additionParameters.EndPoint, _additionParameters.ProportionalBand);
            _titrationDebugger.LogMessage(". Drift threshold= {0:0.0} ug/min", _additionParameters.DriftThreshold);
            _titrationDebugger.LogMessage(". Max. speed= {0:0.0} mL/min", _additionParameters.MaximumSpeedAddition);
            _titrationDebugger.LogMessage(". Excess water threshold= {0:0.0} mV, excess titrant threshold= {1:0.0} mV", _titrationData.KFRegulation.ExcessOfWaterThreshold, _titrationData.KFRegulation.ExcessOfTitrantThreshold);

            _titrationDebugger.LogMessage("KF regulation parameters:");
            _titrationDebugger.LogMessage(". Meas. period= {0:0} ms, time constant cycles= {1:0.0}", _period * 1000.0, _timeConstantCycles);
            _titrationDebugger.LogMessage(". Prop. band speed= {0:0.0} mL/min", propBandSpeed);
            _titrationDebugger.LogMessage(". PID coefficients: k.P= {0:0.000000}, k.I= {1:0.000000}, k.D= {2:0.000000}",
                _proportionalCoefficient,
                _integralCoefficient,
                _derivativeCoefficient
                );
            _titrationDebugger.LogMessage(". PID actions: a.P= {0:0.0}, a.I= {1:0.0}, a.D= {2:0.0}",
                _proportionalAction,
                _integralAction,
                _derivativeAction
                );
            _titrationDebugger.LogMessage(". Max. Integral action= {0:0}", _maxIntegralAction);
        }

        private void InitializeCellStandby()
        {
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.InitializeCellStandby: time={1:0.0}s, volume={2:0.000}mL",
                ClassName, _rawMeasure.Time, _rawMeasure.Volume);
            // Both origins are cleared, so the first standby point sets time and volume to zero.
            _measurementTimeOrigin = Double.NaN;
            _measurementVolumeOrigin = Double.NaN;
            _standbyDuration = 0.0;

            _titrationDebugger.InitializeKFRegulationCurves("Cell Standby", false);
        }

        private void InitializeCellConditioning(bool continueRegulation)
        {
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.InitializeCellConditioning: time={1:0.0}s, volume={2:0.000}mL",
                ClassName, _rawMeasure.Time, _rawMeasure.Volume);
            // After standby, the time offset is the last relative time, so e.g. a last standby
            // point at 120 s makes the first conditioning point 120 s; the volume origin is kept
            // so delivered volume keeps growing.
            if (continueRegulation)
            {
                _standbyDuration = _measures.Count > 0 ? _measures.Last().Time : 0.0;
            }
            else
            {
                _standbyDuration = 0.0;
                _measurementVolumeOrigin = Double.NaN;
            }
            _measurementTimeOrigin = Double.NaN;

            _titrationDebugger.InitializeKFRegulationCurves("Cell conditioning", false);
        }

        private void InitializeSampleInjectionDetection()
        {
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.InitializeSampleInjectionDetection: time={1:0.0}s.",
                ClassName, _rawMeasure.Time);
            // Only the time axis restarts here; the volume origin is kept, so delivered volume
            // stays continuous across the refill.
            _titrationData.KFRegulation.IsSampleInjected = false;
            _measurementTimeOrigin = Double.NaN;
            _standbyDuration = 0.0;
        }

        private void InitializeTitration()
        {
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.InitializeTitration: raw.time={1:0.0}s, volume={2:0.000}mL",
                ClassName, _rawMeasure.Time, _rawMeasure.Volume);
            // Titration origins are raw values, so elapsed time and titrated volume do not depend
            // on the relative origins.
            _measurementTimeOrigin = Double.NaN;
            _measurementVolumeOrigin = Double.NaN;
            _titrationTimeOrigin = _rawMeasure.Time;
            _titrationVolumeOrigin = _rawMeasure.Volume;

            // Debug
            _titrationDebugger.LogMessage("KF parameters to get end of titration:");
            _titrationDebugger.LogMessage(". Initial drift= {0:0.0} ug/min", _titrationInitialDrift);
            _titrationDebugger.LogMessage(". Burette resolution= {0} mL", _syringe.Resolution);
            _titrationDebugger.LogMessage(". Titrant concentration= {0}",
                                          _titrationData.KFRegulation.TitrantConcentration);
            _titrationDebugger.LogMessage(". Duration limits= [{0}..{1}] s",
                _additionParameters.TitrationDuration.Minimum, _additionParameters.TitrationDuration.Maximum);

            _titrationDebugger.InitializeKFRegulationCurves("Titration", true);

            // Skipping is disabled at the start; ComputeRegulationStability sets it again from
            // each new drift.
            _titrationData.KFRegulation.CanSkip = false;
        }

        private bool BuretteCheckEmpty()
        {
            if (!_syringe.IsFillRequiredToDose())
            {
                return false;
            }
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.CheckSyringeEmpty: Syringe needs to be refilled.", ClassName);
            return true;
        }

        private void BuretteStop()
        {
            _syringe.Stop();
        }

        /// <summary>
        /// A near-zero speed stops the syringe; a syringe that needs filling counts as success
        /// without dosing, leaving the refill to BuretteCheckEmpty on the next point; only a
        /// rejected Dose call ends the run.
        /// </summary>
        private bool BuretteDose(double speed)
        {
            if (speed.AlmostZero())
            {
                BuretteStop();
                return true;
            }
            if (_syringe.IsFillRequiredToDose())
            {
                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.BuretteDose: Syringe needs to be refilled.", ClassName);
                return true;
            }
            if (_syringe.Dose(speed))
            {
                return true;
            }

            _logger.Log(LoggerSeverity.Error, "RUN", "{0}.BuretteDose: Fails to dose. Burette state={1}", ClassName, _syringe.State);
            BuretteProcessError(Business.Processes.Properties.Resources.BuretteDeliverFails);
            return false;
        }

        private void BuretteRefill()
        {
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.BuretteRefill: Reg.status={1}, reg.job={2}", ClassName, RegulationStatus, _regulationJob);
            _titrationDebugger.LogBuretteFilling();
            // The current state is saved before switching, so the fill end in Regulate returns to
            // it.
            _statusBeforeRefill = RegulationStatus;
            _syringe.StopThenFill(false);
            RegulationStatus = RegulationState.SyringeRefilling;
        }

        private void BuretteInitialize()
        {
            // Acts only when the syringe is already filling while this worker is not in its
            // refilling state; the current state is then parked so Regulate waits for the fill.
            if (RegulationStatus == RegulationState.SyringeRefilling
                || (_syringe.State != BuretteState.FillInProgress && _syringe.State != BuretteState.FillInProgress)
                )
            {
                return;
            }
            // It is a manual operation
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.BuretteInitialize: Burette is filling, regulation status={1}", ClassName, RegulationStatus);
            _statusBeforeRefill = RegulationStatus;
            RegulationStatus = RegulationState.SyringeRefilling;
        }

        private void BuretteProcessError(string description)
        {
            _logger.Log(LoggerSeverity.Error, "RUN", "{0}.ProcessBuretteError: error={1}.", ClassName,
                        description);

            // The run ends as with a stop, but with a system error cause and the given text as
            // description.
            ResetAll();
            _titrationData.TerminateRequest = true;
            _titrationData.StopCause = TitrationStopCause.SystemError;
            _titrationData.StopCauseDescription = description;
            _titrationDebugger.LogStopCause("KFRegulationWorker.BuretteProcessError", _titrationData);
        }

        private bool UpdateRawMeasure(MeasurementSet measure)
        {
            _rawMeasure.Potential = measure.GetMeasure(TitrationMeasurementType.mV).Value;
            _rawMeasure.Temperature = measure.Temperature.Value;
            // Time is absolute since measurement start; relative times are derived later in
            // UpdateRelativeMeasure.
            _rawMeasure.Time = measure.ElapsedTime.ToSeconds();

            bool buretteDataOK = _syringe.GetTimeStampedTotalVolume(_buretteData);
            if (!buretteDataOK)
            {
                _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.UpdateRawMeasure: Cannot get time stamped volume.", ClassName);
                BuretteProcessError(Properties.Resources.BuretteGetDeliveredVolumeFails);
                return false;
            }
            _rawMeasure.Volume = _buretteData.Volume;
            // The period is stored only after a successful burette read.
            _period = measure.Period / 1000.0; // ms ==> s

            return true;
        }

        private void UpdateRelativeMeasure(Point point)
        {
            point.Potential = _rawMeasure.Potential;
            point.Temperature = _rawMeasure.Temperature;

            var volume = _rawMeasure.Volume;
            // The first point after an origin reset fixes the origin and so has volume 0; e.g. a
            // raw 2.350 mL gives 0, and a next raw 2.410 mL gives 0.060.
            if (double.IsNaN(_measurementVolumeOrigin))
            {
                _measurementVolumeOrigin = volume;
            }
            point.Volume = volume - _measurementVolumeOrigin;

            var time = _rawMeasure.Time;
            if (double.IsNaN(_measurementTimeOrigin))
            {
                _measurementTimeOrigin = time;
            }
            // Relative time adds the standby offset; e.g. an offset of 120 s, an origin of 300 s
            // and a raw time of 305 s give 125 s.
            point.Time = _standbyDuration + time - _measurementTimeOrigin;
        }

        /// <summary>
        /// Take into account a point:<br/>
        ///     - signal the point to the outside world (application level);<br/>
        ///     - draw it on screen (debug only);<br/>
        /// </summary>
        /// <param name="point">Relative measurement point</param>
        /// <param name="signalPointToApplication">true to send point to the application level</param>
        /// <param name="monitorPoint">true to send point to monitoring tool</param>
        private void AcknowledgePoint(Point point, bool signalPointToApplication, bool monitorPoint)
        {
            // Every handled point enters the drift window, including those taken while waiting for
            // injection or refilling.
            _measures.Add(point);

            var potential = point.Potential;
            // Excess flags follow the potential of each point; CalculateCellDrift may additionally
            // raise excess water from the drift.
            _titrationData.KFRegulation.ExcessOfWater = potential > _titrationData.KFRegulation.ExcessOfWaterThreshold;
            _titrationData.KFRegulation.ExcessOfTitrant =
                potential < _titrationData.KFRegulation.ExcessOfTitrantThreshold;
            _titrationData.KFRegulation.Temperature = point.Temperature;
            // The reported time excludes the standby offset, so conditioning counts from its own
            // start while the curve point keeps the continuous time.
            _titrationData.KFRegulation.Time = point.Time - _standbyDuration;
            _titrationData.NewPoint = new CurvePoint
            {
                Time = point.Time, // In conditioning the curve does not start at zero, because the graph is not reset
                Potential = potential,
                Ordinate = potential,
                Volume = point.Volume,
                Temperature = point.Temperature
            };
            _titrationData.HasNewPoint = signalPointToApplication;
            if (monitorPoint)
            {
                _titrationDebugger.DrawKFCurvePoint(point.Time - _standbyDuration, potential, point.Volume, point.Temperature);
            }
        }

        private bool ExecuteRegulation()
        {
            // Order matters: stability reads the drift history just extended, and the speed step
            // reads the newest point.
            CalculateCellDrift();
            ComputeRegulationStability();
            _titrationDebugger.DrawKFCellDrift(_titrationData.KFRegulation.Time, _titrationData.KFRegulation.CellDrift,
                _driftStandardDeviation, _titrationData.KFRegulation.StabilityIndicator);

            return RegulateBuretteSpeed();
        }

        private void CalculateCellDrift()
        {
            // Drift is the mean dosing rate across the window times the concentration; e.g. 0.010
            // mL over 10 s is 0.06 mL/min, which with a concentration value of 5 gives 1000 * 5 *
            // 0.06 = 300 ug/min.
            Point oldest = _measures[0];
            Point newest = _measures[_measures.Count - 1];

            double measureTime = newest.Time - oldest.Time;
            // A window of one point, or of equal times, adds no drift, so _drift and the history
            // keep their previous values.
            if (measureTime <= 0.0)
            {
                return;
            }
            double deliveredVolume = newest.Volume - oldest.Volume;
            var measureTimeInMinutes = measureTime / 60.0;
            var flow = deliveredVolume / measureTimeInMinutes;
            Drift point = new Drift
            {
                Value = 1000.0 * _titrationData.KFRegulation.TitrantConcentration.Value * flow,
                Timestamp = newest.Time
            };
            _drift = point.Value;
            _titrationData.KFRegulation.CellDrift = _drift;

            if (point.Value > DriftExcessWaterLevel)
            {
                _titrationData.KFRegulation.ExcessOfWater = true;
            }

            // Acceptable needs the drift under the threshold and neither excess flag set.
            _titrationData.KFRegulation.DriftAcceptable = _drift < _additionParameters.DriftThreshold &&
                                                          !_titrationData.KFRegulation.ExcessOfTitrant &&
                                                          !_titrationData.KFRegulation.ExcessOfWater;

            _drifts.Add(point);
            // Sample standard deviation over the trimmed drift window, in ug/min.
            _driftStandardDeviation = _drifts.Select(driftPoint => driftPoint.Value).SampleStandardDeviation();
        }

        private void ComputeRegulationStability()
        {
            int lastIndex = _drifts.Count - 1;
            // Fewer than three drifts resets the detector to Unstable with a zero indicator.
            if (lastIndex < 2)
            {
                _isRegulationStable = false;
                _titrationData.KFRegulation.StabilityIndicator = 0.0;
                _stabilityStatus = StabilityState.Unstable;
                return;
            }
            double currentTimestamp = _drifts[lastIndex].Timestamp;

            double stability = CalculateStabilityValue();
            double elapsedTime = 0.0;
            switch (_stabilityStatus)
            {
                case StabilityState.Unstable:
                    // Leaving Unstable needs a drift timestamp of at least DriftCalculationDelay
                    // plus 10 s (20 s with the constants) and full stability, i.e. a standard
                    // deviation of at most 10 ug/min.
                    if (currentTimestamp < DriftCalculationDelay + 10.0 || stability < 1.0)
                        break;
                    _stabilityTimeOrigin = currentTimestamp;
                    _stabilityStatus = StabilityState.Delay;
                    break;
                case StabilityState.Delay:
                    if (stability < 1.0)
                    {
                        _stabilityStatus = StabilityState.Unstable;
                        break;
                    }
                    // Full stability must hold for StabilityAcceptanceDelay seconds of drift
                    // timestamps (3 s for every job) before it is accepted.
                    elapsedTime = currentTimestamp - _stabilityTimeOrigin;
                    if (elapsedTime < StabilityAcceptanceDelay)
                        break;
                    _stabilityStatus = StabilityState.Stable;
                    _isRegulationStable = true;
                    break;
                case StabilityState.Stable:
                    if (stability < 1.0)
                    {
                        _stabilityStatus = StabilityState.Unstable;
                    }
                    // In Stable, elapsedTime is set to the full delay, so the duration part of the
                    // indicator sits at its 0.1 maximum.
                    elapsedTime = StabilityAcceptanceDelay;
                    break;
            }

            // The 0..1 indicator is shown scaled by 100; e.g. a timestamp of 25 s, stability 1 and
            // 3 s held give 0.2 + 0.7 + 0.1 = 1, shown as 100.
            _titrationData.KFRegulation.StabilityIndicator = ExcessWaterRelativeThreshold *
                                                             ComputeStabilityIndicator(stability, currentTimestamp,
                                                                                       elapsedTime);
            // Skipping is offered when stability is over one half and the last drift is under
            // twice the threshold; e.g. a threshold of 10 allows drifts just under 20.
            _titrationData.KFRegulation.CanSkip =
                stability > 0.5 &&
                _drifts[lastIndex].Value < 2.0 * _additionParameters.DriftThreshold;
        }

        /// <summary>
        /// Stability is 1 if standard deviation is lower than the stable threshold, 0 if it is upper to the unstable threshold.
        /// In the both cases, stability is restraint between 0 and 1.
        /// </summary>
        /// <returns></returns>
        private double CalculateStabilityValue()
        {
            // The deviation is clamped to 10..80 first, so the result stays in 0..1; e.g. a
            // deviation of 45 gives (80 - 45) / 70 = 0.5.
            double restrainedStandardDeviation = _driftStandardDeviation.RestrictTo(
                CellDriftStandardDeviationStable, CellDriftStandardDeviationUnstable);
            double stability = CellDriftStandardDeviationUnstable - restrainedStandardDeviation;
            return stability / (CellDriftStandardDeviationUnstable - CellDriftStandardDeviationStable);
        }

        private double ComputeStabilityIndicator(double stability, double elapsedTime, double stabilityDuration)
        {
            // Three capped parts are summed: up to 0.2 for time over DriftCalculationDelay plus 10
            // s, 0.7 times stability, and up to 0.1 for how long stability has held; e.g. 10 s,
            // stability 0.5 and 0 s held give 0.1 + 0.35 + 0 = 0.45.
            double stabilityIndicator = 0.2 * elapsedTime / (DriftCalculationDelay + 10.0);
            stabilityIndicator = stabilityIndicator.RestrictTo(0.0, 0.2);
            stabilityIndicator += 0.7 * stability;
            double durationIndicator = 0.1 * stabilityDuration / StabilityAcceptanceDelay;
            stabilityIndicator += durationIndicator.RestrictTo(0.0, 0.1);
            return stabilityIndicator;
        }

        private bool RegulateBuretteSpeed()
        {
            var lastMeasure = _measures[_measures.Count - 1]; // Last step only
            _pidMeasureCounter++;

            // The error is positive above the end point and is capped at the proportional band on
            // that side only.
            double propError = lastMeasure.Potential - _additionParameters.EndPoint;
            if (propError > _additionParameters.ProportionalBand)
            {
                propError = _additionParameters.ProportionalBand;
            }

            double derivative;
            // With e.g. 5 cycles, steps 1 to 6 keep the derivative and integral at zero, and the
            // full PID starts at step 7, once a previous potential and time exist.
            if (!_isInitializeTerminated)
            {
                derivative = 0.0;
                _integralValue = 0.0;
                if (_pidMeasureCounter > _timeConstantCycles)
                {
                    _isInitializeTerminated = true;
                }
            }
            else
            {
                // A rising potential is clipped to 0 before dividing by the seconds between steps,
                // so only a falling potential feeds the derivative.
                derivative = lastMeasure.Potential - _lastPotential;
                if (derivative > 0.0)
                {
                    derivative = 0.0;
                }
                var timeDelta = lastMeasure.Time - _lastRegulateBuretteTime;
                derivative /= timeDelta;

                // The integral is cleared below the end point or when the potential falls faster
                // than 5 mV/s, then accumulates error times seconds and is clamped.
                if (propError < 0.0 || derivative < MinDerivativeAction)
                {
                    _integralValue = 0.0;
                }
                _integralValue += (propError * timeDelta);
                _integralValue = _integralValue.RestrictTo(-_maxIntegralAction, _maxIntegralAction);
            }
            _lastPotential = lastMeasure.Potential;
            _lastRegulateBuretteTime = lastMeasure.Time;

            double proportionalAction = _proportionalCoefficient * _proportionalAction * propError;
            double integralAction = _integralCoefficient * _integralAction * _integralValue;
            double derivativeAction = _derivativeCoefficient * _derivativeAction * derivative;
            double speed = proportionalAction + integralAction + derivativeAction;
            // Speed is clamped to the syringe range, and anything under the minimum becomes 0,
            // which BuretteDose turns into a stop; e.g. a 50 mV error with coefficient 0.005 and
            // action 1 gives 0.25 from the proportional term.
            speed = speed.RestrictTo(0.0, _titrationData.SyringeSpeedLimit.Maximum);
            if (speed < _titrationData.SyringeSpeedLimit.Minimum)
            {
                speed = 0.0;
            }

            _titrationDebugger.DrawKFRegulation(lastMeasure.Time - _standbyDuration,
                proportionalAction, integralAction, derivativeAction, speed);
            return BuretteDose(speed);
        }

        private bool IsSampleInjected(Point measPoint)
        {
            return measPoint.Potential >= SampleInjectionDetectionThreshold;
        }

        private bool IsRegulationEnded()
        {
            // Standby never ends on its own, and Idle logs an error and reports not ended.
            switch (_regulationJob)
            {
                case RegulationJob.Idle:
                    {
                        _logger.Log(LoggerSeverity.Error, "RUN", "{0}.IsRegulationEnded: job=Idle", ClassName);
                        return false;
                    }
                case RegulationJob.CellStandby:
                    {
                        return false;
                    }
                case RegulationJob.CellConditioning:
                    {
                        // Conditioning ends only with no excess flag, a drift at or under the
                        // threshold, and accepted stability.
                        if (_titrationData.KFRegulation.ExcessOfTitrant || _titrationData.KFRegulation.ExcessOfWater)
                        {
                            return false;
                        }
                        if (_drift > _additionParameters.DriftThreshold)
                        {
                            return false;
                        }
                        // The stability end is logged once per initialisation, while the result
                        // still follows _isRegulationStable on every call.
                        if (_isRegulationStable && !_isRegulationStableSignaled)
                        {
                            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}'Stability reached'. Drift= {1:0.000}, threshold= {2:0.000}.",
                                "KFRegulationWorker.IsRegulationEnded: KF Regulation is ended. Cause= ", _drift, _additionParameters.DriftThreshold);
                            _titrationDebugger.LogKFEndOfJob("Regulation is ended. Cause=Stability reached", _drift, _additionParameters.DriftThreshold);
                            _isRegulationStableSignaled = true;
                        }
                        return _isRegulationStable;
                    }
                case RegulationJob.Titration:
                    {
                        // The maximum duration is checked first, so the time limit ends titration
                        // even with excess water or high drift; otherwise it needs the minimum
                        // duration, no excess water, a drift within the threshold and accepted
                        // stability.
                        var elapsedTime = _rawMeasure.Time - _titrationTimeOrigin;
                        var maxTime = _additionParameters.TitrationDuration.Maximum;
                        if (elapsedTime > maxTime)
                        {
                            _titrationData.StopCause = TitrationStopCause.MaxTimeReached;
                            _titrationData.StopCauseDescription = Properties.Resources.StopCause_MaxTimeReached;
                            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}'max time elapsed'. Duration={1}, max.time={2}.",
                                "KFRegulationWorker.IsRegulationEnded: KF Regulation is ended. Cause= ", elapsedTime, maxTime);
                            _titrationDebugger.LogKFEndOfJob("Regulation is ended. Cause=Max time elapsed", elapsedTime, maxTime);
                            return true;
                        }
                        if (_titrationData.KFRegulation.ExcessOfWater)
                        {
                            return false;
                        }
                        if (elapsedTime < _additionParameters.TitrationDuration.Minimum)
                        {
                            return false;
                        }
                        if (_drift > _additionParameters.DriftThreshold)
                        {
                            return false;
                        }
                        if (_isRegulationStable && !_isRegulationStableSignaled)
                        {
                            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}'Stability reached'. Value={1:0.000}, threshold={2:0.000}.",
                                "KFRegulationWorker.IsRegulationEnded: KF Regulation is ended. Cause= ", _drift, _additionParameters.DriftThreshold);
                            _titrationDebugger.LogKFEndOfJob("Regulation is ended. Cause=Stability reached", _drift, _additionParameters.DriftThreshold);
                            _isRegulationStableSignaled = true;
                        }
                        return _isRegulationStable;
                    }
                default:
                    {
                        _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.IsRegulationEnded: Unknown job={1}", ClassName, _regulationJob);
                        return false;
                    }
            }

        }

        private void ComputeTitrationResult()
        {
            // _unregulatedTimeOrigin stays 0 unless a conditioning refill set it, in which case
            // driftDur is the span from that refill to the titration start.
            var titratDur = _rawMeasure.Time - _titrationTimeOrigin;
            var driftDur = _titrationTimeOrigin - _unregulatedTimeOrigin;
            _logger.Log(LoggerSeverity.Information, "RUN", "{0}.ComputeTitrationResult: titr. duration= {1:0}s, unregulate duration= {2:0}s.",
                ClassName,
                titratDur,
                driftDur
                );
            // Background water is the initial drift times the titration plus unregulated time;
            // e.g. 10 ug/min over 300 s gives 10 * 300 / 60000 = 0.05 mg.
            var unitConversion = _titrationInitialDrift * (titratDur + driftDur) / 60000.0;
            var titratedVolume = _rawMeasure.Volume - _titrationVolumeOrigin;
            var titratedWeight = titratedVolume * _titrationData.KFRegulation.TitrantConcentration.Value;
            var substractedWeight = titratedWeight - unitConversion;
            // Subtracting the background from volume times concentration and dividing back gives
            // the corrected volume, floored at zero when the background exceeds it.
            var vFinal = substractedWeight / _titrationData.KFRegulation.TitrantConcentration.Value;
            if (vFinal < 0.0)
            {
                vFinal = 0.0;
            }

            _titrationData.KFRegulation.Duration = titratDur;
            _titrationData.KFRegulation.TitrantVolume = vFinal;
            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeTitrationResult: EQP={3:0.000}mL, sample weight={1:0.000}mg, drift weight= {2:0.000}mg", ClassName, substractedWeight, unitConversion, vFinal);
            _titrationDebugger.LogKFTitrationResult(vFinal, substractedWeight, unitConversion, titratDur);
        }

        private RegulationState RegulationStatus
        {
            get { return _regulationStatus; }
            set
            {
                // Assigning the current value returns early, without touching the log or the
                // debugger.
                if (_regulationStatus == value)
                {
                    return;
                }
                // Log is used by user interface to be able to log new status only
                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.RegulationStatus: From '{1}' to '{2}'; reg.job={3}.",
                    ClassName,
                    _regulationStatus,
                    value,
                    _regulationJob
                    );
                _titrationDebugger.LogMessage("KF Regulation: Status=" + value + ", Job=" + _regulationJob);
                _regulationStatus = value;
            }
        }

        /// <summary>
        /// Delay before drift calculation
        /// </summary>
        private double DriftCalculationDelay
        {
            get
            {
                // Every job gives 10 s with the current constants; only an unknown job gives 0.
                switch (_regulationJob)
                {
                    case RegulationJob.Idle:
                        return MaxDriftCalculationDelay;
                    case RegulationJob.CellStandby:
                        return CellStandbyDriftCalculationDelay;
                    case RegulationJob.CellConditioning:
                        return CellConditioningDriftCalculationDelay;
                    case RegulationJob.Titration:
                        return TitrationDriftCalculationDelay;
                    default:
                        _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.DriftCalculationDelay[get]: Unknown job={1}", ClassName, _regulationJob);
                        return 0.0;
                }
            }
        }

        /// <summary>
        /// Delay to accept the stability, it depends on the job
        /// </summary>
        private double StabilityAcceptanceDelay
        {
            get
            {
                switch (_regulationJob)
                {
                    // Idle gives infinity, so the Delay state can never reach acceptance.
                    case RegulationJob.Idle:
                        {
                            _logger.Log(LoggerSeverity.Error, "RUN", "{0}.StabilityAcceptanceDelay[get]: job=Idle", ClassName);
                            return Double.PositiveInfinity;
                        }
                    case RegulationJob.CellStandby:
                        return CellStandbyStabilityAcceptanceDelay;
                    case RegulationJob.CellConditioning:
                        return CellConditioningStabilityAcceptanceDelay;
                    case RegulationJob.Titration:
                        return TitrationStabilityAcceptanceDelay;
                    default:
                        _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.StabilityAcceptanceDelay[get]: Unknown job={1}", ClassName, _regulationJob);
                        return 0.0;
                }
            }
        }

        private double SampleInjectionDetectionThreshold
        {
            // E.g. an end point of 100 mV detects injection at 300 mV or above.
            get { return _additionParameters.EndPoint + 200.0; }
        }

        /// <summary>
        /// Get in mL
        /// </summary>
        public double MeasurementVolumeOrigin
        {
            // Raw burette volume used as the origin of relative volumes; NaN until the first point
            // after a reset.
            get { return _measurementVolumeOrigin; }
        }
        
        #endregion Private methods
    }
}
