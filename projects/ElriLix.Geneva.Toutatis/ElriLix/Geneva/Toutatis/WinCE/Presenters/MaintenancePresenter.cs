namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using Business.Processes;
    using Data;
    using Common.Services;
    using Common.Data;
    using WinCE;
    using ElriLix.Geneva.WinCE.Tools;
    using Views;

    /// <summary>
    /// The maintenance presenter
    /// </summary>
    public class MaintenancePresenter : Presenter<IMaintenanceView>
    {
        #region Fields
        // The smart probe connector used by the presenter
        private readonly ISmartProbeConnector _smartProbeConnector;

        // Pump container
        private readonly IPumpsContainer _pumps;

        // Is Kf?
        private readonly bool _isKF;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="MaintenancePresenter"/>
        /// </summary>
        /// <param name="view">The view</param>
        /// <param name="smartProbeConnector">The smart probe connector</param>
        /// <param name="instrument">The instrument</param>
        /// <param name="settingsProvider">The settings provider</param>
        /// <exception cref="System.ArgumentNullException">Thrown if settingsProvider is null</exception>
        public MaintenancePresenter(IMaintenanceView view, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument, ISystemSettingsProvider settingsProvider) : base(view, instrument)
        {
            _pumps = instrument.PumpsContainer;
            _isKF = instrument.ModelParameters.InstrumentType == InstrumentType.KF;

            _smartProbeConnector = smartProbeConnector;

            // settings provider check
            if (settingsProvider == null)
            {
                Logger.Log(LoggerSeverity.Critical, "CTOR", "{0}.ctor: settings provider is null");
                throw new ArgumentNullException("settingsProvider");
            }

            SettingsProvider = settingsProvider;
        }
        #endregion Constructor

        #region Interface implementation
        /// <summary>
        /// Initializes this presenter
        /// </summary>
        protected override void InitializePresentation()
        {
            string methodName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "MaintenancePresenter - InitializePresentation");
            Logger.Log(LoggerSeverity.Debug, methodName, "NAV");

            this.HomeButtonState = true;

            View.LiveMeasurementVisible = !_isKF;
            View.SetPumpActivationControlItem(_pumps.Count > 0);
            View.SetBuretteActivationControlItem(Instrument.Burette.State == BuretteState.Idle);

            View.SetTitleIcon(TitleIcon.Maintenance);
            View.BalanceItemEnable(this.SettingsProvider.CurrentSettings.Balance);

            this.RefreshTileCleanPtPtElectrode();

            this.Instrument.CurrentProcess = ToutatisProcess.Idle;

            // Register to the burette activation
            this.Instrument.Burette.OperationCompleted += this.BuretteOperationCompletedHandler;

            // Register to the SmartProbe connection/disconnection events
            this._smartProbeConnector.ElectrodeConnected += new EventHandler(this.ElectrodeConnectedHandler);
            this._smartProbeConnector.ElectrodeDisconnected += new EventHandler(this.ElectrodeConnectedHandler);

            this.View.SyringeVerificationVisible = this.SettingsProvider.CurrentSettings.OptionsExpertMode;
        }

        /// <summary>
        /// Presenter entry point for termination
        /// </summary>
        protected override void TerminatePresentation()
        {
            this._smartProbeConnector.ElectrodeConnected -= new EventHandler(this.ElectrodeConnectedHandler);
            this._smartProbeConnector.ElectrodeDisconnected -= new EventHandler(this.ElectrodeConnectedHandler);

            // Unregister to the burette activation
            this.Instrument.Burette.OperationCompleted -= this.BuretteOperationCompletedHandler;
        }

        /// <summary>
        /// Presenter method for updating button state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Back, ButtonState.PreviousNext, ButtonState.Enter);
        }

        /// <summary>
        /// Presenter method for processing a button
        /// </summary>
        /// <param name="buttonState">The selected button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.MaintenanceNext);
                    break;
                case ButtonState.Enter:
                    this.OnNavigationRequested(NavigationMode.Continue, this.Profile);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion Interface implementation

        #region Private methods
        /// <summary>
        /// The handler notifying the view that the burette has been emptied
        /// </summary>
        /// <param name="sender">Originator of the event</param>
        /// <param name="e">The event arguments</param>
        private void BuretteOperationCompletedHandler(object sender, EventArgs e)
        {
            View.SynchronizationContext.Send(() =>
            {
                View.SetBuretteActivationControlItem(Instrument.Burette.State == BuretteState.Idle);
            });
        }

        /// <summary>
        /// The handler notifying that the SmartProbe is connected/disconnected
        /// </summary>
        /// <param name="sender">Originator of the event</param>
        /// <param name="e">The event arguments</param>
        private void ElectrodeConnectedHandler(object sender, EventArgs e)
        {
            this.RefreshTileCleanPtPtElectrode();
        }

        /// <summary>
        /// Refresh the tile to clean PtPt electrode.
        /// </summary>
        private void RefreshTileCleanPtPtElectrode()
        {
            // KF instruments don't have SmartProbe support
            bool cleanPtPtElectrodeVisible = false;
            if (!_isKF)
            {
                // Loop over smart probes to see whether or not we have a PtPt electrode connected
                foreach (ISmartProbe smartProbe in this._smartProbeConnector)
                {
                    if (!cleanPtPtElectrodeVisible)
                    {
                        cleanPtPtElectrodeVisible = smartProbe.ParameterId == ParameterId.PtPt;
                    }
                }
            }

            this.View.SynchronizationContext.Send(() =>
            {
                this.View.CleanPtPtElectrodeVisible = cleanPtPtElectrodeVisible;
            });
        }
        #endregion Private methods

        #region Properties
        /// <summary>
        /// Gets the system settings provider
        /// </summary>
        protected ISystemSettingsProvider SettingsProvider { get; private set; }
        #endregion Properties
    }
}
