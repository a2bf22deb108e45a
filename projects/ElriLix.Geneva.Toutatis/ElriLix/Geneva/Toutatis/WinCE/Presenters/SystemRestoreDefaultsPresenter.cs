/*
 * Confirms and performs a reset of the system settings to defaults. On start a confirmation box is
 * shown at once; Yes runs Action through DoActionAndDisplayInfoAndErrorMessages with a progress
 * text, and any other answer navigates back. All three buttons are hidden, so the box is the only
 * way to continue.
 */
using System;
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
    public class SystemRestoreDefaultsPresenter : Presenter<IListBoxSelectionView>
    {
	    private readonly ISystemSettingsProvider _settingsProvider;

        public SystemRestoreDefaultsPresenter(IListBoxSelectionView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument) : base(view, instrument)
        {
            // A null settings provider is rejected with ArgumentNullException.
            if (settingsProvider == null)
                throw new ArgumentNullException("settingsProvider");
            _settingsProvider = settingsProvider;
        }

		protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");
            HomeButtonState = true;
            View.Text = Resources.SystemRestoreDefaults;
            View.SetTitleIcon(TitleIcon.ApplicationEditorSyringeConfigurationEditor);
            View.SelectionMessage = string.Empty;

            var message = Resources.SystemRestoreWarning;

            View.ShowUserMessageBox(message, UserMessageBoxType.ConfirmApply,
                                    (ButtonState state) =>
                                    {
                                        if (state == ButtonState.Yes)
                                        {
                                            View.WarningMessage = string.Empty;
                                            // Action is passed as a delegate together with the
                                            // Back mode and the system defaults profile, which the
                                            // helper uses once it has shown the returned messages.
                                            DoActionAndDisplayInfoAndErrorMessages(Resources.SystemRestoring, Action, NavigationMode.Back, NavigationProfile.SysManageSystemSystemDefaults);
                                        }
                                        else
                                            OnNavigationRequested(NavigationMode.Back);
                                    });
		}

		/// <summary>
		/// Virtual so that derived presenters can change the restore step. Reset(false) runs first,
		/// so the key-press sound is configured from the restored settings; the returned
		/// Information text is the message shown after the reset.
		/// </summary>
		protected virtual Messages Action()
        {
            _settingsProvider.Reset(false);
            Instrument.Player.ConfigureKeyPressSound(_settingsProvider.CurrentSettings.SoundKeyPress);
            return new Messages {Information = Resources.SystemRestoredDefaults};
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
        }
	}
}
