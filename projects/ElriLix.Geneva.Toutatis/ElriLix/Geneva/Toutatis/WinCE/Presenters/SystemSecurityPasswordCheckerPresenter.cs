/*
 * Asks for the numeric system security password and, when it matches the stored one, navigates
 * forward with the Profile set by the caller. A wrong entry shows a message and stays on the
 * screen. Back navigates back, and any other button goes to the base presenter.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemSecurityPasswordCheckerPresenter : Presenter<IPasswordInputView>
    {
        #region Fields

        private readonly ISystemSettingsProvider _settingsProvider;

        #endregion

        #region Properties

        /// <summary>
        /// Set by the caller before the user confirms. It is passed unchanged to the forward
        /// navigation on a correct password.
        /// </summary>
        public NavigationProfile Profile;

        #endregion

        #region Constructors

        public SystemSecurityPasswordCheckerPresenter(IPasswordInputView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // A null provider is rejected at construction, because the Yes button reads
            // CurrentSettings from it.
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            _settingsProvider = settingsProvider;
        }

        #endregion

        #region Methods

        #region Initialization

        protected override void InitializePresentation()
        {
            // The password screen also enables the base class's home button.
            HomeButtonState = true;
            View.Text = Resources.SystemSecurityEnterPassword;
            View.SetTitleIcon(TitleIcon.SystemSecurity);
            View.ValueName = Resources.Password;
            View.Unit = null;
            // Integer resolution with a starting value of 0 makes the entry a whole number
            // compared against the stored integer password.
            View.Resolution = Resolution.Integer;
            View.Value = 0.0;
        }

        #endregion

        #region Navigation

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Back, ButtonState.Help, ButtonState.Yes);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Back);
                    break;

                case ButtonState.Yes:
                    // The double is cast to int, which truncates toward zero, so 1234.0 matches a
                    // stored 1234. The comparison uses CurrentSettings as currently held, with no
                    // reload.
                    if ((int)View.Value != _settingsProvider.CurrentSettings.SecurityPassword)
                    {
                        // Both lines go into one message box, and the view stays open for another
                        // try.
                        var errorMessage = Resources.SystemSecurityWrongPassword + "\n" + Resources.SystemSecurityForgotYourPassword;
                        View.ShowUserMessageBox(errorMessage, UserMessageBoxType.Ok, null, true);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Forward, Profile);
                    }
                    break;

                default:
                    // Buttons such as Help, which is shown, are handled by the base presenter.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion

        #endregion
    }
}
