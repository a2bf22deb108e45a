/*
 * Lets the user set the device clock: the view supplies a date and time, and Save writes it to the
 * system and then goes back to the settings options screen.
 */
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemDateTimePresenter : Presenter<ISystemDateTimeView>
    {
        public SystemDateTimePresenter(ISystemDateTimeView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information,
                       string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), LoggerCategory.Navigator);
            HomeButtonState = true;
            View.Text = Resources.SystemDateTime;
            View.SetTitleIcon(TitleIcon.Settings);
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Back, ButtonState.Home,
                                 ButtonState.Save);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Save:
                    // The view's value is converted to UTC first, and ToUniversalTime treats a
                    // DateTime of unspecified kind as local time.
                    var coordinatedUniversalTime = View.CurrentDateTime.ToUniversalTime();
                    ElriLix.Geneva.WinCE.Tools.Native.SetSystemTime(coordinatedUniversalTime);
                    // The clock is set before navigating away, so leaving the screen never skips
                    // the update.
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.SettingsOptions);
                    break;

                // Back, Home and any other button are passed to the base presenter.
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
