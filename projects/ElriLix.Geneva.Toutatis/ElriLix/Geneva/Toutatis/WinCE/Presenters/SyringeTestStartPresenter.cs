/*
 * Shows the selected syringe and operator before a syringe test and, on confirmation, checks the
 * prerequisites the test configuration needs before moving to the next step. Probe events are
 * subscribed in InitializePresentation and removed in TerminatePresentation; they set a flag that
 * the confirm handler reads to tell whether a temperature probe is present. For fully automated
 * tests the handler opens the balance serial port, starts weight acquisition and blocks until
 * WeightHandler reports a connection status, then closes everything and branches on the result.
 * Each successful path ends either in the manual temperature step or in a message asking for a
 * beaker of the volume from CalculateTheRequiredBeakerVolume, and Action handles the answer to
 * that message.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Globalization;
    using System.Threading;
    using Common.Data;
    using Common.Services;
    using Business.Processes;
    using Data;
    using Views;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// Presenter that starts the syringe test for the selected syringe
    /// </summary>
    public class SyringeTestStartPresenter : Presenter<ISyringeTestStartView>
    {
        #region PRIVATE INSTANCE FIELDS

        private readonly SystemSettings _settings;
        /// <summary>
        /// Set to false in the constructor and readonly. Its only use is to pick the message in
        /// InitializePresentation.
        /// </summary>
        private readonly bool _started;
        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;
        private readonly IBurette _burette;
        /// <summary>
        /// Holds the first probe yielded by the probe connector, while _smartProbe2 holds the last
        /// of any further ones. Either may stay null when fewer probes are found.
        /// </summary>
        private readonly ISmartProbe _smartProbe1;
        private readonly ISmartProbe _smartProbe2;
        /// <summary>
        /// Becomes true once either probe reports a non-null temperature. Nothing in this class
        /// resets it.
        /// </summary>
        private bool _isProbeConnected;
        private readonly IBalanceSerialPort _balanceSerialPort;
        private readonly RunContext _context;
        /// <summary>
        /// Cleared before connecting to the balance and set by WeightHandler. The confirm handler
        /// polls it to end its wait.
        /// </summary>
        private bool _hitWeightHandler;
        /// <summary>
        /// Last status mapped by WeightHandler. It is read after the wait ends and the handler has
        /// been detached.
        /// </summary>
        private BalanceConnection _balanceConnection;
        private string _presVolSyrng1;
        /// <summary>
        /// This field is static, so it outlives the presenter. It keeps the syringe 1 parameter
        /// text seen by the previous instance, which lets a later display detect a changed syringe.
        /// </summary>
        private static string _prevVolSyrng1;
        private string _presVolSyrng2;
        /// <summary>
        /// Same role as _prevVolSyrng1, for syringe 2.
        /// </summary>
        private static string _prevVolSyrng2;

        /// <summary>
        /// Local copy of the balance status taken inside the event, so the result can still be read
        /// after unsubscribing.
        /// </summary>
        public enum BalanceConnection
        {
            Connected,
            WrongFormat,
            Disconnected
        }

        #endregion

        #region CTORS

        public SyringeTestStartPresenter(ISyringeTestStartView view, RunContext context, ToutatisInstrument instrument, ISyringeTestConfigurationProvider syringeTestConfiguration, IBalanceSerialPort balanceSerialPort, IBurette burette, ISystemSettingsProvider settingsProvider, SystemSettings settings, ISmartProbeConnector probeConnector)
            : base(view, instrument)
        {
            _started = false;
            _syringeTestConfigurationProvider = syringeTestConfiguration;
            _burette = burette;
            _balanceSerialPort = balanceSerialPort;
            _context = context;
            _settings = settings;

            // Throws before the property is set, so a constructed presenter always has a settings
            // provider.
            if (settingsProvider == null)
            {
                Logger.Log(LoggerSeverity.Critical, "CTOR", "{0}.ctor: settings provider is null");
                throw new ArgumentNullException("settingsProvider");
            }

            SettingsProvider = settingsProvider;

            _isProbeConnected = false;

            // Enumerating the connector assigns the first probe to _smartProbe1 and each later one
            // to _smartProbe2. With three probes, the third overwrites the second.
            foreach (var smartProbe in probeConnector)
            {
                if (_smartProbe1 == null)
                {
                    _smartProbe1 = smartProbe;
                }
                else
                {
                    _smartProbe2 = smartProbe;
                }
            }
        }

        #endregion

        #region OVERIDES

        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.Processing);
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // Only syringe 1 is tested explicitly; any other selection uses index 1 of
            // SyringesParameters.
            if (_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected == SyringeId.One)
            {
                View.SyringeName = Properties.Resources.Syringe1;
                View.SyringeParameters = Instrument.ModelParameters.SyringesParameters[0].ToString();
                _presVolSyrng1 = Instrument.ModelParameters.SyringesParameters[0].ToString();
                // Resets the test volumes when the parameter text differs from the one recorded by
                // the previous display. On the first display the static field is still null, so
                // any non-null text triggers a reset.
                if (_presVolSyrng1!=_prevVolSyrng1)
                {
                    _syringeTestConfigurationProvider.ResetVolumesAsPerSyringeSelected();
                }
                _prevVolSyrng1 = _presVolSyrng1;
                
            }
            else
            {
                View.SyringeName = Properties.Resources.Syringe2;
                View.SyringeParameters = Instrument.ModelParameters.SyringesParameters[1].ToString();
                _presVolSyrng2 = Instrument.ModelParameters.SyringesParameters[1].ToString();
                if (_presVolSyrng2 != _prevVolSyrng2)
                {
                    _syringeTestConfigurationProvider.ResetVolumesAsPerSyringeSelected();
                }
                _prevVolSyrng2 = _presVolSyrng2;
            }

            View.Text = Properties.Resources.StartSyringeTest;
            View.UpdateLabels();
            SetCurrentUser(_settings.SelectedUser);
            // Since _started is false from the constructor on, PreviousAnalysisRunning is the
            // message chosen.
            View.Message = _started
                               ? Properties.Resources.PleaseWait
                               : Properties.Resources.PreviousAnalysisRunning;

            //Setup probe event handling if probes are found
            if (_smartProbe1 != null)
            {
                // This subscription pairs with the removal in TerminatePresentation. A probe that
                // never reports a temperature leaves _isProbeConnected false.
                _smartProbe1.MeasureReceived += MeasureReceivedHandler1;
            }

            if (_smartProbe2 != null)
            {
                _smartProbe2.MeasureReceived += MeasureReceivedHandler2;
            }
        }

        /// <summary>
        /// Probe event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MeasureReceivedHandler1(object sender, MeasureReceivedEventArgs args)
        {
            UpdateChannelData(args);
        }

        private void MeasureReceivedHandler2(object sender, MeasureReceivedEventArgs args)
        {
            UpdateChannelData(args);
        }

        /// <summary>
        /// Both probes feed the same flag, so a reading from either one is enough. A null
        /// temperature is only logged.
        /// </summary>
        private void UpdateChannelData(MeasureReceivedEventArgs args)
        {
            Logger.Log(LoggerSeverity.Verbose, "MEAS", "Probe temperature : {0}", args.Temperature);

            if (args.Temperature != null)
            {
                _isProbeConnected = true;
            }
        }

        /// <summary>
        /// Acquisition is started before WeightHandler is attached. The confirm handler undoes
        /// these three steps in reverse order after its wait.
        /// </summary>
        private void ConnectToBalance()
        {
            _balanceSerialPort.Open();
            _context.WeightProvider.StartAquisition();
            _context.WeightProvider.WeightReceived += WeightHandler;
        }

        private void WeightHandler(object sender, EventArgs args)
        {
            var e = args as WeightReceivedEventArgs;
            // Each weight event is held for half a second before its status is mapped. The delay
            // runs on whatever thread raises the event.
            Thread.Sleep(500);

            // Events whose args are not WeightReceivedEventArgs leave _hitWeightHandler unchanged,
            // so the wait goes on.
            if (e != null)
            {
                try
                {
                    // Only the three known statuses set the flag that ends the wait; any other
                    // value leaves it unchanged.
                    switch (e.BalanceConnectionStatus)
                    {
                        case BalanceStatus.Connected:
                            _balanceConnection = BalanceConnection.Connected;
                            _hitWeightHandler = true;
                            break;

                        case BalanceStatus.Disconnected:
                            _balanceConnection = BalanceConnection.Disconnected;
                            _hitWeightHandler = true;
                            break;

                        case BalanceStatus.WrongFormat:
                            _balanceConnection = BalanceConnection.WrongFormat;
                            _hitWeightHandler = true;
                            break;
                    }
                }
                catch (ObjectDisposedException)
                {
                    // An ObjectDisposedException while reading the status is logged, and the flag
                    // is not set.
                    Logger.Log(LoggerSeverity.Verbose,
                      string.Format(CultureInfo.InvariantCulture, "Error occured while retriveing information from balance"), "Balance");
                }
            }
        }

        protected override void UpdateButtonsState()
        {
            // NormalRun shows No, Home and nothing on the right. BalanceRequestUser shows No, an
            // unchanged middle button and Usb. Any other profile shows No, an unchanged middle
            // button and Ok. Usb and Ok are handled alike in ProcessButtonSelected.
            var homeState = Profile == NavigationProfile.NormalRun
                                ? ButtonState.None
                                : Profile == NavigationProfile.BalanceRequestUser ? ButtonState.Usb : ButtonState.Ok;
            var backState = Profile == NavigationProfile.NormalRun ? ButtonState.Home : ButtonState.NoChange;

            View.SetButtonsState(ButtonState.No, backState, homeState);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Usb:
                case ButtonState.Ok:

                    // DispenseOnly skips the probe and balance checks and goes straight to the
                    // beaker instruction further down.
                    if (_syringeTestConfigurationProvider.CurrentSettings.TestMode != SyringeTestMode.DispenseOnly)
                    {
                        // A probe is required unless temperature is entered manually. Resume on
                        // the warning cancels the run, and any other answer leaves the user here.
                        if (!_isProbeConnected && _syringeTestConfigurationProvider.CurrentSettings.TempMode != SyringeTemperatureMode.Manual)
                        {
                            View.ShowUserMessageBox(Properties.Resources.ProbeDisconnected, UserMessageBoxType.WarningMessageBoxWithPause,
                                                state =>
                                                {
                                                    if (state == ButtonState.Resume)
                                                    {
                                                        OnNavigationRequested(NavigationMode.Forward,
                                                                      NavigationProfile.CancelRun);
                                                    }
                                                });
                            return;
                        }
                        if (_syringeTestConfigurationProvider.CurrentSettings.TestMode == SyringeTestMode.FullyAutomated)
                        {
                            // Fully automated runs need the balance enabled in the system settings
                            // before a connection is attempted.
                            if (!_settings.Balance)
                            {
                                View.ShowUserMessageBox(Properties.Resources.BalanceSelectionCheck,
                                                        UserMessageBoxType.WarningMessageBoxWithPause, state =>
                                                        {
                                                            if (state == ButtonState.Resume)
                                                            {
                                                                OnNavigationRequested(NavigationMode.Forward,
                                                                              NavigationProfile.CancelRun);
                                                            }
                                                        });
                                return;
                            }
                            // Cleared before subscribing, so a status left from an earlier check
                            // cannot end this wait early.
                            _hitWeightHandler = false;
                            ConnectToBalance();
                            View.ShowWaitingMessageBoxWithoutTimeout(Properties.Resources.BalanceConnectionCheck);
                            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                            // Blocks the thread running this handler, polling every 100 ms, until
                            // WeightHandler reports a status. The buttons are disabled and the
                            // waiting box is shown beforehand.
                            do
                            {
                                Thread.Sleep(100);
                            } while (_hitWeightHandler != true);

                            // Teardown runs in the reverse order of ConnectToBalance and happens
                            // before the branch, so each of the three outcomes finds the port
                            // already closed.
                            _context.WeightProvider.WeightReceived -= WeightHandler;
                            _context.WeightProvider.StopAquisition();
                            _balanceSerialPort.Close();
                            // Only Connected goes on to the temperature-mode step. Disconnected
                            // and WrongFormat show a warning whose Resume cancels the run.
                            switch (_balanceConnection)
                            {
                                case BalanceConnection.Connected:
                                    View.HideWaitingMessageBox();
                                    TempModeCheck();
                                    return;
                                case BalanceConnection.Disconnected:
                                    View.HideWaitingMessageBox();
                                    View.ShowUserMessageBox(Properties.Resources.BalanceDisconneted, UserMessageBoxType.WarningMessageBoxWithPause, state =>
                                    {
                                        if (state == ButtonState.Resume)
                                        {
                                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.CancelRun);
                                        }
                                    });
                                    return;
                                case BalanceConnection.WrongFormat:
                                    View.HideWaitingMessageBox();
                                    View.ShowUserMessageBox(Properties.Resources.InvalidFormatFromBalance, UserMessageBoxType.WarningMessageBoxWithPause, state =>
                                    {
                                        if (state == ButtonState.Resume)
                                        {
                                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.CancelRun);
                                        }
                                    });
                                    return;
                            }
                        }
                        TempModeCheck();
                        return;
                    }
                    // DispenseOnly path: the beaker instruction is shown directly, and its answer
                    // goes to Action.
                    View.ShowUserMessageBox(string.Format(Properties.Resources.DisplayInstruction, CalculateTheRequiredBeakerVolume()),
                        UserMessageBoxType.MessageBoxWithoutPause, Action);
                    return;

                case ButtonState.Back:
                case ButtonState.Start:
                    OnNavigationRequested(NavigationMode.BackwardToStart);
                    break;

                case ButtonState.No:
                    OnNavigationRequested(NavigationMode.Backward);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override void TerminatePresentation()
        {
            // Send runs the unsubscription synchronously on the view's synchronization context and
            // waits until it finishes.
            View.SynchronizationContext.Send(new Action(
                                                 delegate
                                                 {
                                                     if (_smartProbe1 != null)
                                                     {
                                                         _smartProbe1.MeasureReceived -= MeasureReceivedHandler1;
                                                     }
                                                     if (_smartProbe2 != null)
                                                     {
                                                         _smartProbe2.MeasureReceived -= MeasureReceivedHandler2;
                                                     }
                                                 }));
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Manual temperature mode moves on to the Temperature step. Otherwise the beaker
        /// instruction is shown and its answer goes to Action.
        /// </summary>
        private void TempModeCheck()
        {
            if (_syringeTestConfigurationProvider.CurrentSettings.TempMode.Equals(SyringeTemperatureMode.Manual))
            {
                OnNavigationRequested(NavigationMode.Forward, NavigationProfile.Temperature);
            }
            else
            {
                View.ShowUserMessageBox(string.Format(Properties.Resources.DisplayInstruction, CalculateTheRequiredBeakerVolume()),
                UserMessageBoxType.MessageBoxWithoutPause, Action);
            }
        }

        /// <summary>
        /// Adds up each configured volume, converted with TomL and multiplied by NoOfReplicates,
        /// then adds the selected syringe's size times 1.35. Example: volumes 1 and 2 with 3
        /// replicates and a size of 10 give 3 + 6 + 13.5 = 22.5.
        /// </summary>
        public double CalculateTheRequiredBeakerVolume()
        {
            //Required beaker volume = volume added during test + burette size * 1.35
            var buretteSize = _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected == SyringeId.One ? _burette.GetSyringeSize(SyringeId.One) : _burette.GetSyringeSize(SyringeId.Two);
            double sumOfAddedVolumes = 0;
            // Only the first NoOfVolumes entries of Volumes are read, so Volumes must hold at
            // least that many.
            for (int i = 0; i < _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes; i++)
            {
                sumOfAddedVolumes += _syringeTestConfigurationProvider.CurrentSettings.Volumes[i].TomL() * _syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates;
            }
            sumOfAddedVolumes = sumOfAddedVolumes + (buretteSize*1.35);//1.35 ist factor for mixing
            return sumOfAddedVolumes;
        }


        /// <summary>
        /// Action for the message box to move to the next step
        /// </summary>
        /// <param name="buttonState"></param>
        private void Action(ButtonState buttonState)
        {
            // Resume advances with the BalanceRequestUser profile and Cancel cancels the run; any
            // other button does nothing.
            switch (buttonState)
            {
                case ButtonState.Resume:
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.BalanceRequestUser);
                    break;
                case ButtonState.Cancel:
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.CancelRun);
                    break;
            }
        }
        /// <summary>
        /// Stores the user back into the system settings and shows its text as the operator.
        /// </summary>
        private void SetCurrentUser(User user)
        {
            _settings.SelectedUser = user;
            View.Operator = user.ToString();
        }

        protected ISystemSettingsProvider SettingsProvider { get; private set; }
        #endregion
    }
}
