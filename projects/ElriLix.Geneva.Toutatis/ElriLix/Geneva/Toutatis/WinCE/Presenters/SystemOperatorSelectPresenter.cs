/*
 * Lists every operator from the user repository so that one can be picked for editing.
 * InitializePresentation copies the repository's items into _users, whose positions match the
 * view's choice ids, and preselects the user stored as selected in the system settings. When there
 * are no operators it shows a message box that leads home or back. Continue stores the chosen user
 * as the user for edition and moves forward to the edit screen. Print prints the list only when it
 * is not empty.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using System.Collections.Generic;

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Lets the user choose an operator for edition.
    /// </summary>
    public class SystemOperatorSelectPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// User settings.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// The user repository.
        /// </summary>
        private readonly IUsersRepository _userRepository;

        /// <summary>
        /// The users displayed by the control.
        /// </summary>
        private List<User> _users;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemOperatorSelectPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view to which this presenter is bound.
        /// </param>
        public SystemOperatorSelectPresenter(IListBoxSelectionView view, IUsersRepository userRepository, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _settingsProvider = settingsProvider;
            _userRepository = userRepository;
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            int index;

            // Information log
            Logger.Log(
                LoggerSeverity.Information,
                string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", this),
                "NAV");

            HomeButtonState = true;

            View.SetTitleIcon(TitleIcon.OperatorEditOrCreate);
            View.Text = Resources.SystemOperatorEditIdTitle;
            View.SelectionMessage = string.Empty;
            // A fresh copy of the repository's items is taken at each initialization, and choice n
            // in the view refers to _users[n] until the next one.
            _users = new List<User>(_userRepository.AllItems);

            // With no operators, Print is disabled and a message box replaces the list. Its
            // callback navigates Home for the Home button and Back for any other button, OK and
            // Cancel alike.
            if (_users.Count == 0)
            {
                PrintButtonState = false;

                View.ShowUserMessageBox(
                    Resources.SystemOperatorNoOperatorCreated,
                    UserMessageBoxType.OkCancel,
                    state => OnNavigationRequested(state == ButtonState.Home ? NavigationMode.Home : NavigationMode.Back));
            }
            else
            {
                PrintButtonState = true;

                // Each user is added with its list position as choice id. A user equal, by User's
                // == operator, to the settings' selected user becomes the selected choice, and if
                // several match, the last one wins.
                for (index = 0; index < _users.Count; index++)
                {
                    View.AddChoice(index, _users[index].Name);

                    if (_settingsProvider.CurrentSettings.SelectedUser == _users[index])
                    {
                        View.ChoiceSelected = index;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.No, ButtonState.Empty, ButtonState.Continue);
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
                case ButtonState.Continue:
                {
                    // The selected choice is used directly as an index into _users, so it must be
                    // one of the positions added during initialization.
                    _settingsProvider.CurrentSettings.SelectedUserForEdition = _users[View.ChoiceSelected];
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SystemOperatorEdit);

                    break;
                }

                case ButtonState.No:
                {
                    // No serves as this screen's way back to the previous screen.
                    OnNavigationRequested(NavigationMode.Back);

                    break;
                }

                case ButtonState.Print:
                {
                    // Print sends the whole list to the instrument printer only when operators
                    // exist; with an empty list the press goes to the base class handling.
                    if (PrintButtonState)
                    {
                        Instrument.Printer.PrintOperators(_users);
                    }
                    else
                    {
                        base.ProcessButtonSelected(buttonState);
                    }

                    break;
                }

                default:
                {
                    base.ProcessButtonSelected(buttonState);

                    break;
                }
            }
        }
    }
}
