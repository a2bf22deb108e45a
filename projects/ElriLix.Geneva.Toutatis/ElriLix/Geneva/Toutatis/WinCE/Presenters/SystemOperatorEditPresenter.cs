/*
 * Lets the operator rename the user currently chosen for editing in the system settings, using an
 * alphanumeric input view. The view is pre-filled with the current name when shown. On OK the new
 * name is written to that user and saved through the users repository. If the save fails, the old
 * name is put back in memory and an error box is shown; if it succeeds, the run's selected user is
 * refreshed when it is the same user, and the view navigates back.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemOperatorEditPresenter : Presenter<IAlphaInputView>
    {
        #region Fields
        private readonly ISystemSettingsProvider _settingsProvider;
        private readonly IUsersRepository _userRepository;
        #endregion

        #region constructor
        public SystemOperatorEditPresenter(IAlphaInputView view, IUsersRepository userRepository, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _settingsProvider = settingsProvider;
            _userRepository = userRepository;
        }
        #endregion

        #region Overrides
        protected override void InitializePresentation()
        {
            // Update banner's view
            HomeButtonState = true;
            View.Text = Resources.SystemOperatorEditIdTitle;
            View.SetTitleIcon(TitleIcon.Method);

            // Update input view
            View.ValueName = string.Concat(Resources.OperatorIDMaxChar, ":");
            // Operator names are limited to 25 characters by the input view itself, so no length
            // check is made before saving.
            View.MaximumNumberOfCharacter = 25;
            View.InputMode = AlphaInputMode.TouchKeyBoardOutsideTarget;
            // Starting from the existing name lets the operator edit it rather than retype it;
            // this assumes SelectedUserForEdition was set by the previous view.
            View.Value = _settingsProvider.CurrentSettings.SelectedUserForEdition.Name;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.BackHome, ButtonState.Home, ButtonState.DeleteOk);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.BackHome:
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                case ButtonState.DeleteOk:
                    // An empty or null entry is rejected before anything is changed, so the stored
                    // user is never given a blank name.
                    if (string.IsNullOrEmpty(View.Value))
                        View.ShowUserMessageBox(Resources.SystemOperatorEmpty, UserMessageBoxType.ErrorYesNo, null);
                    else
                    {
                        // Captured before the rename so the comparison is made against the user as
                        // it was selected, not after its Name changes.
                        var isTheModifiedOperatorSelected = _settingsProvider.CurrentSettings.SelectedUserForEdition == _settingsProvider.CurrentSettings.SelectedUser;
                        var previousName = _settingsProvider.CurrentSettings.SelectedUserForEdition.Name;
                        _settingsProvider.CurrentSettings.SelectedUserForEdition.Name = View.Value;
                        // The name is set on the shared settings object before saving, so a failed
                        // update must undo it or the in-memory user would differ from storage.
                        if (!_userRepository.Update(_settingsProvider.CurrentSettings.SelectedUserForEdition))
                        {
                            // Restores the in-memory name so the settings match what the
                            // repository still holds.
                            _settingsProvider.CurrentSettings.SelectedUserForEdition.Name = previousName;
                            string message = String.Format(CultureInfo.CurrentCulture, Resources.SystemOperatorUpdateFailed,
                                                            View.Value);
                            View.ShowUserMessageBox(message, UserMessageBoxType.ErrorYesNo, null);
                        }
                        else
                        {
                            // if the modified operator was selected for run let's update it
                            if (isTheModifiedOperatorSelected)
                                _settingsProvider.CurrentSettings.SelectedUser = _settingsProvider.CurrentSettings.SelectedUserForEdition;

                            // if update succeded, return to System Operator Selection view
                            OnNavigationRequested(NavigationMode.Back);
                        }
                    }
                    break;
                default:
                    // View base handler for BackHomeDiscard ou HomeButton
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion
    }
}
