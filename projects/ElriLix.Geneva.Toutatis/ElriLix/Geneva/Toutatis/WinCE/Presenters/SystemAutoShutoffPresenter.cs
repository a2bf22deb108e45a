/*
 * Lets the user set the time of day for automatic shutoff. The time is stored in the system
 * settings as a tick count and edited in the view as a TimeSpan. Save writes the view's time back
 * as ticks, saves the settings and goes back to the maintenance menu. Any other button goes to the
 * base presenter handling.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemAutoShutoffPresenter : Presenter<ISystemAutoShutoffView>
    {
        private readonly ISystemSettingsProvider _settingsProvider;

        public SystemAutoShutoffPresenter(ISystemAutoShutoffView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if(settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }
            _settingsProvider = settingsProvider;
        }

        protected override void InitializePresentation()
        {
            string msg = string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this);
            Logger.Log(LoggerSeverity.Information, msg, "NAV");
            HomeButtonState = true;
            View.Text = Resources.SystemAutoShutoff;
            View.SetTitleIcon(TitleIcon.Utility);
            View.HelpMessage = Resources.SystemAutoShutoffMessage;
            // The stored ticks are turned straight into a TimeSpan, so a stored value of zero
            // shows as midnight.
            View.TimeOfDay = new TimeSpan(_settingsProvider.CurrentSettings.AutoShutoffTimeTicks);
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Arrows, ButtonState.Save);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch(buttonState)
            {
                case ButtonState.Save:
                    // Only Save changes the settings, and Cancel goes to the base handling without
                    // writing anything.
                    _settingsProvider.CurrentSettings.AutoShutoffTimeTicks = View.TimeOfDay.Ticks;
                    _settingsProvider.Save();
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.MaintenanceMenu);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
