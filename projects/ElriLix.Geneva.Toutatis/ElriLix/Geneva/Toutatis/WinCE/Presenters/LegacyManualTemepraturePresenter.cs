/*
 * Runs a numeric-entry screen where the user sets the manual temperature used by legacy settings.
 * Bounds come from the attached smart probe for the current parameter, or default to -10 to 110
 * °C. They are converted once to the configured display unit. Select checks the entry against
 * those bounds, stores it in Celsius in the legacy arguments and marks them modified. It then
 * navigates forward into an adjustment step for a legacy adapter, or back to the main screen
 * otherwise.
 */
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class LegacyManualTemepraturePresenter : LegacyPresenter<INumericalInputView>
    {
        /// <summary>
        /// Both limits are stored in the user's display unit, not in Celsius, so they can be
        /// compared directly with View.Value.
        /// </summary>
        private readonly double _maximumManualTemperature;
        private readonly double _minimumManualTemperature;
        private readonly SystemSettings _settings;

        public LegacyManualTemepraturePresenter(INumericalInputView view, LegacyDataArguments legacyArguments, 
                                                ISmartProbeConnector smartProbeConnector, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, legacyArguments, smartProbeConnector, instrument)
        {
            _settings = settings;
            // A probe that is not an ISmartProbe, including null, falls back to the fixed default
            // range.
            var smartProbe = LegacyArguments.LegacyIntellicalProbe as ISmartProbe;

            if (smartProbe == null)
            {
                _maximumManualTemperature = new Celsius(110.0).ConvertTo(_settings.TemperatureUnit);
                _minimumManualTemperature = new Celsius(-10.0).ConvertTo(_settings.TemperatureUnit);
            }
            else
            {
                // Probe limits are read for the parameter being edited and treated as Celsius
                // before conversion.
                double maximumTemperature = smartProbe.LegacyMaximumTemperatureAllowed(LegacyArguments.ParameterId);
                _maximumManualTemperature = new Celsius(maximumTemperature).ConvertTo(_settings.TemperatureUnit);
                
                double minimumTemperature = smartProbe.LegacyMinimumTemperatureAllowed(LegacyArguments.ParameterId);
                _minimumManualTemperature = new Celsius(minimumTemperature).ConvertTo(_settings.TemperatureUnit);
            }
        }

        protected override void InitializePresentation()
        {
            HomeButtonState = false;

            View.Text = Resources.LegacySettings;
            View.ValueName = Resources.LegacyDefaultTemperature;

            // The view's current value is pulled inside each bound before that bound is set on the
            // view.
            if (_maximumManualTemperature < View.Value)
            {
                View.Value = _maximumManualTemperature;
            }
            View.Maximum = _maximumManualTemperature;

            if (_minimumManualTemperature > View.Value)
            {
                View.Value = _minimumManualTemperature;
            }
            View.Minimum = _minimumManualTemperature;

            // The stored manual temperature is in Celsius, so it is converted to the display unit
            // before being shown.
            var celsiusManualTemperature = new Celsius(LegacyArguments.ManualTemperature);
            View.Value = celsiusManualTemperature.ConvertTo(_settings.TemperatureUnit);
            View.Resolution = Resolution.OneDecimal;
            View.Unit = _settings.TemperatureUnit.GetDescription();
        }

        protected override void UpdateButtonsState()
        {
            // Home is hidden for a legacy adapter, matching the Select path, which then continues
            // forward instead of returning to Main.
            View.SetButtonsState(SmartProbe.IsLegacyAdapter ? ButtonState.None : ButtonState.Home, ButtonState.None,
                                 ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // The invariant culture keeps logged values culture-independent.
            CultureInfo informationCulture = CultureInfo.InvariantCulture;
            switch (buttonState)
            {
                case ButtonState.Home:
                    OnNavigationRequested(NavigationMode.Backward, NavigationProfile.Main);
                    break;

                case ButtonState.Select:
                    double maximum = _maximumManualTemperature;
                    // A NaN limit disables its check, so a probe reporting no limit accepts any
                    // value on that side.
                    if (!double.IsNaN(maximum) && View.Value > maximum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh, UserMessageBoxType.Information, null);
                        return;
                    }
                    
                    double minimum = _minimumManualTemperature;
                    if (!double.IsNaN(minimum) && View.Value < minimum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow, UserMessageBoxType.Information, null);
                        return;
                    }

                    // Logged only after the value has passed both range checks.
                    Logger.Log(LoggerSeverity.Information, string.Format(informationCulture, "{0}.ProcessButtonSelected: Select, value={1}", this, View.Value), "KEY");
                    
                    // The entry is read in the configured unit, and its Celsius value is written
                    // back so the legacy arguments stay in Celsius.
                    var celsiusManualTemperature = new Celsius(View.Value, _settings.TemperatureUnit);
                    LegacyArguments.ManualTemperature = celsiusManualTemperature.Value;

                    // Flags that the legacy settings need to be saved, whichever navigation path
                    // follows.
                    LegacyArguments.DataModified = true;
                    if (SmartProbe.IsLegacyAdapter)
                    {
                        // For an adapter, pH continues to burette adjustment and any other
                        // parameter continues to carousel adjustment.
                        if (LegacyArguments.ParameterId == ParameterId.pH)
                            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.BuretteAdjustAfterManual);
                        else
                            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CarouselAdjustAfterManual);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Backward, NavigationProfile.Main);
                    }

                    break;
                default:
                    // Unexpected buttons are logged as errors and then left to the base presenter
                    // to handle.
                    Logger.Log(LoggerSeverity.Error, string.Format(informationCulture, "{0}.ProcessButtonSelected: Unknown button state: {1}", this, buttonState), 
                                                                  "KEY");
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
