/*
 * Offers a two-item list that leads either to password creation or to the protected items list,
 * and remembers the last choice in the system settings. On entry the stored choice is selected
 * again. On Select the chosen index is stored, and then navigation moves forward to the matching
 * screen.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemSecurityPresenter : Presenter<IListBoxSelectionView>
    {
        private readonly ISystemSettingsProvider _settingsProvider;
        public SystemSecurityPresenter(IListBoxSelectionView view, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument) 
            : base(view, instrument)
        {
            // A null provider fails at construction instead of at the first access to the
            // settings.
            if (settingsProvider == null) throw new ArgumentNullException("settingsProvider");
            _settingsProvider = settingsProvider;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information,
                       string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), LoggerCategory.Navigator);
            HomeButtonState = true;
            View.Text = Resources.SystemSecurity;
            View.SetTitleIcon(TitleIcon.Settings);
            View.WarningMessage = string.Empty;
            View.SelectionMessage = string.Empty;
            // The choice identifiers are the enum values, 0 for the password and 1 for the items
            // list, so the stored index maps directly to an Option.
            View.AddChoice((int)Option.CreatePassword, Resources.SystemSecurityPassword);
            View.AddChoice((int)Option.ProtectedItemsList, Resources.SystemSecurityItemsList);
            View.ChoiceSelected = _settingsProvider.CurrentSettings.CurrentChoice;
            // A negative stored choice, such as -1, is clamped to the first entry.
            View.ChoiceSelected = View.ChoiceSelected < 0 ? 0 : View.ChoiceSelected;
        }

        protected override void UpdateButtonsState()
        {
            // Exit is not handled in the switch below and goes to the base presenter.
            View.SetButtonsState(ButtonState.Back, ButtonState.Exit, ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Select:
                    var selectedIndex = View.ChoiceSelected;
                    {
                        _settingsProvider.CurrentSettings.CurrentChoice = selectedIndex;
                        // Any index other than CreatePassword opens the protected items list.
                        OnNavigationRequested(NavigationMode.Forward, selectedIndex == (int)Option.CreatePassword ? NavigationProfile.SystemSecurityPassword : NavigationProfile.SystemSecurityItemsList);
                    }
                    break;

                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Back);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// The values serve both as list choice identifiers and as the stored CurrentChoice, so
        /// reordering them changes which screen a saved choice opens.
        /// </summary>
        private enum Option
        {
            CreatePassword,
            ProtectedItemsList,
        }
    }
}
