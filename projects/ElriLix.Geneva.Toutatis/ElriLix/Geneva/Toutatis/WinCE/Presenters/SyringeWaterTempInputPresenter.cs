/*
 * Asks for the water temperature for the syringe test. The accepted range is 15–30 when the
 * configured unit is Celsius and 59–86 otherwise. A valid Enter stores the value in the static
 * Temp, read back through WaterTemperature. It then shows an instruction with the required beaker
 * volume, and the box's callback, Action, either moves on to cleaning the stir bar or returns to
 * the water-temperature step. Exit navigates to the water-temperature step.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeWaterTempInputPresenter : Presenter<IMaintenanceInputValueView>
    {
        private const double MinInCelsius = 15;
        private const double MaxInCelsius = 30;
        private const double MinInFahrenheit = 59;
        private const double MaxInFahrenheit = 86;

        /// <summary>
        /// Public and static, so the last value entered by any instance stays readable after this
        /// presenter is gone; it is 0 until a value is entered.
        /// </summary>
        public static double Temp;

        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;
        private readonly IBurette _burette;
        private readonly ISystemSettingsProvider _settingsProvider;

        private double _minimum;
        private double _maximum;

        public SyringeWaterTempInputPresenter(IMaintenanceInputValueView view, ToutatisInstrument instrument,
                                              ISystemSettingsProvider settingsProvider,
                                              ISyringeTestConfigurationProvider configurationProvider,
                                              IBurette burette)
            : base(view, instrument)
        {
            _syringeTestConfigurationProvider = configurationProvider;
            _burette = burette;
            _settingsProvider = settingsProvider;
        }

        protected override void InitializePresentation()
        {
            // Any unit other than Celsius gets the Fahrenheit bounds.
            _minimum = _settingsProvider.CurrentSettings.TemperatureUnit.Equals(TemperatureUnit.Celsius) ? MinInCelsius : MinInFahrenheit;
            _maximum = _settingsProvider.CurrentSettings.TemperatureUnit.Equals(TemperatureUnit.Celsius) ? MaxInCelsius : MaxInFahrenheit;

            View.SetValueInformation(Resources.EnterWaterTemp, Resolution.Integer, EnumHelper.GetDescription(_settingsProvider.CurrentSettings.TemperatureUnit), new Range(_minimum, _maximum));

            View.Text = Resources.WaterTemperature;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(WinCE.ButtonState.Exit, WinCE.ButtonState.AlphaNumericalKeyboard, WinCE.ButtonState.Enter);
        }

        protected override void ProcessButtonSelected(WinCE.ButtonState buttonState)
        {
            switch (buttonState)
            {
                case WinCE.ButtonState.Enter:
                    // Both bounds are inclusive: 15 and 30 are accepted in Celsius, 14 and 31 are
                    // refused.
                    if (View.Value < _minimum || View.Value > _maximum)
                    {
                        View.ShowUserMessageBox(Resources.WaterTempInvalid, UserMessageBoxType.Warning, null);
                        return;
                    }
                    Temp = View.Value;
                    // The computed volume is placed into the resource's format string, and Action
                    // handles the button that closes the message box.
                    View.ShowUserMessageBox(string.Format(Resources.DisplayInstruction, CalculateTheRequiredBeakerVolume()), UserMessageBoxType.Information, Action);
                    break;
                case WinCE.ButtonState.Exit:
                    OnNavigationRequested(NavigationMode.Next, NavigationProfile.SyringeWaterTemp);
                    break;
            }
        }

        /// <summary>
        /// Enter and Ok continue, Back returns to the temperature step, and any other button is
        /// ignored and leaves the screen as it is.
        /// </summary>
        private void Action(WinCE.ButtonState buttonState)
        {
            switch (buttonState)
            {
                case WinCE.ButtonState.Enter:
                case WinCE.ButtonState.Ok:
                    OnNavigationRequested(NavigationMode.Next, NavigationProfile.SyringeCleanStirBar);
                    break;
                case WinCE.ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Next, NavigationProfile.SyringeWaterTemp);
                    break;
            }
        }

        public double CalculateTheRequiredBeakerVolume()
        {
            // The size of the selected syringe is used; any selection other than One uses syringe
            // Two.
            double burettePlateDeadVolume = _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected == SyringeId.One ? _burette.GetSyringeSize(SyringeId.One) : _burette.GetSyringeSize(SyringeId.Two);

            double fillVolumes = 0;

            // Reads the first NoOfVolumes entries, so Volumes must hold at least that many or the
            // indexer fails.
            for (int i = 0; i < _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes; i++)
            {
                fillVolumes += _syringeTestConfigurationProvider.CurrentSettings.Volumes[i].TomL() * _syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates;

            }

            // Example: volumes converting to 5 and 10 with 3 replicates give 45; a syringe size of
            // 20 then adds 27, returning 72.
            fillVolumes += burettePlateDeadVolume * 1.35;

            return fillVolumes;
        }


        /// <summary>
        /// Returns the shared static, so every instance reports the last value stored by any
        /// instance.
        /// </summary>
        public double WaterTemperature
        {
            get { return Temp; }
        }
    }
}
