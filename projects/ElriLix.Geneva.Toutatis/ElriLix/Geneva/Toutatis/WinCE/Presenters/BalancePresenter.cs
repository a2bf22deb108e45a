/*
 * Shows live readings from a serial-connected balance on a maintenance screen. On start the view
 * gets placeholder texts and a warning indicator, then the serial port is opened, the run
 * context's weight provider starts acquiring and WeightHandler is subscribed to its WeightReceived
 * event. Each reading is posted to the view's synchronization context and updates weight, raw
 * response, status text and indicator according to the reported connection status. Whichever comes
 * first, a button press or TerminatePresentation, sets IsHomeOrBackButton, unsubscribes, stops
 * acquisition and closes the port, so teardown runs once and later readings are ignored.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class BalancePresenter: Presenter<IBalanceView>
    {
        
        /// <summary>
        /// Shared run context; its WeightProvider is the source of the readings shown here and is
        /// started and stopped by this presenter.
        /// </summary>
        private readonly RunContext _context;
        private readonly IBalanceSerialPort _balanceSerialPort;
        private bool _isHomePressed;
        /// <summary>
        /// Once true, WeightHandler drops every reading and both teardown paths skip their work;
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool IsHomeOrBackButton;
        private readonly string _className;

        /// <summary>
        /// The context is stored before the checks; a null settings provider or serial port is
        /// logged and then rejected with ArgumentNullException, so the object is never built
        /// half-configured.
        /// </summary>
        public BalancePresenter(IBalanceView view, ToutatisInstrument instrument, RunContext context, ISystemSettingsProvider settingsProvider, IBalanceSerialPort balanceSerialPort) : base(view, instrument, context)
        {
            _className = GetType().Name;
            _context = context;
            if (settingsProvider == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: settings provider is null");
                throw new ArgumentNullException("settingsProvider");
            }
            SettingsProvider = settingsProvider;

            if (balanceSerialPort == null)
            {
                Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.ctor: balance port is null");
                throw new ArgumentNullException("balanceSerialPort");
            }
            _balanceSerialPort = balanceSerialPort;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,
                                                          "{0}.InitializePresentation", _className),
                                                          "Balance");

            // Also offers the Home button; UpdateButtonsState still shows only Back.
            HomeButtonState = true;

            View.Text = Resources.BalanceManagement;
            View.SetTitleIcon(TitleIcon.MaintenanceBalance);
            View.AdditionalInformationLine = Resources.BalanceReading;
            View.WeightFromBalance = Resources.EmptyString;
            View.StatusMessage = Resources.WaitForBalanceMeasurement;
            View.AdditionalInformationLine2 = Resources.RawDataFromBalance;
            View.ResponseFromBalance = Resources.EmptyString;
            // The warning indicator stays until the first reading arrives and WeightHandler
            // switches it to Connected or Error.
            View.DescriptionStatus = StatusIndicator.Warning;

            // Connecting comes last, so readings only overwrite the view after all placeholders
            // have been set.
            ConnectToBalance();
        }
        
        /// <summary>
        /// The port is opened before acquisition starts, and the handler is attached right after
        /// the provider starts.
        /// </summary>
        private void ConnectToBalance()
        {
            _balanceSerialPort.Open();
            _context.WeightProvider.StartAquisition();
            _context.WeightProvider.WeightReceived += WeightHandler;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.BackButton, ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Arguments that are not WeightReceivedEventArgs are ignored. Each accepted reading is
        /// marshalled with Post to the view's synchronization context, and a status other than
        /// Connected, Disconnected or WrongFormat changes nothing on screen.
        /// </summary>
        private void WeightHandler(object sender, EventArgs args)
        {
            var weight = args as WeightReceivedEventArgs;
            if (weight != null)
            {
                try
                {
                    // Readings that arrive after teardown has begun are dropped without touching
                    // the view.
                    if (!IsHomeOrBackButton)
                    {
                        if (weight.BalanceConnectionStatus == BalanceStatus.Connected)
                        {
                            // Connected: the weight magnitude is shown with its default ToString
                            // format, next to the raw balance text, with a connected indicator.
                            View.SynchronizationContext.Post(o => {
                                                                      
                                                                      View.WeightFromBalance = weight.WeightMagnitude.ToString();
                                                                      View.ResponseFromBalance = weight.RawWeight;
                                                                      View.StatusMessage = Resources.ConnectedToBalance;
                                                                      View.DescriptionStatus = StatusIndicator.Connected;
                                                                  }, args);
                        }
                        else if (weight.BalanceConnectionStatus == BalanceStatus.Disconnected)
                        {
                            // Disconnected: the displayed weight and the raw response both end up
                            // empty, and the indicator turns to error.
                            View.SynchronizationContext.Post(o => {
                                                                      View.WeightFromBalance = Resources.EmptyString;
                                                                      View.ResponseFromBalance = weight.RawWeight;
                                                                      View.StatusMessage = Resources.BalanceIsDisconnected;
                            
                                                                      View.DescriptionStatus = StatusIndicator.Error;
                                                                      View.ResponseFromBalance = Resources.EmptyString;
                                                                  }, args);
                        }
                        else if (weight.BalanceConnectionStatus == BalanceStatus.WrongFormat)
                        {
                            // WrongFormat: the last weight stays on screen while the raw text that
                            // could not be used is shown with an error indicator.
                            View.SynchronizationContext.Post(o => {
                                                                      View.ResponseFromBalance = weight.RawWeight;
                                                                      View.StatusMessage = Resources.BalanceDataHasWrongFormat;
                                                                      View.DescriptionStatus = StatusIndicator.Error;
                                                                  }, args);
                            
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                    // An ObjectDisposedException thrown while handling the reading is logged at
                    // Information level and swallowed, so it does not escape the event.
                    Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,
                                                              "{0}.Error occured while retriveing information from balance", _isHomePressed),
                                                              "Balance");
                }
                
            }
        }

        /// <summary>
        /// Teardown runs before any button is handled and only once, guarded by IsHomeOrBackButton.
        /// Back then navigates to the previous screen; every other button, Ok and ManageButton
        /// included, goes to the base handling.
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            if (!IsHomeOrBackButton)
            {
                IsHomeOrBackButton = true;
                _context.WeightProvider.WeightReceived -= WeightHandler;
                _context.WeightProvider.StopAquisition();
                _balanceSerialPort.Close();
            }

            switch (buttonState)
            {
                case ButtonState.BackButton:
                    Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,
                                                               "{0}.Go back to Maintenance tab", _isHomePressed),
                                                               "Balance");
                    _isHomePressed = false;
                    OnNavigationRequested(NavigationMode.GoBack);
                    break;
                case ButtonState.Ok:
                case ButtonState.ManageButton:
                    base.ProcessButtonSelected(buttonState);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
                        
            }
        }

        /// <summary>
        /// Covers leaving the screen without a button press; if a button already tore things down,
        /// the guard skips a second unsubscribe and close.
        /// </summary>
        protected override void TerminatePresentation()
        {
            if (!IsHomeOrBackButton)
            {
                IsHomeOrBackButton = true;
                _context.WeightProvider.WeightReceived -= WeightHandler;
                _context.WeightProvider.StopAquisition();
                _balanceSerialPort.Close();   
            }
        }
        
        /// <summary>
        /// Set only in the constructor and not read in this class.
        /// </summary>
        protected ISystemSettingsProvider SettingsProvider { get; private set; }

    }
}
