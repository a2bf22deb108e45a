namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Globalization;

    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Manages the manual activation of the stirring provided by the internal BDC stirrer.
    /// </summary>
    public class StirringManualActivationPresenter : Presenter<IStirringManualActivationView>
    {
        /// <summary>
        /// The preferences provider.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// The stirrer.
        /// </summary>
        private readonly IStirrer _stirrer;

        /// <summary>
        /// The stirring spedd.
        /// </summary>
        private int _stirrerSpeed;

        /// <summary>
        /// Initializes a new instance of the <see cref="StirringManualActivationPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view to which this presenter is bound.
        /// </param>
        /// <param name="settingsProvider">
        /// The settings Provider.
        /// </param>
        /// <param name="instrument">
        /// The instrument.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="settingsProvider"/> is null.
        /// </exception>
        public StirringManualActivationPresenter(
            IStirringManualActivationView view,
            ISystemSettingsProvider settingsProvider,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            _settingsProvider = settingsProvider;

            _stirrerSpeed = _settingsProvider.CurrentSettings.CurrentStirring;

            _stirrer = instrument.Stirrer;

            View.StirringSpeedPercent = _stirrerSpeed;
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            string presentationInformation = string.Format(
                    CultureInfo.InvariantCulture,
                    "StirringManualActivationPresenter - InitializePresentation");

            Logger.Log(
                LoggerSeverity.Information,
                presentationInformation,
                "NAV");

            HomeButtonState = true;

            View.Text = Resources.Maintenance_StirringActivation;

            View.SetTitleIcon(TitleIcon.Maintenance);

            View.AdditionalInformationLine = Resources.Maintenance_InternalStirringActivation;

            _stirrer.StartStirring(_stirrerSpeed);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">
        /// State of the button.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Increase:
                case ButtonState.Decrease:
                {
                    _stirrerSpeed = _stirrer.AdjustStirrerSpeed(buttonState == ButtonState.Increase ? 1 : -1);

                    View.StirringSpeedPercent = _stirrerSpeed;

                    break;
                }

                default:
                {
                    if (_settingsProvider.CurrentSettings.CurrentStirring != _stirrerSpeed)
                    {
                        _settingsProvider.CurrentSettings.CurrentStirring = _stirrerSpeed;
                        _settingsProvider.Save();
                    }

                    base.ProcessButtonSelected(buttonState);

                    break;
                }
            }
        }

        /// <summary>
        /// Terminates the presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            _stirrer.StopStirring();
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Back, ButtonState.Empty, ButtonState.None);
        }
    }
}
