namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Globalization;
    using System.Text;
    using Common.Data;
    using Common.Services;
    using Data;
    using Views;
    using Properties;
    using Business.Processes;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// The LiveMeasure presenter
    /// </summary>
    public class LiveMeasurePresenter : Presenter<ILiveMeasureView>
    {
        /// <summary>
        /// A reference to the settings provider
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        private readonly ISmartProbe _smartProbe1;
        private readonly ISmartProbe _smartProbe2;
        private readonly IStirrer _stirrer;
        private readonly string _warningTemperatureMessage;
        private readonly string _warningMeasureMessage;
        private bool _terminated;
        private int _stirrerSpeed;
        private int _initialTickCount;
        private readonly bool _dualChannel;
        private string _probeIdChannel1 = string.Empty;
        private string _probeIdChannel2 = string.Empty;

        /// <summary>
        /// Initializes a new instance of the LiveMeasurePresenter class.
        /// </summary>
        /// <param name="view">A reference to the LiveMeasure view</param>
        /// <param name="probeConnector">A reference to the probe connector</param>
        /// <param name="settingsProvider">A reference to the system settings provider</param>
        /// <param name="instrument">A reference to the instrument</param>
        public LiveMeasurePresenter(
            ILiveMeasureView view,
            ISmartProbeConnector probeConnector,
            ISystemSettingsProvider settingsProvider,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this._settingsProvider = settingsProvider;

            this._stirrer = instrument.Stirrer;

            this._stirrerSpeed = this._settingsProvider.CurrentSettings.CurrentStirring;
            this.View.StirringSpeedPercent = this._stirrerSpeed;

            // Instanciate first and second probes
            foreach (var probe in probeConnector)
            {
                if (this._smartProbe1 == null)
                {
                    this._smartProbe1 = probe;
                }
                else
                {
                    this._smartProbe2 = probe;
                }
            }

            this._dualChannel = this._smartProbe2 != null;
            this.View.DualChannel = this._dualChannel;

            this._warningMeasureMessage = Properties.Resources.MeasureOutOfRange;
            this._warningTemperatureMessage = Properties.Resources.TemperatureOutOfRange;
        }

        /// <summary>
        /// Initializes/Setups the presenter
        /// </summary>
        protected override void InitializePresentation()
        {
            var msg = string.Format(CultureInfo.InvariantCulture, "LiveMeasurePresenter - InitializePresentation");
            Logger.Log(LoggerSeverity.Debug, msg, "NAV");
            this.HomeButtonState = true;
            this.View.SetTitleIcon(TitleIcon.Live);

            // Update view channel 1
            this._probeIdChannel1 = string.Empty;
            if (this._smartProbe1 != null)
            {
                this._probeIdChannel1 = this._smartProbe1.Name;

                // No Live With Platium Electrode
                if (this._smartProbe1.ParameterId == ParameterId.PtPt)
                {
                    this.View.SetWarningChannel(1, Resources.NoLiveMeasureWithPtPtElectrode);
                }
            }
            else
            {
                this._probeIdChannel1 = Resources.NoElectrodeConnected;
                this.View.ElapsedTime = TimeSpan.MinValue;
            }

            this.View.CreateResultChannel(1, "   ", null, "   ", this._probeIdChannel1, StatusIndicator.Clear);

            if (this._dualChannel)
            {
                this._probeIdChannel2 = this._smartProbe2 != null ? this._smartProbe2.Name : string.Empty;
                this.View.CreateResultChannel(2, "   ", null, "   ", this._probeIdChannel2, StatusIndicator.Clear);

                // No Live With Platium Electrode
                if (this._smartProbe2 != null && this._smartProbe2.ParameterId == ParameterId.PtPt)
                {
                    this.View.SetWarningChannel(2, Resources.NoLiveMeasureWithPtPtElectrode);
                }
            }

            if (this._smartProbe1 != null)
            {
                this._smartProbe1.UseNextSimulationData();
                this._smartProbe1.ResetTemperatureCompensation();
                this._smartProbe1.MeasureReceived += this.MeasureReceivedHandler1;
                this._stirrer.StartStirring(this._stirrerSpeed);
            }

            if (this._smartProbe2 != null)
            {
                this._smartProbe2.UseNextSimulationData();
                this._smartProbe2.ResetTemperatureCompensation();
                this._smartProbe2.MeasureReceived += this.MeasureReceivedHandler2;
            }
        }

        /// <summary>
        /// Terminates/End the presenter
        /// </summary>
        protected override void TerminatePresentation()
        {
            this._stirrer.StopStirring();
            this._terminated = true;
            this.View.SynchronizationContext.Send(
                p =>
                    {
                        if (this._smartProbe1 != null)
                        {
                            this._smartProbe1.MeasureReceived -= this.MeasureReceivedHandler1;
                        }

                        if (this._smartProbe2 != null)
                        {
                            this._smartProbe2.MeasureReceived -= this.MeasureReceivedHandler2;
                        }

                        this.View.DeleteResultChannels();
                    }, null);
        }

        /// <summary>
        /// Process a ToutatisView clicked button
        /// </summary>
        /// <param name="buttonState">The clicked button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.IncreaseStirring:
                case ButtonState.DecreaseStirring:
                    this._stirrerSpeed = this._stirrer.AdjustStirrerSpeed(buttonState == ButtonState.IncreaseStirring ? +1 : -1);
                    this.View.StirringSpeedPercent = this._stirrerSpeed;
                    break;
                default:

                    // Save in settings
                    if (this._settingsProvider.CurrentSettings.CurrentStirring != this._stirrerSpeed)
                    {
                        this._settingsProvider.CurrentSettings.CurrentStirring = this._stirrerSpeed;
                        this._settingsProvider.Save();
                    }

                    // Back to base presenter
                    base.ProcessButtonSelected(buttonState);

                    break;
            }
        }

        /// <summary>
        /// Update the current buttons state of the view
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Back, ButtonState.Adjust, ButtonState.None);
        }

        /// <summary>
        /// Called when the smart probe1 has a new measure
        /// </summary>
        /// <param name="sender">The smart probe</param>
        /// <param name="args">The event arguments</param>
        private void MeasureReceivedHandler1(object sender, MeasureReceivedEventArgs args)
        {
            if (this._initialTickCount == 0)
            {
                this._initialTickCount = args.TickCount;
            }

            this.View.SynchronizationContext.Send(
                p =>
                    {
                        this.View.ElapsedTime = new TimeSpan(0, 0, 0, 0, args.TickCount - this._initialTickCount);

                        // No live With Platinum electrode
                        if (this._smartProbe1 != null && this._smartProbe1.ParameterId != ParameterId.PtPt)
                        {
                            this.UpdateChannelData(args, 1, this._probeIdChannel1);
                        }
                    }, null);
        }

        /// <summary>
        /// Called when the smart probe2 has a new measure
        /// </summary>
        /// <param name="sender">The smart probe</param>
        /// <param name="args">The event arguments</param>
        private void MeasureReceivedHandler2(object sender, MeasureReceivedEventArgs args)
        {
            // No live With Platinum electrode
            if (this._smartProbe2 != null && this._smartProbe2.ParameterId != ParameterId.PtPt)
            {
                this.View.SynchronizationContext.Send(p => this.UpdateChannelData(args, 2, this._probeIdChannel2), null);
            }
        }

        /// <summary>
        /// Update the view with a measure for a probe channel
        /// </summary>
        /// <param name="args">The measure event args</param>
        /// <param name="channel">The 1 based channel number</param>
        /// <param name="probeId">The identifier of the probe</param>
        private void UpdateChannelData(MeasureReceivedEventArgs args, int channel, string probeId)
        {
            if (this._terminated)
            {
                return;
            }

            // Primary measurement
            string measure = args.MainMagnitude.ToString();

            // Secondary measurement
            string secondaryMeasure = string.Empty;
            if (args.SecondaryMagnitude != null
                && !(args.SecondaryMagnitude is Conductance)
                && args.MainMagnitude.GetType() != args.SecondaryMagnitude.GetType())
            {
                secondaryMeasure = args.SecondaryMagnitude.ToString();
            }

            // Temperature
            string temperature = args.Temperature.ToString(this._settingsProvider.CurrentSettings.TemperatureUnit);

            // Warnings
            string warningMessage = this.GetWarningMessage(args);

            // Determine the indicator
            var indicator = warningMessage == string.Empty ? StatusIndicator.Clear : StatusIndicator.Warning;

            // Update view
            this.View.UpdateResultChannel(channel, measure, secondaryMeasure, temperature, probeId, indicator);

            // Update warning
            this.View.SetWarningChannel(channel, warningMessage);
        }

        /// <summary>
        /// Get the warning message associated to a given measure
        /// </summary>
        /// <param name="args">The args of the received measure</param>
        /// <returns>The warning message; empty if no warning</returns>
        private string GetWarningMessage(MeasureReceivedEventArgs args)
        {
            StringBuilder builder = new StringBuilder();
            if (args.MeasureOutOfRange)
            {
                builder.Append(this._warningMeasureMessage);
            }

            if (args.TemperatureOutOfRange)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }

                builder.Append(this._warningTemperatureMessage);
            }

            return builder.ToString();
        }
    }
}
