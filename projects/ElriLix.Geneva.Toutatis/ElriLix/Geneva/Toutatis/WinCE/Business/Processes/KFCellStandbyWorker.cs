/*
 * Keeps a KF titration cell in standby by running a background thread that passes probe
 * measurements to a KFRegulationWorker until a stop is requested. The constructor checks its
 * dependencies, derives a settling delay from the method's electrode and starts the thread at
 * once. Start, Pause, Resume and Stop only change a status shared under _statusLock, and the
 * thread acts on that status on its next pass. The probe's event handler copies each measurement
 * into one shared MeasurementSet and signals the thread. After each regulated measurement the
 * thread raises KFRegulationUpdated; on stop it totalizes titrant volume, unhooks the handler and
 * stops syringe and stirrer.
 */
using System;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class KFCellStandbyWorker : IKFRegulationInformationProvider
    {
        private const string ClassName = "KFCellStandbyWorker";

        /// <summary>
        /// Auto-reset, so each Set from the measurement handler releases exactly one wait in the
        /// loop.
        /// </summary>
        private readonly AutoResetEvent _measureSignal = new AutoResetEvent(false);

        /// <summary>
        /// Zero unless the electrode's measurement parameters are PtPtMeasurementParameters.
        /// </summary>
        private readonly Duration _settlingTimeDuration;

        /// <summary>
        /// One instance reused for every measurement: the handler writes it and the loop reads it,
        /// both under _statusLock.
        /// </summary>
        private readonly MeasurementSet _measure = new MeasurementSet();

        /// <summary>
        /// Guards _status, _measure and the settling fields between the caller, the probe handler
        /// and the run thread; Monitor is re-entrant, so nested locks on the same thread do not
        /// block.
        /// </summary>
        private readonly object _statusLock;

        private readonly TitrationMethod _titrationMethod;

        private readonly RunContext _runContext;

        /// <summary>
        /// Set by the run thread as its first action so the constructor can wait briefly for it.
        /// </summary>
        private readonly ManualResetEvent _isRunThreadAlive = new ManualResetEvent(false);

        private readonly ISmartProbe _measureProvider;

        private readonly SpecializedOperationWorker _specializedWorker;

        private readonly IBurette _burette;

        private readonly IStirrer _stirrer;

        private readonly IRemoteDebugger _remoteDebugger;

        private readonly ILogger _logger;

        private readonly KFRegulationUpdatedEventArgs _kfRegulationUpdatedEventArgs;

        private Thread _runThread;

        /// <summary>
        /// Created on the run thread inside CellStandbyProcess, so it is null until that thread has
        /// finished its setup.
        /// </summary>
        private KFRegulationWorker _regulationWorker;

        /// <summary>
        /// Counts consecutive 50 ms waits in Run with no measurement; any received measurement
        /// resets it.
        /// </summary>
        private int _noMeasureSignaledCounter;

        /// <summary>
        /// Ends the loop; set by Stop or by the regulation's terminate request.
        /// </summary>
        private bool _stopAsked;

        private bool _settlingTimeRequired;

        /// <summary>
        /// Null until the first Run measurement after a (re)start, then holds the elapsed time at
        /// which regulation may begin.
        /// </summary>
        private Duration _settlingTimeEnding;

        private State _status;

        /// <summary>
        /// Each dependency is checked in turn; a null Logger or MeasureProvider is reported as
        /// ArgumentNullException on runContext. The worker thread is started only after every field
        /// is set, because the thread reads them.
        /// </summary>
        public KFCellStandbyWorker(
            RunContext runContext,
            TitrationMethod titrationMethod,
            SpecializedOperationWorker specializedWorker,
            IBurette burette,
            IStirrer stirrer,
            IRemoteDebugger remoteDebugger)
        {
            if (runContext == null)
            {
                throw new ArgumentNullException("runContext");
            }

            this._runContext = runContext;
            if (runContext.Logger == null)
            {
                throw new ArgumentNullException(
                    "runContext", "Logger property is a null reference");
            }

            _logger = runContext.Logger;
            _logger.Log(LoggerSeverity.Debug, "CTOR", "{0}", ClassName);

            if (runContext.MeasureProvider == null)
            {
                throw new ArgumentNullException(
                    "runContext",
                    "MeasureProvider property is a null reference");
            }

            _measureProvider = runContext.MeasureProvider;

            if (titrationMethod == null)
            {
                throw new ArgumentNullException("titrationMethod");
            }

            this._titrationMethod = titrationMethod;

            if (specializedWorker == null)
            {
                throw new ArgumentNullException("specializedWorker");
            }

            this._specializedWorker = specializedWorker;
            // Configures the specialized worker before Start initializes it with the probe.
            _specializedWorker.IsTitrationMethod = true;
            _specializedWorker.IsTitrantCalibration = false;

            if (burette == null)
            {
                throw new ArgumentNullException("burette");
            }

            this._burette = burette;

            if (stirrer == null)
            {
                throw new ArgumentNullException("stirrer");
            }

            this._stirrer = stirrer;

            if (remoteDebugger == null)
            {
                throw new ArgumentNullException("remoteDebugger");
            }

            this._remoteDebugger = remoteDebugger;

            _kfRegulationUpdatedEventArgs = new KFRegulationUpdatedEventArgs(null);

            ElectrodeRequirement electrodeRequirement =
                ElectrodeResolver.SelectElectrodeRequirementForMethod(titrationMethod, runContext.Application.Electrodes);

            // Example: a non-PtPt measurement gives 0 s, so the ending equals the first elapsed
            // time and the first Run measurement is regulated immediately.
            var ptPtParameters = electrodeRequirement.Measurement as PtPtMeasurementParameters;
            double ptPtSettlingTimeInSeconds = ptPtParameters != null ? ptPtParameters.ElectrodeSettlingTime : 0.0;

            _settlingTimeDuration = new Duration(ptPtSettlingTimeInSeconds, DurationUnit.s);
            _statusLock = new object();
            _status = State.Idle;
            _stopAsked = false;

            _noMeasureSignaledCounter = 0;
            StartCellStandbyProcess();
        }

        public event EventHandler<KFRegulationUpdatedEventArgs> KFRegulationUpdated;

        public bool OverflowDetected
        {
            get
            {
                return _runContext.OverflowManager.OverflowDetected;
            }
        }

        /// <summary>
        /// Rejects a second start, turns a start while paused into Resume, and otherwise subscribes
        /// to measurements and sets PendingStart; the run thread then completes the start in
        /// ExecutePendingStart.
        /// </summary>
        public void Start()
        {
            lock (_statusLock)
            {
                if (_status == State.Run || _status == State.PendingStart)
                {
                    _logger.Log(LoggerSeverity.Error, "RUN", "{0}.Start: Invalid status={1}.", ClassName, _status);

                    return;
                }

                if (_status == State.Pause)
                {
                    _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.Start: Is in pause! Call 'Resume' function.", ClassName);

                    Resume();
                    return;
                }

                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Start", ClassName);

                _remoteDebugger.Writer.SendCommand("L;Clear");
                _remoteDebugger.Writer.SendCommand("H;Clear");
                _remoteDebugger.Writer.LogNewParagraph("Start cell standby");
                _specializedWorker.Initialize(_measureProvider);
                _measureProvider.UseNextSimulationData();
                // Subscribed before the status changes; the handler ignores measurements until the
                // status reaches Run.
                _measureProvider.MeasureReceived += MeasureReceivedHandler;
                _status = State.PendingStart;
            }
            // Stirring starts outside the lock, after the status change.
            _stirrer.StartStirring(_titrationMethod.StirrerSpeed);
        }

        /// <summary>
        /// Only changes the status: the handler then drops measurements and the loop skips
        /// regulation, while the stirrer keeps running and the disconnection counter stops
        /// counting.
        /// </summary>
        public void Pause()
        {
            lock (_statusLock)
            {
                if (_status != State.Run && _status != State.PendingStart)
                {
                    _logger.Log(LoggerSeverity.Error, "RUN", "{0}.Pause: Invalid status={1}.", ClassName, _status);

                    return;
                }

                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Pause", ClassName);

                _remoteDebugger.Writer.Log("Pause cell standby");
                _status = State.Pause;
            }
        }

        /// <summary>
        /// Returns to PendingStart rather than Run, so the settling delay applies again and the
        /// regulation worker is sent StartCellStandby again.
        /// </summary>
        public void Resume()
        {
            lock (_statusLock)
            {
                if (_status != State.Pause)
                {
                    _logger.Log(
                        LoggerSeverity.Error,
                        "RUN",
                        "{0}.Resume: Status={1}, cannot pause! Do nothing.",
                        ClassName,
                        _status);

                    return;
                }

                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Resume", ClassName);

                _remoteDebugger.Writer.Log("Resume cell standby");
                _status = State.PendingStart;
            }
            _stirrer.StartStirring(_titrationMethod.StirrerSpeed);
        }

        public void Stop()
        {
            lock (_statusLock)
            {
                if (_status != State.Run && _status != State.Pause && _status != State.PendingStart)
                {
                    _logger.Log(LoggerSeverity.Error, "RUN", "{0}.Stop: Invalid status={1}.", ClassName, _status);

                    return;
                }

                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.Stop: status= {1}", ClassName, _status);

                _remoteDebugger.Writer.LogNewParagraph("Stop cell standby");
                _status = State.Idle;
            }
            // Set outside the lock; the loop exits when it next checks its condition, after at
            // most one 50 ms wait.
            _stopAsked = true;
        }

        /// <summary>
        /// Called only from the run loop while it already holds _statusLock. A null ending makes
        /// the settling period start from the first measurement received in Run.
        /// </summary>
        private void ExecutePendingStart()
        {
            lock (_statusLock)
            {
                _logger.Log(LoggerSeverity.Information, "RUN", "{0}.ExecutePendingStart: Start.", ClassName);

                _settlingTimeRequired = true;
                _settlingTimeEnding = null;

                // Drops a signal left over from before this start so the loop does not act on a
                // stale measurement.
                _measureSignal.Reset();
                _regulationWorker.AcceptCommand(KFRegulationWorker.ControlCommand.StartCellStandby);
                _status = State.Run;
            }
        }

        private void StartCellStandbyProcess()
        {
            _runThread = new Thread(CellStandbyProcess)
            {
                Name = "CellStandbyWorker",
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };

            _isRunThreadAlive.Reset();

            _runThread.Start();
            // Waits up to 100 ms for the thread to report it is running; no error is raised if it
            // has not.
            _isRunThreadAlive.WaitOne(100, false);
            Thread.Sleep(1);
        }

        /// <summary>
        /// Runs on the background thread: one-time setup, then a loop that waits for measurements,
        /// then cleanup.
        /// </summary>
        private void CellStandbyProcess()
        {
            _isRunThreadAlive.Set();

            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.CellStandbyProcess: Initialize", ClassName);

            TitrationData titrationData = OperationWorkerFactory.GetTitrationData();
            titrationData.Reset();

            // First throws InvalidOperationException if no titrant matches the method's usage id,
            // ending the thread before the loop.
            Titrant titrant = _runContext.Application.Titrants.First(item => item.UsageId == _titrationMethod.TitrantUsageId);

            TitrationSyringe titrationSyringe = OperationWorkerFactory.GetTitrationSyringe(_burette, titrant.SyringeId);

            var concentrationManager = new TitrantConcentrationManager(_runContext.ResultsRepository, _runContext.Application.Titrants);
            titrationData.KFRegulation.TitrantConcentration = concentrationManager.GetConcentration(_titrationMethod.TitrantUsageId);

            // The cast throws InvalidCastException if the method's addition is not KF addition
            // parameters.
            var addition = (KFAdditionParameters)_titrationMethod.Addition;

            titrationData.SyringeSpeedLimit = new Range(
                _burette.GetMinimumDosingFlowRate(titrant.SyringeId),
                _burette.GetMaximumDosingFlowRate(titrant.SyringeId));

            // Caps the burette maximum by the method's maximum; e.g. burette 10 and method 5 gives
            // 5, while method 20 leaves 10.
            if (addition.MaximumSpeedAddition < titrationData.SyringeSpeedLimit.Maximum)
            {
                titrationData.SyringeSpeedLimit.Maximum = addition.MaximumSpeedAddition;
            }

            TitrationDebugger titrationRemoteDebugger = OperationWorkerFactory.GetTitrationRemoteDebugger(
                _remoteDebugger, _logger);

            _regulationWorker = OperationWorkerFactory.GetKFRegulationWorker(
                titrationData, 
                addition, 
                _runContext.OverflowManager, 
                titrationSyringe, 
                titrationRemoteDebugger, 
                _runContext.Logger);

            // Zero means no base yet; the first measurement regulated in Run supplies it.
            int startTickCount = 0;

            _measure.ElapsedTime = new Duration { Unit = DurationUnit.ms };
            _measure.TitrationStartElapsedTimeOffset = new Duration(0.0, DurationUnit.ms);

            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.CellStandbyProcess: Start regulation loop", ClassName);

            do
            {
                lock (_statusLock)
                {
                    if (_status == State.PendingStart)
                    {
                        ExecutePendingStart();
                    }
                }

                // A 50 ms timeout lets the loop check status and the stop flag even without
                // measurements.
                bool isMeasureSignaled = _measureSignal.WaitOne(50, false);
                if (!isMeasureSignaled)
                {
                    if (_status == State.Run)
                    {
                        _noMeasureSignaledCounter++;
                        // Equality makes the disconnection fire once per gap: about 50 × 50 ms =
                        // 2.5 s without measurements; the counter keeps rising until a measurement
                        // resets it.
                        if (_noMeasureSignaledCounter == 50)
                        {
                            _logger.Log(LoggerSeverity.Critical, "RUN", "{0}.CellStandbyProcess: Probe disconnection", ClassName);

                            _stirrer.StopStirring();
                            titrationSyringe.Stop();

                            _runContext.AnalysisSequencer.SetUserChoice(UserChoice.ProbeDisconnection);
                        }
                    }
                }
                else
                {
                    _noMeasureSignaledCounter = 0;
                    lock (_statusLock)
                    {
                        if (_status != State.Run)
                        {
                            // In a do-while, continue jumps to the stop-flag check, so no update
                            // is raised.
                            continue;
                        }

                        if (startTickCount == 0)
                        {
                            startTickCount = _measure.TickCount;
                        }

                        // Example: base tick 1000 and current tick 3500 give an elapsed time of
                        // 2500 ms.
                        _measure.ElapsedTime.Value = _measure.TickCount - startTickCount;

                        if (_settlingTimeRequired)
                        {
                            if (_settlingTimeEnding == null)
                            {
                                // Example: a settling time of 5 s and a first elapsed time of 0
                                // give an ending of 5 s; earlier measurements are skipped.
                                _settlingTimeEnding = _measure.ElapsedTime + _settlingTimeDuration;
                            }

                            if (_settlingTimeEnding > _measure.ElapsedTime)
                            {
                                continue;
                            }

                            _settlingTimeRequired = false;
                        }

                        bool isRegulating = _regulationWorker.Regulate(_measure);

                        if (!isRegulating)
                        {
                            // Only a finished regulation can request termination; OR keeps a stop
                            // already requested.
                            _stopAsked |= titrationData.TerminateRequest;
                        }
                    }

                    // Raised outside the lock on this thread, only after Regulate has run for this
                    // measurement.
                    OnKFRegulationUpdated(titrationData.KFRegulation);
                }
            }
            while (!_stopAsked);

            // Cleanup runs once after the loop: the volume is totalized, the handler is unhooked
            // before the specialized worker terminates, then the syringe and stirrer are stopped.
            _runContext.OverflowManager.TotalizeTitrantVolume();

            _measureProvider.MeasureReceived -= MeasureReceivedHandler;

            _specializedWorker.Terminate(_measureProvider);

            titrationSyringe.StopThenFill(false);
            _stirrer.StopStirring();

            _logger.Log(
                LoggerSeverity.Debug,
                "RUN",
                "{0}.CellStandbyProcess: Exit; stop cause={1}",
                ClassName,
                titrationData.StopCause);
        }

        /// <summary>
        /// Runs on the probe's event thread; it copies the values under the lock only in Run and
        /// signals outside the lock, so measurements during PendingStart or Pause are lost.
        /// </summary>
        private void MeasureReceivedHandler(object sender, MeasureReceivedEventArgs args)
        {
            lock (_statusLock)
            {
                if (_status != State.Run)
                {
                    return;
                }

                _measure.MainMagnitude = args.MainMagnitude;
                _measure.SecondaryMagnitude = args.SecondaryMagnitude;
                _measure.Temperature = args.Temperature;
                _measure.TickCount = args.TickCount;
                _measure.MeasureOutOfRange = args.MeasureOutOfRange;
                _measure.TemperatureOutOfRange = args.TemperatureOutOfRange;
                _measure.Period = args.Period;
            }

            _measureSignal.Set();
        }

        private void OnKFRegulationUpdated(KFRegulationInformation information)
        {
            // A local copy keeps the null check and the call on the same delegate if subscribers
            // change concurrently.
            EventHandler<KFRegulationUpdatedEventArgs> handler = KFRegulationUpdated;
            if (handler == null)
            {
                return;
            }

            // The same args object is reused for every update, so a subscriber that keeps it will
            // see later information.
            _kfRegulationUpdatedEventArgs.RegulationInformation = information;
            handler(this, _kfRegulationUpdatedEventArgs);
        }

        private enum State
        {
            Idle = 0,
            PendingStart,
            Run,
            Pause
        }
    }
}
