/*
 * Lets an operator delete one or more user records. On start the presenter copies all users from
 * the repository into a list whose indexes become the view's choice ids. When there are none, an
 * info box is shown instead, going forward on Yes and back otherwise. Delete runs Action through
 * the base helper with a progress message, then navigates back to the operator admin menu. Print
 * sends the copied list to the instrument printer when printing is enabled. Action looks up the
 * selected indexes in that list, so InitializePresentation must have run first.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Operator deletion presenter.
    /// </summary>
    public class SystemOperatorDeletePresenter : Presenter<ICheckBoxSelectionView>
    {
        #region Private Fields

        private readonly ISystemSettingsProvider _settingsProvider;
        private readonly IUsersRepository _userRepository;
        /// <summary>
        /// Snapshot of users taken in InitializePresentation; its order defines the choice ids used
        /// by Action and the printout.
        /// </summary>
        private List<User> _users;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new presenter
        /// </summary>
        /// <param name="view">Operator selection view.</param>
        /// <param name="usersRepository">db access to the users table</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="instrument">instrument</param>
        public SystemOperatorDeletePresenter(ICheckBoxSelectionView view, IUsersRepository usersRepository, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _settingsProvider = settingsProvider;
            _userRepository = usersRepository;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", this), "NAV");
            // The repository items are copied, so deletions in Action do not change this list or
            // its indexes.
            _users = new List<User>(_userRepository.AllItems);

            HomeButtonState = true;

            if (_users.Count == 0)
            {
                // Printing is disabled because there are no operators to print.
                PrintButtonState = false;
                View.ShowUserMessageBox(Resources.SystemOperatorNoOperatorCreated,
                                        UserMessageBoxType.Info,
                                        state =>
                                            {
                                                // Yes goes to the next screen, and any other answer
                                                // goes back.
                                                if (state == ButtonState.Yes)
                                                {
                                                    OnNavigationRequested(NavigationMode.Next);
                                                }
                                                else
                                                {
                                                    OnNavigationRequested(NavigationMode.Back);
                                                }
                                            });

            }
            else
            {
                PrintButtonState = true;
                for (int i = 0; i < _users.Count; i++)
                {
                    // The loop index is the choice id, so each value in View.ChoicesSelected maps
                    // directly back to _users.
                    View.AddChoice(i, _users[i].Name);
                }
            }

            View.SetTitleIcon(TitleIcon.Operator);
            View.Text = Resources.SystemOperatorDeleteIdTitle;
            View.SelectionMessage = string.Empty;
        }

        /// <summary>
        /// Updates the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.ActionButtonState = ButtonState.Delete;
            View.ActionButtonStatePersistant = false;
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Delete:
                    {
                        // Action is passed as a delegate and runs inside the helper, which then
                        // goes back to the operator admin menu.
                        DoActionAndDisplayInfoAndErrorMessages(Resources.SystemOperatorDeletionProgress, Action, NavigationMode.Back, NavigationProfile.MenuOperatorAdmin);
                    }
                    break;
                case ButtonState.Print:
                    {
                        // With printing disabled (no users), a Print press falls through to the
                        // base presenter.
                        if (PrintButtonState)
                        {
                            Instrument.Printer.PrintOperators(_users);
                        }
                        else
                        {
                            base.ProcessButtonSelected(buttonState);
                        }
                    }
                    break;
                case ButtonState.No:
                    {
                        // No leaves without deleting anything.
                        OnNavigationRequested(NavigationMode.Back);
                    }
                    break;
                default:
                    {
                        base.ProcessButtonSelected(buttonState);
                    }
                    break;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Deletes the selected operators and returns the resulting messages
        /// </summary>        
        /// <returns>list of messages</returns>
        protected virtual Messages Action()
        {
            Messages results = new Messages();
            SystemSettings settings = _settingsProvider.CurrentSettings;
            // Each selected index refers to the snapshot, which is not updated here, so deleted
            // users stay in _users and in the view's choices.
            foreach (int index in View.ChoicesSelected)
            {
                _userRepository.Delete(_users[index].DatabaseId);

                // If a deleted user is the currently selected one, the selection is reset to the
                // default and saved at once.
                if (settings.SelectedUser == _users[index])
                {
                    settings.SetDefaultSelectedUser();
                    _settingsProvider.Save();
                }
            }
            // The information message is set even when no choice was selected, since it does not
            // depend on the loop.
            string information = string.Format(CultureInfo.CurrentCulture, Resources.SystemOperatorDeleted);
            results.Information = information;
            return results;
        }
        #endregion
    }
}
