/*
 * Runs an analysis as a state machine on a dedicated background thread. Derived sequencers supply
 * AnalysisProcess, and CommonSequence holds the calibration-result states they share.
 * StartRunThread uses a static interlocked flag, so only one analysis thread can run at a time
 * across all instances. The run thread opens the balance port or the remote debugger, runs
 * AnalysisProcess, closes the channel, and in its finally block clears IsRunning, detaches from
 * RunContext and releases the flag. The UI thread drives the states by calling SetUserChoice,
 * which stores a choice and releases WaitForUserChoice; the worker lock guards the fields that
 * both threads touch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// This object is supposed to be the process behind the "Toutatis state manager" which drive the application process.
    /// It is executed as a thread. The manager enables the choice on process execution (ex : cel measurement start stop).
    /// The manager executes simple step sequence.
    /// The manager lets the UI process difficult user interactions like answering message boxes.
    /// </summary>
    public abstract class AnalysisSequencer
    {
        #region Private constants

        /// <summary>
        /// The CLASSNAME used for logs and printouts.
        /// </summary>
        private const string ClassName = "AnalysisSequencer";

        /// <summary>
        /// Value of the lock variable when analysis is currently ongoing
        /// </summary>
        private const int AnalysisRunning = 1;

        /// <summary>
        /// Value of the lock variable when analysis is not running and a new analysis can be start
        /// </summary>
        private const int AnalysisReady = 0;

        #endregion

        #region Private members

        /// <summary>
        /// Static, so the guard covers every sequencer instance: 0 means ready and 1 means running.
        /// It is only switched through Interlocked.Exchange in StartRunThread and RunThreadProcess.
        /// </summary>
        private static int _runLock = AnalysisReady;
        /// <summary>
        /// The run thread sets this once its communication channel is open; StartRunThread waits on
        /// it for at most 100 ms.
        /// </summary>
        private readonly ManualResetEvent _isRunThreadAlive = new ManualResetEvent(false);
        private string _typeName;
        /// <summary>
        /// Auto-reset, so one SetUserChoice call releases one WaitForUserChoice and the event then
        /// returns to unsignaled.
        /// </summary>
        private readonly AutoResetEvent _userChoiceEvent;
        private readonly IBalanceSerialPort _balanceSerialPort;
        /// <summary>
        /// Guards the running flag, the current worker and the iteration count, which the UI thread
        /// reads while the analysis thread writes them. Stop and skip also hold it, so the worker
        /// cannot be replaced between the null check and the call.
        /// </summary>
        private readonly object _workerLock = new object();
        //Thread variables
        private Thread _runThread;
        /// <summary>
        /// Stays null until a derived sequencer assigns a worker; stop and skip do nothing while it
        /// is null.
        /// </summary>
        private OperationWorker _currentOperationWorker;
        private int _iteration;
        private bool _isRunning;
        /// <summary>
        /// Static. Holds the state that CalibrationRejectWarning returns to when the user cancels
        /// the rejection. It is set to ReplicateOrExit or SaveExitOrRejectExitOrCancel just before
        /// that warning state is entered.
        /// </summary>
        private static ProcessState _stateToReturnIfRejectIsCanceled;

        #endregion

        #region Properties

        /// <summary>
        /// States of the analysis state machine. CommonSequence acts on five of them:
        /// ShowVolumeCalibrationResult, ResultRejectWarning, CalibrationRejectWarning,
        /// ReplicateOrExit and SaveExitOrRejectExitOrCancel.
        /// </summary>
        protected enum ProcessState
        {
            Ready = 0,
            BuildElectrodeResolutionList,
            ResolveElectrodeConflict,
            StartKFCellStandby,
            WaitUntilUserStartAnalysis,
            SetCurrentOperation,
            RunOperation,
            ProcessOperationResult,
            LoopOnOperations,
            ShowErrorThenExit,
            Exit,
            CellManagement,
            ShowSampleAnalysisResult,
            ContinueAfterAnalysis,
            ShowVolumeCalibrationResult,
            ReplicateOrExit,
            ResultRejectWarning,
            SaveExitOrRejectExitOrCancel,
            BuildCalibrationMethodList,
            ResolveCalibrationMethodConflict,
            SelectTitrantToCalibrate,
            ResultDisplay,
            DisplayAnalysisResults,
            ResolveBlankConflict,
            CalibrationRejectWarning
        }

        /// <summary>
        /// The logger.
        /// </summary>
        protected ILogger Logger { get; private set; }

        /// <summary>
        /// Gets the view navigator.
        /// </summary>
        protected IViewNavigator ViewNavigator { get; private set; }

        /// <summary>
        /// Gets the run context.
        /// </summary>
        protected RunContext RunContext { get; private set; }

        /// <summary>
        /// Holds the last choice stored by SetUserChoice. The run thread reads it after
        /// WaitForUserChoice returns, and the event signal orders the write before the read.
        /// </summary>
        protected UserChoice UserChoice { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is running.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </value>
        public bool IsRunning
        {
            get
            {
                lock (_workerLock)
                {
                    return _isRunning;
                }
            }
            private set
            {
                lock (_workerLock)
                {
                    _isRunning = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current operation worker.
        /// </summary>
        public OperationWorker CurrentOperationWorker
        {
            get
            {
                lock (_workerLock)
                {
                    return _currentOperationWorker;
                }
            }
            protected set
            {
                lock (_workerLock)
                {
                    _currentOperationWorker = value;
                }
            }
        }

        /// <summary>
        /// Manual-reset and signaled by SetForegroundUserChoice. Unlike the user-choice event, it
        /// stays signaled until something resets it.
        /// </summary>
        protected ManualResetEvent ForegroundInputEvent { get; private set; }

        /// <summary>
        /// Gets or sets the KF regulation information provider.
        /// </summary>
        /// <value>
        /// The KF regulation information provider.
        /// </value>
        public IKFRegulationInformationProvider KFRegulationInformationProvider { get; protected set; }

        /// <summary>
        /// Gets or sets the user selected smart probe.
        /// </summary>
        /// <value>
        /// The user selected smart probe.
        /// </value>
        public ISmartProbe UserSelectedSmartProbe { get; set; }

        /// <summary>
        /// Gets the list of smart probes that can be used (both installed and usable)
        /// </summary>
        public IEnumerable<ISmartProbe> UsableSmartProbes { get; protected set; }

        /// <summary>
        /// Gets the ToutatisResult
        /// </summary>
        public ToutatisResult Result { get; private set; }

        /// <summary>
        /// Gets or sets the user that starts the analysis.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public User SelectedUser { get; set; }

        /// <summary>
        /// The settings provider.
        /// </summary>
        protected ISystemSettingsProvider SettingsProvider { get; private set; }

        /// <summary>
        /// Gets the remote debugger handling external requests.
        /// </summary>
        protected IRemoteDebugger RemoteDebugger { get; private set; }

        /// <summary>
        /// Supplies the raw data file, the printer and the communication manager that this class
        /// uses when saving and printing results.
        /// </summary>
        protected ToutatisInstrument Instrument { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisSequencer"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="viewNavigator">The view navigator.</param>
        /// <param name="runContext">The run context.</param>
        /// <param name="instrument">The instrument.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        protected AnalysisSequencer(ILogger logger, IViewNavigator viewNavigator, RunContext runContext, ToutatisInstrument instrument, ISystemSettingsProvider settingsProvider, IRemoteDebugger remoteDebugger, IBalanceSerialPort balanceSerialPort)
        {
            // The logger is checked first because every later argument check logs through it
            // before throwing.
            if (logger == null)
                throw new ArgumentNullException("logger");

            Logger = logger;
            Logger.Log(LoggerSeverity.Trace, ClassName, "CTOR");
            if (viewNavigator == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: State publisher is null", ClassName);
                throw new ArgumentNullException("viewNavigator");
            }
            ViewNavigator = viewNavigator;
            
            if (runContext == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: Run context is null", ClassName);
                throw new ArgumentNullException("runContext");
            }
            RunContext = runContext;

            if (settingsProvider == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: settings provider is null", ClassName);
                throw new ArgumentNullException("settingsProvider");
            }
            SettingsProvider = settingsProvider;

            if (balanceSerialPort == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: balance port is null", ClassName);
                throw new ArgumentNullException("balanceSerialPort");
            }
            _balanceSerialPort = balanceSerialPort;

            // Both events start unsignaled, so the first wait blocks until the UI sends a choice.
            _userChoiceEvent = new AutoResetEvent(false);
            ForegroundInputEvent = new ManualResetEvent(false);

            // Empty until a derived sequencer assigns the probes it found.
            UsableSmartProbes = new List<ISmartProbe>();
            Result = new ToutatisResult();
            RemoteDebugger = remoteDebugger;
            Instrument = instrument;
        }

        #endregion

        #region Methods
        /// <summary>
        /// This method sets the user choice. This methods is blocking until the method is done,
        /// so it should not be used for result display
        /// </summary>
        /// <param name="userChoice">The choice made by the user.</param>
        public void SetUserChoice(UserChoice userChoice)
        {
            // The choice is stored before the event is set, so the run thread that the Set wakes
            // always reads this new choice.
            ViewNavigator.ClearNavigationButtons();
            UserChoice = userChoice;
            _userChoiceEvent.Set();
        }

        /// <summary>
        /// Gets the UserChoice
        /// This is used by the state machine to get the user choice.
        /// </summary>
        /// <returns>
        /// The selected user choice.
        /// </returns>
        public UserChoice GetUserChoice()
        {
            return UserChoice;
        }

        /// <summary>
        /// Passes a choice to the current worker while it runs, without using the main user-choice
        /// wait. If the worker is not a TitrationWorker, the choice is dropped, but the event is
        /// still set.
        /// </summary>
        public void SetForegroundUserChoice(UserChoice userChoice)
        {
            ViewNavigator.ClearNavigationButtons();

            var titrationWorker = CurrentOperationWorker as TitrationWorker;
            if (titrationWorker != null)
            {
                titrationWorker.ForegroundUserChoice = userChoice;
            }

            ForegroundInputEvent.Set();
        }

        /// <summary>
        /// Lock the worker lock and stop the current operation
        /// </summary>
        public void StopCurrentOperation()
        {
            // Buttons are cleared outside the lock. Stopping happens inside it, and the call
            // returns quietly when no worker is current.
            ViewNavigator.ClearNavigationButtons();
            lock (_workerLock)
            {
                var op = CurrentOperationWorker;
                if (op == null) return;
                op.StopOperation();
            }
        }

        /// <summary>
        /// Lock the worker lock and skip the current operation
        /// </summary>
        public void SkipCurrentOperation()
        {
            // Buttons are cleared only when the worker reports that skipping will navigate. The
            // worker is read again in a second lock section, so the skip may reach a different
            // worker than the one checked here.
            var willNavigate = false;

            lock (_workerLock)
            {
                var op = CurrentOperationWorker;
                if (op != null)
                {
                    willNavigate = op.WillSkipNavigate;
                }
            }

            if (willNavigate)
            {
                ViewNavigator.ClearNavigationButtons();
            }

            lock (_workerLock)
            {
                var op = CurrentOperationWorker;
                if (op == null) return;
                op.SkipOperation();
            }
        }

        /// <summary>
        /// Returns false without starting anything when another analysis already holds the static
        /// run flag.
        /// </summary>
        protected bool StartRunThread()
        {
            //Evaluate lock status. If was Ready, operator is changed to Running
            if (Interlocked.Exchange(ref _runLock, AnalysisRunning) == AnalysisRunning)
            {
                // Exchange returned Running, so the flag was already held. It stays Running and
                // this call fails.
                Logger.Log(LoggerSeverity.Error, "RUN", "{0}.StartRunThread: Lock on run thread fails!", ClassName);
                return false;
            }

            // If thread has started, an analysis is running
            // Otherwise system has to be aborted.
            IsRunning = true;

            // Made a background thread so it does not keep the process alive on exit.
            _runThread = new Thread(RunThreadProcess)
            {
                Name = "Analysis",
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };

            // Waits until thread has started then waits for execution of the first statement
            _isRunThreadAlive.Reset();
            // The alive event was reset just before Start, so a signal left over from an earlier
            // run cannot end the wait below early.
            _runThread.Start();

            // The result of the wait is ignored. The method returns true even if the thread has
            // not signaled within 100 ms, for example while a port is slow to open.
            _isRunThreadAlive.WaitOne(100, false);
            Thread.Sleep(1); // Let some time for thread startup !!
            return true;
        }

        /// <summary>
        /// Writes two command markers to the raw data file: first the new-analysis marker, then the
        /// application name. For an application named KF1, the second line is
        /// "RawDataCmd-AppFileName:KF1".
        /// </summary>
        protected void InitializeRawDataManagement(string applicationName)
        {
            Instrument.RawDataFile.Write("RawDataCmd-NewAnalysis");
            Instrument.RawDataFile.Write(string.Format("RawDataCmd-AppFileName:{0}", applicationName));
        }

        /// <summary>
        /// Aborts the run thread and waits for it to finish. Its finally block then clears
        /// IsRunning and releases the run flag; a ThreadStateException is swallowed.
        /// </summary>
        public void Abort()
        {
            Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.Abort", ClassName);
            if (_runThread == null)
            {
                Logger.Log(LoggerSeverity.Warning, "RUN", "{0}.Abort: Run thread is a null reference", ClassName);
                return;
            }

            try
            {
                _runThread.Abort();
                _runThread.Join();
            }
            catch (ThreadStateException)
            {
            }
        }

        /// <summary>
        /// Body of the analysis thread. The channel is opened, AnalysisProcess runs, the channel is
        /// closed, and the shared state is released in finally whatever happens.
        /// </summary>
        private void RunThreadProcess()
        {
            try
            {
                Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.RunThreadProcess: Start.", ClassName);

                // The Balance setting picks the channel: the balance serial port when set,
                // otherwise the remote debugger link. The same test chooses which channel to close
                // afterwards.
                if (SettingsProvider.CurrentSettings.Balance)
                {
                    _balanceSerialPort.Open();
                }
                else
                {
                    // Open the host-pc communication
                    RemoteDebugger.Open();
                }

                // Notify there is no fatal error and the thread is started
                _isRunThreadAlive.Set();

                //reset iteration
                Iteration = 0;

                // Blocks for the whole analysis while the derived sequencer steps through its
                // states.
                AnalysisProcess();

                // Reached only when AnalysisProcess returns normally. An abort or exception skips
                // this reset and the channel close, and goes straight to finally.
                OperationWorkerFactory.ResetTitrationStakeholders();

                // close the host-pc communication
                if (SettingsProvider.CurrentSettings.Balance)
                {
                    _balanceSerialPort.Close();
                }
                else
                {
                    RemoteDebugger.Close();
                }

                Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.RunThreadProcess: End.", ClassName);
            }
            catch (ThreadAbortException)
            {
                // The runtime rethrows ThreadAbortException when this catch block ends; the
                // finally block still runs.
                Logger.Log(LoggerSeverity.Warning, "RUN", "{0}.RunThreadProcess: ThreadAbortException", ClassName);
            }
            finally
            {
                //We can consider that all the analysis process is done at this moment.
                IsRunning = false;
                // The sequencer detaches from the run context before the flag is released. This
                // way a new analysis cannot start while this one is still registered.
                RunContext.AnalysisSequencer = null;

                //Set lock to 0: Analysis processing is ready to start a new analysis
                Interlocked.Exchange(ref _runLock, AnalysisReady);
                Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.LockStatus Changed to : AnalysisReady.", ClassName);
            }
        }

        #endregion

        #region Analysis sequence

        /// <summary>
        /// Handles the shared calibration-result states. Each case shows a view, blocks in
        /// WaitForUserChoice, then writes the next state through the ref parameter. Any state not
        /// listed here leaves state unchanged.
        /// </summary>
        protected void CommonSequence(ref ProcessState state)
        {
            bool AreThereNotRejectedTests;

            switch (state)
            {
                case ProcessState.ShowVolumeCalibrationResult:
                    ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationResult);

                    WaitForUserChoice();

                    // Next goes on to ReplicateOrExit; any other choice leads to the reject
                    // warning.
                    state = (UserChoice == UserChoice.Next ? ProcessState.ReplicateOrExit : ProcessState.ResultRejectWarning);
                    break;
                case ProcessState.ResultRejectWarning:
                    ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationReject);

                    WaitForUserChoice();

                    if (UserChoice == UserChoice.ConfirmRejection)
                    {
                        Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.AnalysisProcess: User confirmed cal. rejection", this);
                        // Confirming marks the latest replicate rejected. If any replicate is
                        // still not rejected, the final result is recomputed; otherwise the final
                        // result is flagged rejected. Example: with three replicates, rejecting
                        // the last leaves two, so it recomputes; with one replicate, the final is
                        // rejected.
                        if (Result.AnalysisResults.Replicates.Any())
                        {
                            Result.AnalysisResults.Replicates.Last().Rejected = true;
                            AreThereNotRejectedTests = Result.AnalysisResults.Replicates.Any(result => result.Rejected == false);

                            if (AreThereNotRejectedTests)
                            {
                                ComputeFinalCalibration();
                            }
                            else
                            {
                                Result.AnalysisResults.Final.Rejected = true;
                            }
                        }
                        else
                        {
                            Result.AnalysisResults.Final.Rejected = true;
                        }
                        
                        state = ProcessState.ReplicateOrExit;
                    }
                    else
                    {
                        // Cancel returns to the view the warning came from: ResultDisplay when
                        // there is no volume calibration, otherwise the volume calibration result.
                        if (RunContext.VolumeCalibrationType == VolumeCalibrationType.None)
                            state = ProcessState.ResultDisplay;
                        else
                            state = ProcessState.ShowVolumeCalibrationResult;

                    }
                    break;
                case ProcessState.CalibrationRejectWarning:
                    ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationReject);

                    WaitForUserChoice();

                    if (UserChoice == UserChoice.ConfirmRejection)
                    {
                        // Printing happens before Result.Clear because the printout reads Result.
                        PrintRejectedCalibrationAnalysis();
                        Logger.Log(LoggerSeverity.Trace, "RUN", "{0}.AnalysisProcess: User confirmed cal. rejection", this);
                        Result.Clear();
                        state = ProcessState.Exit;
                    }
                    else
                    {
                        // Goes back to the state stored when this warning was entered.
                        state = _stateToReturnIfRejectIsCanceled;
                    }
                    break;
                case ProcessState.ReplicateOrExit:
                    ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationReplicate);

                    WaitForUserChoice();

                    if (UserChoice == UserChoice.Replicate)
                    {
                        state = ProcessState.WaitUntilUserStartAnalysis;
                    }
                    else
                    {
                        if (UserChoice == UserChoice.RejectFullCalibration)
                        {
                            state = ProcessState.CalibrationRejectWarning;
                            // Stored so that cancelling the full-calibration rejection comes back
                            // to this replicate-or-exit choice.
                            _stateToReturnIfRejectIsCanceled = ProcessState.ReplicateOrExit;
                        }
                        else
                        {
                            // Any choice other than Replicate or RejectFullCalibration finalizes
                            // and saves. The titrant path requires this instance to be a
                            // TitrantCalibrationSequencer.
                            ComputeFinalCalibration();
                            if (RunContext.VolumeCalibrationType == VolumeCalibrationType.None)
                            {
                                ((TitrantCalibrationSequencer)this).SaveResult();
                                state = ProcessState.Exit;
                            }
                            else
                            {
                                //Volume calibration - Save all results
                                state = SaveVolumeCalibrationResult()
                                    ? ProcessState.Exit
                                    : ProcessState.ShowErrorThenExit;
                                // After a volume-calibration save the accumulated result is
                                // discarded, whether or not the save succeeded.
                                Result.Clear();
                            }
                        }
                    }
                    break;
                case ProcessState.SaveExitOrRejectExitOrCancel:
                    ViewNavigator.ChangeView(AnalysisState.TitrantCalibrationSaveExitOrRejectExit);

                    WaitForUserChoice();
                    // ValidateCalibration saves, CancelRejection returns to waiting for a new
                    // analysis, and both reject choices lead to the warning. Any other choice,
                    // including ConfirmRejection, throws.
                    switch (UserChoice)
                    {
                        case UserChoice.ValidateCalibration:
                            if (RunContext.VolumeCalibrationType == VolumeCalibrationType.None)
                            {
                                ((TitrantCalibrationSequencer)this).SaveResult();
                                state = ProcessState.Exit;
                            }
                            else
                            {
                                state = SaveVolumeCalibrationResult()
                                    ? ProcessState.Exit
                                    : ProcessState.ShowErrorThenExit;
                            }
                            // Cleared after either save path so the next calibration starts from
                            // an empty result.
                            Result.Clear();
                            break;
                        case UserChoice.CancelRejection:
                            state = ProcessState.WaitUntilUserStartAnalysis;
                            break;
                        case UserChoice.RejectFullCalibration:
                        case UserChoice.RejectCalibration:
                            state = ProcessState.CalibrationRejectWarning;
                            _stateToReturnIfRejectIsCanceled = ProcessState.SaveExitOrRejectExitOrCancel;
                            break;
                        default:
                        case UserChoice.ConfirmRejection:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills in the application and user, then prints the result with its rejected flag set to
        /// true. On a printer error it shows the error view, sends the error externally, and waits
        /// until the user acknowledges.
        /// </summary>
        private void PrintRejectedCalibrationAnalysis()
        {
            Result.ApplicationName = RunContext.Application.Name;
            Result.ApplicationId = RunContext.Application.DatabaseId;
            // Read through RunContext, which still points at this sequencer while its thread runs.
            Result.User = RunContext.AnalysisSequencer.SelectedUser;
            if (RunContext.VolumeCalibrationType == VolumeCalibrationType.None)
            {
                // For a titrant calibration, the printout includes the concentration of the last
                // stored calibration for the titrant of the first final entry.
                var calibrationData = new CalibrationData
                {
                    Titrant = RunContext.ResultsRepository.GetLastTitrantCalibration(Result.AnalysisResults.Final[0].Titrant).Concentration
                };
                ToutatisPrinter.PrintState printState = Instrument.Printer.PrintTitrantCalibrationAnalysis(Result, calibrationData, RunContext.Solution as StandardSolution,true);

                if (printState == ToutatisPrinter.PrintState.PrintError)
                {
                    RunContext.ErrorMessage = Resources.PrinterError;
                    ViewNavigator.ChangeView(AnalysisState.ShowError);
                    Instrument.CommunicationManager.SendErrorMessage(Resources.PrinterError);
                    WaitForUserChoice();
                }
            }
            else
            {
                ToutatisPrinter.PrintState printState =
                    Instrument.Printer.PrintVolumeCalibrationAnalysis(Result, true, RunContext.Application.Sample.Amount);
                if (printState == ToutatisPrinter.PrintState.PrintError)
                {
                    RunContext.ErrorMessage = Resources.PrinterError;
                    ViewNavigator.ChangeView(AnalysisState.ShowError);
                    Instrument.CommunicationManager.SendErrorMessage(Resources.PrinterError);
                    WaitForUserChoice();
                }
            }
        }


        /// <summary>
        /// Saves the result, sends it and prints it even when some application update fails. The
        /// return value is false if any update failed.
        /// </summary>
        private bool SaveVolumeCalibrationResult()
        {
            bool result = true;

            // curently for the volume calibration, the user can only Want to save One result
            Result.Type = ResultType.VolumeCalibration;
            UpdateResult();

            // With no final results, nothing is saved, sent or printed, and the call counts as a
            // success.
            if (Result.AnalysisResults.Final == null)
            {
                return true;
            }

            //Saves only volume calibration operation results (can be either titrations or titrant calibration)
            foreach (SampleOperationResults sor in Result.AnalysisResults.Final)
            {
                foreach (OperationResult opRes in sor)
                {
                    var volCalRes = opRes as VolumeCalibrationResult;
                    if (volCalRes != null)
                    {
                        volCalRes.Result.Value = opRes.Result.Value;
                        // Each volume-calibration result becomes the application's new sample
                        // amount and resolution. The application is marked as modified and saved
                        // back.
                        RunContext.Application.Sample.Amount.Value = opRes.Result.Value;
                        RunContext.Application.Sample.Amount.Resolution = opRes.Result.Resolution;
                        EnumHelper.FromDescription(RunContext.Application.Sample.Amount.Unit, opRes.Result.UnitDescription);
                        RunContext.Application.IsOriginal = false;
                        var saved = RunContext.ApplicationsLoaded.Update(RunContext.Application);
                        if (saved)
                        {
                            // Tells the communication manager that the stored applications
                            // changed.
                            Instrument.CommunicationManager.ApplicationsModified = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }

            // Reached even when an application update failed, so the result is still stored and
            // sent.
            RunContext.ResultsRepository.Save(Result);

            Instrument.CommunicationManager.SendResult(Result);

            // print the Result
            var printState = Instrument.Printer.PrintVolumeCalibrationAnalysis(Result,false,RunContext.Application.Sample.Amount);
            if (printState == ToutatisPrinter.PrintState.PrintError)
            {
                RunContext.ErrorMessage = Resources.PrinterError;
                ViewNavigator.ChangeView(AnalysisState.ShowError);

                Instrument.CommunicationManager.SendErrorMessage(Resources.PrinterError);

                WaitForUserChoice();
            }

            return result;
        }

        /// <summary>
        /// Stamps the result with the current time, application and user. It also adds one to the
        /// persistent analysis counter and saves the settings, so each call counts one analysis.
        /// </summary>
        protected void UpdateResult()
        {
            ViewNavigator.ShowAutoHideWaitingBox(Resources.SavingAnalysisResult);

            Result.Date = DateTime.Now;
            Result.ApplicationName = RunContext.Application.Name;
            Result.ApplicationId = RunContext.Application.DatabaseId;
            Result.User = RunContext.AnalysisSequencer.SelectedUser;

            SettingsProvider.CurrentSettings.IncrementNumberOfAnalysis();
            SettingsProvider.Save();
        }

        /// <summary>
        /// Replaces Final only when there are two or more replicates. With zero or one replicate,
        /// Final is left as it was.
        /// </summary>
        protected void ComputeFinalCalibration()
        {
            var iTotalReplicate = Result.AnalysisResults.Replicates.Count();
            if (iTotalReplicate > 1)
            {
                Result.AnalysisResults.Final = ReplicateResultComputer.ComputeReplicateAnalysisResults(Result.AnalysisResults.Replicates);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Waits for the user to make a choice from the user interface
        /// </summary>
        protected void WaitForUserChoice()
        {
            // Resetting first discards any choice signaled before this call, so only a choice made
            // after it releases the wait.
            _userChoiceEvent.Reset();
            _userChoiceEvent.WaitOne();
        }

        /// <summary>
        /// Read and written under the worker lock, like the other fields shared between threads.
        /// The run thread sets it to 0 at the start of each analysis.
        /// </summary>
        protected int Iteration
        {
            get { lock (_workerLock) { return _iteration; } }
            set { lock (_workerLock) { _iteration = value; } }
        }

        /// <summary>
        /// Implemented by derived sequencers and run on the analysis thread. Its return ends the
        /// analysis and triggers the channel close.
        /// </summary>
        protected abstract void AnalysisProcess();

        /// <summary>
        /// Asks the navigator to show the current worker's view and returns at once if no change
        /// was accepted. Otherwise it polls every 25 ms until the change is no longer pending or 5
        /// s have passed. Example: starting at tick 1000, it gives up after tick 6000.
        /// </summary>
        protected void RequestViewChange()
        {
            int timeOut = Environment.TickCount + 5000; // 5s

            if (!ViewNavigator.ChangeView(CurrentOperationWorker))
                return;

            while (ViewNavigator.IsViewChangePending(CurrentOperationWorker.State))
            {
                Thread.Sleep(25);
                if (Environment.TickCount > timeOut)
                    return;
            }
        }

        #endregion

        /// <summary>
        /// The type name is built once and cached. Log calls that pass this use it as their {0}
        /// argument.
        /// </summary>
        public override string ToString()
        {
            return _typeName ?? (_typeName = string.Format(CultureInfo.InvariantCulture, "{0}", GetType().Name));
        }

    }
}
