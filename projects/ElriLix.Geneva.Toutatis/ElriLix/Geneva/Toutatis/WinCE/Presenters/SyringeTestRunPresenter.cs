/*
 * Runs a syringe volume verification test on a background thread. It primes the burette, then
 * dispenses each configured volume a set number of replicate times. Each replicate's mass comes
 * from the balance in fully automated mode or from the spin button in partially automated mode;
 * dispense-only mode records no mass. The run thread and the view's synchronization context
 * coordinate through shared flags, chiefly _nextDispense, _hitBalance and _volumeDispenseThread.
 * The thread polls these in sleep loops while button handlers, message-box callbacks and the
 * weight and probe handlers set them. Replicate results collect per volume and are added to the
 * overall results, which TerminatePresentation calculates, saves and prints unless the run was
 * stopped.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using Common.Data;
    using Common.Services;
    using Data;
    using Properties;
    using Business.Processes;
    using ElriLix.Geneva.WinCE.Tools;
    using Printer;
    using System.Threading;
    using Views;
    using System.Diagnostics.CodeAnalysis;
    using ElriLix.Geneva.Toutatis.WinCE;
    using System.Globalization;

    /// <summary>
    ///  Main presenter class for Volume Dispense Test.
    /// </summary>
    public class SyringeTestRunPresenter : Presenter<IRunSyringeTestView>
    {
        #region Constants
        /// <summary>
        /// Milliseconds the run thread sleeps after a dispense, or a balance retry, before it
        /// clears _hitBalance and _balanceStabilized and starts waiting for a stable reading.
        /// </summary>
        private const int StabilizationTime = 1300;
        /// <summary>
        /// Two consecutive connected readings, after Tog(), count as stable when they differ by
        /// less than this. For example, 12.3456 and 12.3461 differ by 0.0005 and are stable, while
        /// 12.345 and 12.347 are not.
        /// </summary>
        private const double StabilityCriteria = 0.001;
        /// <summary>
        /// Disconnected and WrongFormat readings both raise the same counter, and only a Connected
        /// reading resets it. Three disconnects followed by two wrong-format readings therefore
        /// also reach the limit, and the fifth reading decides the error type.
        /// </summary>
        private const int DisconnectionLimit = 5;
        #endregion
        #region Private Fields
        /// <summary>
        /// Private field for Volume DispenseProcess.
        /// </summary>
        private readonly VolumeDispenseWorker _worker;

        /// <summary>
        /// Private field for VolumeDispenseTestSettingsProvider.
        /// </summary>
        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;

        /// <summary>
        /// Private field for SystemSettingsProvider.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// Private field for Context.
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// Private Field for System Settings.
        /// </summary>
        private readonly SystemSettings _settings;

        /// <summary>
        /// Private Thread for Volume Dispense.
        /// </summary>
        private Thread _volumeDispenseThread;
        #endregion
        #region Private Fields
        /// <summary>
        /// Used for the syringe size in volume conversion and results, for polling the burette
        /// state before stopping, and for the refill in TerminatePresentation.
        /// </summary>
        private readonly IBurette _burette;
        private readonly ISmartProbeConnector _smartProbeConnector;
        /// <summary>
        /// Handed to the VolumeDispenseWorker; this class's own log calls go through the base class
        /// Logger instead.
        /// </summary>
        public readonly ILogger LoggerSv;
        private readonly IBalanceSerialPort _balanceSerialPort;  
        /// <summary>
        /// Accumulates replicate results for the volume now under test. At each volume boundary a
        /// deep copy goes into _syringeTestResults and this object is cleared.
        /// </summary>
        public SyringeTestVolumeResult SyringeTestVolumeResult;
        /// <summary>
        /// Target volume of the current volume index, already converted from percent by
        /// CheckForVolumeUnit. It is passed to the worker for the dispense and stored in every
        /// replicate result.
        /// </summary>
        public SyringeVolume VolumeInProgress;
        /// <summary>
        /// Used by SyringeTestResults when saving, and by PrintSyringeResults to reload each saved
        /// result by id.
        /// </summary>
        private readonly ISyringeVerificationResultsRepository _syringeResultsRepository;
        private readonly ToutatisPrinter _printer;
        #endregion

        #region Public Fields
        /// <summary>
        /// Between replicates this holds the previous cumulative reading, from the balance or the
        /// spin button. While UpdateVolumeResult runs it briefly holds the difference. Example:
        /// reference 10.00 and new reading 14.98 give 4.98 for the replicate, after which
        /// CurrentValue is set back to 14.98.
        /// </summary>
        public double CurrentValue;
        #endregion

        /// <summary>
        /// Set by WeightHandler once DisconnectionLimit bad readings arrive in a row. While it is
        /// true, WeightHandler does no weight processing and only sets _hitBalance. It is cleared
        /// by the retry path in DisplayErrorMessage and at the end of ExecuteNextStep.
        /// </summary>
        private bool _somethingWrongWithBalance;
        /// <summary>
        /// Stable weight latched by WeightHandler; the run thread reads it once _hitBalance is set.
        /// </summary>
        private double _weightFromBalance;
        /// <summary>
        /// Previous connected reading, compared against each new one for the stability test.
        /// </summary>
        private double _prevWeightFromBalance;
        private double _presWeightFromBalance;
        /// <summary>
        /// Main gate of the run thread, which waits for it before the first dispense and between
        /// replicates. The Next and Ok buttons, automated balance completion and ExecuteNextStep
        /// set it. The per-replicate UI post and all stop paths clear it.
        /// </summary>
        private bool _nextDispense;
        /// <summary>
        /// Tells TerminatePresentation and the Ok error path whether the balance port and the
        /// weight subscription still need releasing.
        /// </summary>
        private bool _isConnectedToBalance;
        public static bool DispenseCompleted;

        /// <summary>
        /// 1-based replicate number within the current volume, used for display and the progress
        /// percentage.
        /// </summary>
        private int _currentReplicateInProgress;

        /// <summary>
        /// Set on Stop, Skip, or abort for a missing probe. It keeps the balance flags from being
        /// re-armed and _nextDispense from being set again, and makes TerminatePresentation refill
        /// the burette.
        /// </summary>
        private bool _skippedOrStopped;
        /// <summary>
        /// True while the next Ok or balance retry belongs to priming rather than to a replicate.
        /// In that case the reading becomes the reference and no result is recorded.
        /// </summary>
        private bool _okInPriming;
        

        /// <summary>
        /// Enum which has values stating errors in balance connection.
        /// </summary>
        public enum BalanceError
        {
            /// <summary>
            /// The wrong format
            /// </summary>
            WrongFormat, 
            /// <summary>
            /// The disconnected
            /// </summary>
            Disconnected
        }

        /// <summary>
        /// Reset before the run thread starts, and set by that thread as its first action.
        /// </summary>
        private readonly ManualResetEvent _isMonitoringThreadAlive = new ManualResetEvent(false);
        /// <summary>
        /// Holds one deep-copied result per completed volume; calculated, saved and printed in
        /// TerminatePresentation.
        /// </summary>
        private readonly SyringeTestResults _syringeTestResults;

        /// <summary>
        /// The first and second probes found on the connector; either may be null, so every use is
        /// null-checked.
        /// </summary>
        private readonly ISmartProbe _smartProbe1;
        private readonly ISmartProbe _smartProbe2;
        /// <summary>
        /// Set in partially automated mode after the last replicate is dispensed, so the final Ok
        /// records it, adds the last volume and exits.
        /// </summary>
        private bool _allVolumesCompleted;
        
       
        
        /// <summary>
        /// Raw Value of the last probe temperature, returned by ProbeTemperature when the
        /// temperature mode is not Manual.
        /// </summary>
        private double _probeTemperature;
        

        
        /// <summary>
        /// Deep copy of the live volume accumulator, handed to _syringeTestResults.
        /// </summary>
        private SyringeTestVolumeResult _syringeTestVolumeResult;
        /// <summary>
        /// Set to Stop only when a stop is confirmed; TerminatePresentation then skips calculating,
        /// saving and printing.
        /// </summary>
        private ButtonState _buttonState;

         /// <summary>
         /// Last probe temperature converted to the user's temperature unit, shown on screen and
         /// written into replicate results.
         /// </summary>
         private double _temperature;
        /// <summary>
        /// Set by each probe reading and cleared after each replicate's display update. If no
        /// reading has arrived by the next replicate, the run is aborted, except in Manual
        /// temperature mode or dispense-only mode.
        /// </summary>
        private bool _isProbeConnected;
        /// <summary>
        /// Fully automated waits end when this is set. It is set by a stable reading, by reaching
        /// the error limit, by any reading while an error is flagged, and by Stop or Skip so a
        /// pending wait ends.
        /// </summary>
        private bool _hitBalance;
        /// <summary>
        /// Latches after the first stable pair, so later stable readings do not overwrite
        /// _weightFromBalance until the flag is re-armed.
        /// </summary>
        private bool _balanceStabilized;
        /// <summary>
        /// Records which error type reached the limit; DisplayErrorMessage picks its message from
        /// it.
        /// </summary>
        private BalanceError _balanceError;
        private int _counterForBalanceError;
        /// <summary>
        /// Value from the manual water temperature input, in the system temperature unit; it stays
        /// 0 in other modes.
        /// </summary>
        private readonly double _waterTemp;
        /// <summary>
        /// Built only in Manual mode; ProbeTemperature reads it only in that mode.
        /// </summary>
        private readonly Celsius _waterTempToCelcius;
        
        /// <summary>
        /// Constructor for SyringeTestRunPresenter Class.
        /// </summary>
        /// <param name="view">Instance of IRunSyringeTestView</param>
        /// <param name="context">Instance of RunContext</param>
        /// <param name="logger">Instance of ILogger</param>
        /// <param name="settings">Instance of SystemSettings</param>
        /// <param name="settingsProvider">Instance of ISystemSettingsProvider</param>
        /// <param name="instrument">Instance of ToutatisInstrument</param>
        /// <param name="burette">Instance of IBurette</param>
        /// <param name="balanceSerialPort">Instance of IBalanceSerialPort</param>
        /// <param name="configurationProvider">Instance of ISyringeTestConfigurationProvider</param>
        /// <param name="smartProbeConnector">Instance of ISmartProbeConnector</param>
        /// <param name="syringeVerificationResultsRepository">instance of ISyringeVerificationResultsRepository</param>
        /// <param name="inputValueView">Instance of IMaintenanceInputValueView</param>
        public SyringeTestRunPresenter(IRunSyringeTestView view, RunContext context, ILogger logger, SystemSettings settings, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument, IBurette burette, IBalanceSerialPort balanceSerialPort, ISyringeTestConfigurationProvider configurationProvider, ISmartProbeConnector smartProbeConnector, ISyringeVerificationResultsRepository syringeVerificationResultsRepository,IMaintenanceInputValueView inputValueView)
            : base(view, instrument)
        {
            _syringeResultsRepository = syringeVerificationResultsRepository;
            _printer = instrument.Printer;
            LoggerSv = logger;
            _context = context;
            _settings = settings;
            _settingsProvider = settingsProvider;
            _syringeTestConfigurationProvider = configurationProvider;
            _burette = burette;
            _balanceSerialPort = balanceSerialPort;
            _smartProbeConnector = smartProbeConnector;
            _somethingWrongWithBalance = false;
            // The worker shares the logger, burette, instrument and probe connector with this
            // presenter.
            _worker = new VolumeDispenseWorker(LoggerSv, _burette,instrument,_smartProbeConnector);
            _syringeTestResults = new SyringeTestResults(_syringeResultsRepository);
            SyringeTestVolumeResult = new SyringeTestVolumeResult();
            // Resets the shared id list that PrintSyringeResults walks when printing.
            SyringeVerificationResultsDao.ResultIds = new List<int>();
            _isConnectedToBalance = false;
            _hitBalance = false;
            _prevWeightFromBalance = 0;
            _presWeightFromBalance = 0;
            _weightFromBalance = 0;
            _counterForBalanceError = 0;

            // In Manual temperature mode the input presenter is created here and its
            // WaterTemperature is read at once.
            if(_syringeTestConfigurationProvider.CurrentSettings.TempMode == SyringeTemperatureMode.Manual)
            {
                var waterTempPresenter = new SyringeWaterTempInputPresenter(inputValueView, instrument, _settingsProvider, _syringeTestConfigurationProvider, _burette);
                _waterTemp = waterTempPresenter.WaterTemperature;
                // The Celsius object is tagged with whichever unit the system settings use, since
                // the entered value is in that unit.
                _waterTempToCelcius = _settingsProvider.CurrentSettings.TemperatureUnit == TemperatureUnit.Celsius ?
                                                    new Celsius(_waterTemp, TemperatureUnit.Celsius) :
                                                    new Celsius(_waterTemp, TemperatureUnit.Fahrenheit);
            } 

            // The first probe the connector yields becomes _smartProbe1, and every later one
            // overwrites _smartProbe2, so with three probes the third is kept.
            foreach (ISmartProbe probe in smartProbeConnector)
            {
                if (_smartProbe1 == null)
                {
                    _smartProbe1 = probe;
                }
                else
                {
                    _smartProbe2 = probe;
                }
            }
        }

        /// <summary>
        /// Implementation of IPresenter's member.
        /// </summary>
        protected override void InitializePresentation()
        {
            // Prepares the screen and starts the run; called by the base presenter.
            View.SetTitleIcon(TitleIcon.Run);
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // Home stays disabled for the whole run; only Stop, Skip, Next and Ok are handled.
            HomeButtonState = false;
            View.Status = Resources.SyringeVolumeDispenseInProgress;
            View.SyringeName = _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected.ToString();
            SetCurrentUser(_settings.SelectedUser);
            View.VolumeUnderTest=string.Empty;
            View.ReplicateInProgress=string.Empty;
            View.StabilityPercent = Convert.ToInt32(Resources.ZeroValue);
            View.Temperature = Resources.Invalid;
            View.TemperatureVisible = false;

            // DispensedVolumeList is static and shared with the worker, so it is emptied or
            // created before each run.
            if (VolumeDispenseWorker.DispensedVolumeList != null)
            {
                VolumeDispenseWorker.DispensedVolumeList.Clear();
            }
            else
            {
                VolumeDispenseWorker.DispensedVolumeList = new List<string>();
            }
            // The run thread starts before the probe handlers are attached just below.
            StartAquisition();
            if (_smartProbe1 != null)
            {
                _smartProbe1.MeasureReceived += MeasureReceivedHandler1;
            }
            if (_smartProbe2 != null)
            {
                _smartProbe2.MeasureReceived += MeasureReceivedHandler2;
            }
        }

        /// <summary>
        /// Handler for measure received.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Object that contains the temperature data.</param>
        private void MeasureReceivedHandler1(object sender, MeasureReceivedEventArgs args)
        {
            // Both probes feed the same fields, so whichever probe reported last sets the
            // temperature.
            UpdateChannelData(args);
        }

        private void MeasureReceivedHandler2(object sender, MeasureReceivedEventArgs args)
        {
            UpdateChannelData(args);
        }

        private void UpdateChannelData(MeasureReceivedEventArgs args)
        {
            Logger.Log(LoggerSeverity.Debug, "MEAS","Probe temperature : {0}", args.Temperature);
            // Send blocks until the view's synchronization context has run the update. The fields
            // are then written on the same context as the per-replicate post that reads and clears
            // _isProbeConnected.
            View.SynchronizationContext.Send(() =>
            {
                _isProbeConnected = true;
                _temperature = args.Temperature.ConvertTo(_settingsProvider.CurrentSettings.TemperatureUnit);
                _probeTemperature=args.Temperature.Value;
            });
        }

        /// <summary>
        ///  Method to connect to Balance.
        /// </summary>
        private void ConnectToBalance()
        {
            // Called only from the run thread, and only in fully automated mode. It sets
            // _isConnectedToBalance so teardown knows to unsubscribe and close the port.
            _balanceSerialPort.Open();
            _context.WeightProvider.StartAquisition();
            _context.WeightProvider.WeightReceived += (WeightHandler);
            _isConnectedToBalance = true;
        }

        /// <summary>
        /// This is the handler for the live weight data.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">Object that contains the weight data</param>
       private void WeightHandler(object sender, EventArgs args)
        {
            // If the cast fails, only the delay and the error-flag step below run.
            var weightArgs = args as WeightReceivedEventArgs;
            // ReSharper disable FunctionNeverReturns
            Thread.Sleep(500);
            // ReSharper restore FunctionNeverReturns
            if (_somethingWrongWithBalance)
            {
              _hitBalance = true;      
            }

            if (weightArgs != null)
            {
                try
                {
                    // Each branch is skipped while an error is flagged, so no readings are used
                    // and the counter stops until the retry clears the flag.
                    if (weightArgs.BalanceConnectionStatus == BalanceStatus.Connected && !_somethingWrongWithBalance)
                    {
                        Logger.Log(LoggerSeverity.Debug, "Balance", "Balance Connected");
                        _counterForBalanceError = 0;
                        _somethingWrongWithBalance = false;
                        _presWeightFromBalance = weightArgs.WeightMagnitude.Tog();
                        Logger.Log(LoggerSeverity.Debug, "MEAS", "Succesive difference between two weights is  : {0}", _presWeightFromBalance - _prevWeightFromBalance);
                        // Only the first stable pair after re-arming is latched, and the previous
                        // reading is the one kept. Example: 12.3456 then 12.3461 differ by 0.0005,
                        // so 12.3456 is stored and _hitBalance is set.
                        if (!_balanceStabilized && Math.Abs(_presWeightFromBalance - _prevWeightFromBalance) < StabilityCriteria)
                        {
                            _weightFromBalance = _prevWeightFromBalance;
                            _hitBalance = true;
                            _balanceStabilized = true;
                        }
                        // Updated on every connected reading, so the test always compares
                        // consecutive connected readings.
                        _prevWeightFromBalance = _presWeightFromBalance;
                    }

                    else if (weightArgs.BalanceConnectionStatus == BalanceStatus.Disconnected && !_somethingWrongWithBalance)
                    {
                        Logger.Log(LoggerSeverity.Debug, "Balance", "Balance Disconnected");
                        _counterForBalanceError++;
                        // Equals fires exactly at the limit; after that the error flag blocks
                        // further increments until a retry resets the counter.
                        if (_counterForBalanceError.Equals(DisconnectionLimit))
                        {
                            _balanceError = BalanceError.Disconnected;
                            _somethingWrongWithBalance = true;
                            _hitBalance = true;
                        }
                    }
                    else if (weightArgs.BalanceConnectionStatus == BalanceStatus.WrongFormat && !_somethingWrongWithBalance)
                    {
                        Logger.Log(LoggerSeverity.Debug, "Balance", "Balance Data in wrong Format");
                        _counterForBalanceError++;
                        if (_counterForBalanceError.Equals(DisconnectionLimit))
                        {
                            _balanceError = BalanceError.WrongFormat;
                            _somethingWrongWithBalance = true;
                            _hitBalance = true;
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                    Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "Error occured while retriveing information from balance"), "Balance");
                }
            }
        }

        /// <summary>
        /// Method for setting the current user.
        /// </summary>
        /// <param name="user">User of type User</param>
        private void SetCurrentUser(User user)
        {
            // Writes the user back into the shared settings and shows the name on the view.
            _settings.SelectedUser = user;
            View.OpearatorName = user.ToString();
        }

        /// <summary>
        /// Method for worker starting aquisition
        /// </summary>
        private void StartAquisition()
        {
           StartVolumeDispenseThread();
        }

        /// <summary>
        ///  Method for start process execution thread
        /// </summary>
        private void StartVolumeDispenseThread()
        {
            // A background thread, so it does not keep the process alive; below-normal priority.
            _volumeDispenseThread = new Thread(VolumeDispenseThread)
            {
                Name = Resources.VolumeDispense,
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };

            // Waits at most 100 ms for the thread to signal that it started. The result is not
            // checked, so startup continues either way.
            _isMonitoringThreadAlive.Reset();
            _volumeDispenseThread.Start();
            _isMonitoringThreadAlive.WaitOne(100, false);
        }

        /// <summary>
        /// Method for syringe Verification execution thread.
        /// </summary>
        private void VolumeDispenseThread()
        {
            // Counts replicates across all volumes, starting from 1. It is compared with
            // NoOfVolumes × NoOfReplicates to find the last one, for example 3 × 2 = 6.
            int index = 0;
            _isMonitoringThreadAlive.Set();
            _worker.InitializeProbes(_burette, _smartProbeConnector);
            // Cleared so StartPriming waits for this run's purge and not a flag left set earlier.
            VolumeDispenseWorker.PurgeCompleted = false;

            if (_syringeTestConfigurationProvider.CurrentSettings.TestMode ==
                SyringeTestMode.FullyAutomated)
            {
                ConnectToBalance();
            }
            // Returns once the purge finishes, or when the thread field is cleared. In fully
            // automated mode it also waits for the first stable balance reading.
            StartPriming();
            // Waits for the first release: Next in dispense-only mode, Ok in partial mode, or the
            // stable priming weight in fully automated mode. A stop that clears the thread field
            // also ends the wait.
            do
            {
                Thread.Sleep(100);
            } while (!_nextDispense && _volumeDispenseThread != null);

            // Clearing _volumeDispenseThread is how every stop path ends this thread; here it
            // skips the whole run.
            if (VolumeDispenseWorker.PurgeCompleted && _volumeDispenseThread != null)
            {
                if (_syringeTestConfigurationProvider.CurrentSettings.TestMode ==
                    SyringeTestMode.FullyAutomated)
                {
                    // The stable weight after priming becomes the reference that the first
                    // replicate is measured against.
                    _okInPriming = false;
                    CurrentValue = _weightFromBalance;
                }
                for (int j = 0; j < _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes; j++)
                {
                    string secondaryResult = null;
                    VolumeInProgress = CheckForVolumeUnit(
                        _syringeTestConfigurationProvider.CurrentSettings.Volumes[j],
                        _syringeTestConfigurationProvider.CurrentSettings.VolumeUnit);


                    // Each pass dispenses one replicate and waits for its result before the next.
                    for (int i = 1; i <= _syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates; i++)
                    {

                        UpdateButtonsState();
                        index++;

                        // The per-replicate UI post clears _nextDispense, so each later replicate
                        // must be released again by the wait at the bottom of this loop.
                        if (_nextDispense)
                        {
                            DispenseCompleted = false;
                            // Copies are needed because the lambda runs later on the view's
                            // context, and the for-loop variables are shared across iterations.
                            int replicate = i;
                            int replicateInProgress = index;
                            int volume = j;
                            // Post does not wait, so ExecuteStep below can begin before this UI
                            // update runs.
                            View.SynchronizationContext.Post(() =>
                            {
                                _currentReplicateInProgress = replicate;
                                int numberOfReplicatesTotal = _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes*_syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates;
                                // With replicate 3 of 6 in total the text is "3 /6".
                                secondaryResult = string.Format("{0} {1}{2}", replicateInProgress, "/", numberOfReplicatesTotal);
                                View.ReplicateInProgress = _currentReplicateInProgress.ToString(CultureInfo.InvariantCulture);

                                // No probe reading has arrived since the last replicate. The run
                                // waits for the burette to go idle, stops the worker, ends the
                                // thread and offers a return to home.
                                if (!_isProbeConnected && _syringeTestConfigurationProvider.CurrentSettings.TempMode != SyringeTemperatureMode.Manual && _syringeTestConfigurationProvider.CurrentSettings.TestMode!=SyringeTestMode.DispenseOnly)
                                {
                                    do
                                    {
                                        Thread.Sleep(200);
                                    } while (_burette.State != BuretteState.Idle);
                                    _worker.StopExecution();
                                    _skippedOrStopped = true;
                                    _volumeDispenseThread = null;
                                    _nextDispense = false;
                                    View.ShowUserMessageBox(
                                        Resources.DisconnectedProbeWhileRun, UserMessageBoxType.ExclamationError,
                                        state =>
                                        {
                                            if (state.Equals(ButtonState.Ok))
                                            {
                                                OnNavigationRequested(NavigationMode.Exit,
                                                    NavigationProfile.HomeAndStop);
                                            }
                                        });
                                }
                                // Shows the manual water temperature or the last probe reading,
                                // rounded to one decimal, so 21.46 becomes 21.5 with the unit
                                // description.
                                View.Temperature = _syringeTestConfigurationProvider.CurrentSettings.TempMode==SyringeTemperatureMode.Manual? String.Format("{0} {1}", Math.Round(_waterTemp, 1), _settingsProvider.CurrentSettings.TemperatureUnit.GetDescription()) : String.Format("{0} {1}", Math.Round(_temperature, 1), _settingsProvider.CurrentSettings.TemperatureUnit.GetDescription());
                                // Cleared so the next replicate requires a fresh probe reading.
                                _isProbeConnected = false;
                                // Percent of this volume's replicates started; replicate 2 of 4
                                // gives 50.
                                double stability = (Convert.ToDouble(_currentReplicateInProgress)/
                                                    _syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates) *
                                                   100;
                                View.StabilityPercent = stability;
                                string progress = string.Format("{0} {1} {2}", Resources.ProgressofVolumeUnderTest, ResolutionHelper.ToString(stability, Resolution.Integer), "%");
                                View.CreateResult(Resources.NoOfVolumesCompleted, "",
                                                              secondaryResult, new TimeSpan(), new TimeSpan(),
                                                              StatusIndicator.None);
                                // Only fully automated mode shows the progress bar and the
                                // temperature during the dispense.
                                if (_syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.FullyAutomated)
                                {
                                    View.ProgressVisible = true;
                                    View.StabilityMessage = progress;
                                    View.TemperatureVisible = true;
                                }
                                else
                                {
                                    View.ProgressVisible = false;
                                    View.StabilityMessage = Resources.VolumeDispenseInProgressWait;
                                    View.TemperatureVisible = false;
                                    
                                }
                                View.VolumeUnderTest = _syringeTestConfigurationProvider.CurrentSettings.Volumes[volume].ToString();
                                _nextDispense = false;
                            });

                            // Runs on the run thread with the converted volume; completion is
                            // reported through VolumeDispenseWorker.EndOfTest.
                            _worker.ExecuteStep(_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected,
                                    VolumeInProgress, _syringeTestConfigurationProvider.CurrentSettings.TestMode);
                        }
                        // Waits until the worker sets its static EndOfTest; this wait does not
                        // check _volumeDispenseThread.
                        do
                        {
                            Thread.Sleep(100);
                        } while (!VolumeDispenseWorker.EndOfTest);

                        if (VolumeDispenseWorker.EndOfTest)
                        {
                            switch (_syringeTestConfigurationProvider.CurrentSettings.TestMode)
                            {
                                // The message is cleared on the last replicate and otherwise asks
                                // the operator to continue. The Next button then releases the next
                                // dispense.
                                case SyringeTestMode.DispenseOnly:
                                    {
                                        int index1 = index;
                                        View.SynchronizationContext.Post(() =>
                                        {
                                            View.StabilityMessage = index1.Equals(_syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes*_syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates)
                                                                        ? string.Empty
                                                                        : Resources.ContinueMessage;

                                            View.TemperatureVisible = false;
                                            View.SetButtonsState(ButtonState.Stop, ButtonState.Enter,ButtonState.Next);
                                            DispenseCompleted = false;

                                        
                                        });   
                                    }
                                    break;
                                // Shows the spin button so the operator can enter the balance
                                // reading; the Ok handler records it and sets _nextDispense.
                                case SyringeTestMode.PartiallyAutomated:
                                    View.SynchronizationContext.Post(() =>
                                    {
                                        View.StabilityMessage = string.Empty;
                                        View.SpinButtonVisible = true;
                                        View.TemperatureVisible = true;
                                        View.SpinButtonInFocus();
                                        View.InstructiionLabelVisible = true;
                                        View.SetButtonsState(ButtonState.None, ButtonState.Enter, ButtonState.Ok);
                                    });
                                    break;
                                // After the settle delay the flags are re-armed, and the thread
                                // waits for a stable reading, a balance error, or a Stop or Skip.
                                case SyringeTestMode.FullyAutomated:
                                    Thread.Sleep(StabilizationTime);
                                    // After a Stop or Skip the flags are not re-armed; the Stop
                                    // and Skip handlers set _hitBalance, so the wait ends at once.
                                    if (!_skippedOrStopped)
                                    {
                                        _hitBalance = false;
                                        _balanceStabilized = false;
                                    }
                                    do
                                    {
                                        Thread.Sleep(100);
                                        // ReSharper disable FunctionNeverReturns
                                    } while (!_hitBalance);
                                    // ReSharper restore FunctionNeverReturns
                                    if (_somethingWrongWithBalance)
                                    {
                                        DisplayErrorMessage();
                                    }
                                    else
                                    {
                                        // Replicate mass is the new stable weight minus the
                                        // reference; afterwards the stable weight becomes the new
                                        // reference.
                                        CurrentValue = _weightFromBalance - CurrentValue;
                                        UpdateVolumeResult();
                                        CurrentValue = _weightFromBalance;
                                        if (!_skippedOrStopped)
                                        {
                                            _nextDispense = true;
                                        }
                                    }
                                    break;
                            }
                        }

                        // After a clean reading _nextDispense is already set. After an error this
                        // waits for the dialog's outcome.
                        if (_syringeTestConfigurationProvider.CurrentSettings.TestMode.Equals(SyringeTestMode.FullyAutomated))
                        {
                            do
                            {
                                Thread.Sleep(100);
                            } while (!_nextDispense && _volumeDispenseThread != null);
                        }    

                        if (_volumeDispenseThread == null)
                        {
                            return;
                        }
                        
                        // Last replicate of the last volume; the finishing steps run on the view's
                        // context.
                        if (index.Equals(_syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes*_syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates))
                        {
                            View.SynchronizationContext.Post(() =>
                            {
                                _worker.StopExecution();
                                _volumeDispenseThread = null;
                                _nextDispense = false;
                                switch (_syringeTestConfigurationProvider.CurrentSettings.TestMode)
                                {
                                    case SyringeTestMode.DispenseOnly:
                                        OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeTestPage);
                                        break;
                                    // The last volume's results are added here, because the end of
                                    // the volume loop adds every volume except the last.
                                    case SyringeTestMode.FullyAutomated:
                                        _syringeTestVolumeResult = SyringeTestVolumeResult.DeepCopy();
                                        _syringeTestResults.AddSyringeTestVolumeResult(_syringeTestVolumeResult);
                                        SyringeTestVolumeResult.ClearTestVolumeResults();
                                            OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeTestPage);
                                        break;
                                    // Partial mode only marks completion; the final Ok records the
                                    // last replicate, adds the volume and exits.
                                    case SyringeTestMode.PartiallyAutomated:
                                        _allVolumesCompleted = true;
                                        break;
                                }
                                index = 0;
                            });
                        }
                        
                        // Waits for Next in dispense-only mode, Ok in partial mode, or the flag
                        // already set in fully automated mode. After the last replicate, the post
                        // above clears the thread field, which ends the wait.
                        do
                        {
                            Thread.Sleep(100);
                        } while (!_nextDispense && _volumeDispenseThread != null);

                        if (_volumeDispenseThread == null)
                        {
                            return;
                        }
                    }
                    // The last volume's result is added where the run ends (the right key or the end of the automated run)
                    if (_syringeTestConfigurationProvider.CurrentSettings.TestMode != SyringeTestMode.DispenseOnly && j < _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes - 1)
                    {
                        // The copy is stored and the live accumulator is cleared for the next
                        // volume.
                        _syringeTestVolumeResult = SyringeTestVolumeResult.DeepCopy();
                        _syringeTestResults.AddSyringeTestVolumeResult(_syringeTestVolumeResult);
                        SyringeTestVolumeResult.ClearTestVolumeResults();
                    }
                }
            }
            // Reached after the volume loop ends, or when priming ended without a completed purge.
            _volumeDispenseThread = null;
        }

        /// <summary>
        /// Method to display error message.
        /// </summary>
        private void DisplayErrorMessage()
        {
            // The message depends on which error type reached the limit in WeightHandler.
            string balanceError = _balanceError.Equals(BalanceError.Disconnected)
                                     ? Resources.BalanceDisconnected
                                     : Resources.BalanceInWrongFormat;
            // Stop asks for confirmation: Yes aborts and goes home, No continues through
            // ExecuteNextStep. Next retries the balance.
            View.ShowUserMessageBox(balanceError,
                            UserMessageBoxType.ExclamationRetryCancel, state =>
                            {
                                if (state.Equals(ButtonState.Stop))
                                {
                                    
                                    View.ShowUserMessageBox(Resources.StopExecutionConfirmation,
                                                            UserMessageBoxType.ExclamationErrorNo, state1 =>
                                                                 {
                                                                     if (state1.Equals(ButtonState.Yes))
                                                                     {
                                                                         _worker.StopExecution();
                                                                         _volumeDispenseThread = null;
                                                                         _nextDispense = false;
                                                                         View.ProgressVisible = false;
                                                                         View.StabilityMessage = string.Empty;
                                                                         OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeAndStop);
                                                                     }
                                                                     if (state1.Equals(ButtonState.No))
                                                                     {
                                                                         ExecuteNextStep();
                                                                     }
                                                                 });
                                }
                                if (state.Equals(ButtonState.Next))
                                {
                                    // Clearing the flag and counter lets WeightHandler process
                                    // readings again.
                                    _somethingWrongWithBalance = false;
                                    _counterForBalanceError = 0;
                                    // Same settle delay and re-arm as after a dispense, so the
                                    // retry waits for a fresh stable reading.
                                    Thread.Sleep(StabilizationTime);
                                    if (!_skippedOrStopped)
                                    {
                                        _hitBalance = false;
                                        _balanceStabilized = false;
                                    }
                                    // All buttons are disabled while the retry waits for a stable
                                    // reading or a repeated error.
                                    View.ShowWaitingMessageBoxWithoutTimeout(Resources.BalanceConnectionCheck);
                                    View.SetButtonsState(ButtonState.None, ButtonState.None,
                                                         ButtonState.None);
                                    do
                                    {
                                        Thread.Sleep(100);
                                    } while (!_hitBalance);
                                    View.HideWaitingMessageBox();
                                    // ExecuteNextStep decides from the retry's outcome whether to
                                    // show the error again or continue.
                                    ExecuteNextStep();
                                }
                            });
        }

        /// <summary>
        /// Execute next step.
        /// </summary>
        private void ExecuteNextStep()
        {
            // ReSharper disable FunctionNeverReturns
            if (_somethingWrongWithBalance)
            {
                // Reached again when the retry also failed, or when No is chosen on the stop
                // confirmation with the error still set, so the dialog reappears.
                DisplayErrorMessage();
            }
            else if (!_okInPriming)
            {
                // Outside priming, the retried stable weight is turned into a replicate result,
                // just as on the normal automated path.
                do
                {
                    Thread.Sleep(100);
                } while (!_hitBalance);
                CurrentValue = _weightFromBalance - CurrentValue;
                UpdateVolumeResult();
                CurrentValue = _weightFromBalance;
            }
             // Releases the run thread. During priming no result is recorded, and the thread then
             // takes _weightFromBalance as the reference.
             _nextDispense = true;
            _somethingWrongWithBalance = false;
            // ReSharper restore FunctionNeverReturns

        }

        /// <summary>
        /// Method to start priming.
        /// </summary>
        private void StartPriming()
        {
            // The purge is started on the view's context; completion is reported through the
            // worker's static PurgeCompleted.
            View.SynchronizationContext.Post(() =>
            {
                View.StabilityMessage = string.Empty;
                View.CreateResult(Resources.PrimeInProgress, null, null, new TimeSpan(), new TimeSpan(),
                                  StatusIndicator.None);
                _worker.PurgeAll(_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected);
            });
            // Spins without sleeping until the purge completes or the thread field is cleared.
            do
            {
            } while (!VolumeDispenseWorker.PurgeCompleted && _volumeDispenseThread != null);

            // In partial mode the operator enters the starting reading; the Ok handler sees
            // _okInPriming and keeps that value only as the reference.
            if (VolumeDispenseWorker.PurgeCompleted &&
                _syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.PartiallyAutomated)
            {
                View.SynchronizationContext.Post(() =>
                {
                    _nextDispense = false;
                    View.SpinButtonVisible = true;
                    View.SpinButtonInFocus();
                    View.InstructiionLabelVisible = true;
                    View.ProgressVisible = false;
                    View.CreateResult(Resources.PrimingCompletedStatus, null, null, new TimeSpan(), new TimeSpan(),
                                      StatusIndicator.None);
                    View.StabilityMessage = string.Empty;
                    _okInPriming = true;
                    View.SetButtonsState(ButtonState.None,ButtonState.Enter ,ButtonState.Ok);
                });
            }

            // In dispense-only mode the operator presses Next to start the first dispense.
            if (VolumeDispenseWorker.PurgeCompleted &&
                _syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.DispenseOnly)
            {
                View.SynchronizationContext.Post(() =>
                {
                    View.ProgressVisible = false;
                    View.CreateResult(Resources.PrimingCompletedStatus, null, null, new TimeSpan(), new TimeSpan(),
                                      StatusIndicator.None);
                    View.StabilityMessage = Resources.PrimingCompleted;
                    View.SetButtonsState(ButtonState.Stop, ButtonState.Enter, ButtonState.Next);
                    _nextDispense = false;
                });
            }

            // In fully automated mode, waits for the first stable weight after priming. A balance
            // error sets _okInPriming, so the retry does not record a result.
            if (VolumeDispenseWorker.PurgeCompleted &&
                _syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.FullyAutomated)
            {
                Thread.Sleep(StabilizationTime);
                if (!_skippedOrStopped)
                {
                    _hitBalance = false;
                    _balanceStabilized = false;
                }
                do
                {
                    Thread.Sleep(100);
                // ReSharper disable FunctionNeverReturns
                } while (!_hitBalance);
                // ReSharper restore FunctionNeverReturns
                if (_somethingWrongWithBalance)
                {
                    _okInPriming = true;
                    _nextDispense = false;
                    DisplayErrorMessage();
                }
                else
                {
                    _nextDispense = true;
                }
            }
        }

        /// <summary>
        /// Method to check for volume unit
        /// </summary>
        /// <param name="volUnit">The vol unit.</param>
        /// <param name="volumeUnitForSyringeVerification"> Instance of SyringeVolumeUnit</param>
        /// <returns>Volume of type SyringeVolume</returns>
        private SyringeVolume CheckForVolumeUnit(SyringeVolume volUnit, SyringeVolumeUnit volumeUnitForSyringeVerification)
        {
            // Percent volumes are taken as a share of the syringe size: 50 percent of a 10 mL
            // syringe gives 5 mL. Volumes in mL, and any other unit, are returned unchanged.
            double syringeSize = _burette.GetSyringeSize(_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected);
            switch (volumeUnitForSyringeVerification)
            {
                case SyringeVolumeUnit.Percent:
                    volUnit = new SyringeVolume((volUnit.Value / 100) * syringeSize);
                    break;
                case SyringeVolumeUnit.mL:
                    return volUnit;
            }
            return volUnit;
        }

        /// <summary>
        /// Rebuilds one result set from every saved id, merging their volume results. The date
        /// comes from the last id read.
        /// </summary>
        private void PrintSyringeResults()
        {
            var results = new SyringeTestResults(_syringeResultsRepository);
            foreach (int i in SyringeVerificationResultsDao.ResultIds)
            {
                SyringeTestResults test = _syringeResultsRepository.GetItemById(i);
                // A missing or empty result for any id ends the method, so nothing is printed.
                if (test == null || test._syringeTestVolumeResults.Count.Equals(0))
                {
                    Logger.Log(LoggerSeverity.Debug, "APP", "No results");
                    return;
                }
                foreach (SyringeTestVolumeResult syringeTestVolumeResult in test._syringeTestVolumeResults)
                {
                    results.AddSyringeTestVolumeResult(syringeTestVolumeResult);
                }
                results.Date = test.Date;
            }


            // Only a timeout is logged; other print states are not handled here.
            ToutatisPrinter.PrintState printState = _printer.PrintDetailedResultForSyringe(results,_burette, _syringeTestConfigurationProvider, _settings);
            if (printState == ToutatisPrinter.PrintState.TimedOut)
            {
                Logger.Log(LoggerSeverity.Debug, "HARDWARE", "Communication error with the printer");
            }
        }

        /// <summary>
        ///  Terminates the presentation, saves and prints the results.
        /// </summary>
        protected override void TerminatePresentation()
        {
            
            // Send runs all teardown on the view's context and waits for it before the base
            // teardown.
            View.SynchronizationContext.Send(() =>
            {
                // Balance resources are released only if the run connected to the balance.
                if (_syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.FullyAutomated &&
                _isConnectedToBalance)
            {
                _context.WeightProvider.WeightReceived -= WeightHandler;
                _context.WeightProvider.StopAquisition();
                _balanceSerialPort.Close();
            }

                if (_syringeTestConfigurationProvider.CurrentSettings.TestMode != SyringeTestMode.DispenseOnly)
                {
                    // A confirmed Stop skips saving and printing. Skip leaves _buttonState
                    // unchanged, so results collected before a skip are still calculated and
                    // saved.
                    if (_buttonState != ButtonState.Stop)
                    {
                        _syringeTestResults.CalculateTheFinalResults(_syringeTestConfigurationProvider.CurrentSettings, _settings, _burette, _syringeTestConfigurationProvider);
                        if (_syringeTestResults._syringeTestVolumeResults.Count>0)
                        {
                            _syringeTestResults.SaveResults(_syringeTestResults);
                            PrintSyringeResults();
                        }
                    }
                }

                // After a stop, skip or probe abort, the burette is refilled and this waits until
                // it is idle.
                if(_skippedOrStopped)
                {
                    _burette.Fill();
                    do
                    {
                        Thread.Sleep(100);   
                    } while (_burette.State != BuretteState.Idle);                   
                }
                // Detaches the handlers attached in InitializePresentation.
                if (_smartProbe1 != null)
                {
                    _smartProbe1.MeasureReceived -= MeasureReceivedHandler1;
                }
                if (_smartProbe2 != null)
                {
                    _smartProbe2.MeasureReceived -= MeasureReceivedHandler2;
                }
                
            });
            base.TerminatePresentation();
        }

        protected override void UpdateButtonsState()
        {
            // Stop and Skip are offered while a replicate is being dispensed.
            View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.Skip);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // On Yes, _hitBalance ends any automated balance wait. The handler then waits for
                // the burette to go idle, stops the worker and clears the thread field to end the
                // run thread.
                case ButtonState.Stop:
                    View.ShowUserMessageBox(Resources.StopExecutionConfirmation,
                                            UserMessageBoxType.ExclamationErrorNo, state =>
                                                             {
                                                                 if (state.Equals(ButtonState.Yes))
                                                                 {
                                                                     _buttonState = ButtonState.Stop;
                                                                     _hitBalance = true;
                                                                     do
                                                                     {
                                                                         Thread.Sleep(100);   
                                                                     } while (_burette.State != BuretteState.Idle);
                                                                     _worker.StopExecution();
                                                                     _skippedOrStopped = true;
                                                                     _volumeDispenseThread = null;
                                                                     _nextDispense = false;
                                                                     OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeAndStop);
                                                                 }
                                                             });
                    break;
                // Home is ignored while the run is on screen.
                case ButtonState.Home:
                    break;
                // Same shutdown as Stop, but _buttonState is left unchanged, so results so far are
                // still saved, and it returns to the test home page.
                case ButtonState.Skip:
                    View.ShowUserMessageBox(Resources.SkipExecutionConfirmation,
                                            UserMessageBoxType.ExclamationErrorNo,
                                             state =>
                                             {
                                                 if (state.Equals(ButtonState.Yes))
                                                 {
                                                     _hitBalance = true;
                                                     do
                                                     {
                                                         Thread.Sleep(100);   
                                                     } while (_burette.State != BuretteState.Idle);
                                                     _worker.StopExecution();
                                                     _skippedOrStopped = true;
                                                     _volumeDispenseThread = null;
                                                     _nextDispense = false;
                                                     OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeTestPage );
                                                 }
                                             });
                    break;
                // Releases the run thread for the next dispense; used in dispense-only mode.
                case ButtonState.Next:
                    _nextDispense = true;
                    View.SetButtonsState(ButtonState.Stop, ButtonState.Enter, ButtonState.Skip);
                    break;
                // In fully automated mode with a balance error, Ok releases the balance and leaves
                // without a result.
                case ButtonState.Ok:
                    if (_syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.FullyAutomated &&
                        _somethingWrongWithBalance)
                    {
                        _context.WeightProvider.WeightReceived -= WeightHandler;
                        _context.WeightProvider.StopAquisition();
                        _balanceSerialPort.Close();
                        _isConnectedToBalance = false;
                        OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeTestPage);
                    }
                    else
                    {
                        if (_syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.PartiallyAutomated)
                        {
                            if (!_okInPriming)
                            {
                                // Final replicate: its result is recorded and the last volume's
                                // results are added before leaving.
                                if (_allVolumesCompleted)
                                {
                                    _nextDispense = true;
                                    CurrentValue = View.SpinButtonValue - CurrentValue;
                                    UpdateVolumeResult();
                                    _syringeTestVolumeResult = SyringeTestVolumeResult.DeepCopy();
                                    _syringeTestResults.AddSyringeTestVolumeResult(_syringeTestVolumeResult);
                                    SyringeTestVolumeResult.ClearTestVolumeResults();
                                    OnNavigationRequested(NavigationMode.Exit, NavigationProfile.HomeTestPage);
                                }
                                else
                                {
                                    // Normal replicate: the entered reading minus the reference is
                                    // recorded, and the entered reading becomes the new reference.
                                    // Example: reference 20.00 and entry 24.97 give 4.97.
                                    _nextDispense = true;
                                    View.SpinButtonVisible = false;
                                    View.InstructiionLabelVisible = false;
                                    CurrentValue = View.SpinButtonValue - CurrentValue;
                                    UpdateVolumeResult();
                                    CurrentValue = View.SpinButtonValue;
                                    View.ClearSpinButtonText();
                                    View.SetButtonsState(ButtonState.Stop, ButtonState.None , ButtonState.Skip);
                                }
                            }
                            else
                            {
                                // Priming step: the entered value only becomes the reference and
                                // no result is recorded.
                                _okInPriming = false;
                                _nextDispense = true;
                                CurrentValue = View.SpinButtonValue;
                                View.SpinButtonVisible = false;
                                View.InstructiionLabelVisible = false;
                                View.ClearSpinButtonText();
                                View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.Skip);
                            }
                        }
                    }
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Method to update volume result.
        /// </summary>
        public void UpdateVolumeResult()
        {
            // The mass difference in CurrentValue is scaled by the factor that
            // SyringeVerificationHelper.Z_Calculation returns for ProbeTemperature.
            double value = CurrentValue * SyringeVerificationHelper.Z_Calculation(ProbeTemperature);
            // Stored in mL with two decimals, together with the selected syringe's size.
            SyringeVolume volume = new SyringeVolume(value, SyringeVolumeUnit.mL, Resolution.TwoDecimals,
                                           _burette.GetSyringeSize(_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected));
            // The text records the temperature the replicate was measured at, manual or from the
            // probe, rounded to one decimal with its unit.
            var temperature = _syringeTestConfigurationProvider.CurrentSettings.TempMode == SyringeTemperatureMode.Manual ? _waterTemp : _temperature;
            var deviceTemp = string.Format("{0} {1}", Math.Round(temperature, 1), _settingsProvider.CurrentSettings.TemperatureUnit.GetDescription());
            var syringeTestOneReplicateResult = new SyringeTestOneReplicateResult(VolumeInProgress, volume, deviceTemp);
            SyringeTestVolumeResult.AddVolumeReplicate(syringeTestOneReplicateResult);
        }

        public double ProbeTemperature
        {
            get
            {
                // In Manual mode this returns the Value of the Celsius object built from the
                // manual entry; otherwise it returns the raw value of the last probe reading.
                return _syringeTestConfigurationProvider.CurrentSettings.TempMode == SyringeTemperatureMode.Manual
                           ? _waterTempToCelcius.Value
                           : _probeTemperature;
            }
        }

    }
}
