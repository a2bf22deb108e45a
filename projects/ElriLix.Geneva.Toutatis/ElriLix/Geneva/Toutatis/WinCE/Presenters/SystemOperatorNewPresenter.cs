/*
 * Lets the operator type a new user ID of up to 25 alphanumeric characters and store it in the
 * users repository. InitializePresentation takes a snapshot of the existing users, which is used
 * only for printing. Save checks the typed name against a fresh read of the repository, then
 * stores it and navigates back.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SystemOperatorNewPresenter : Presenter<IAlphaInputView>
    {
        private readonly IUsersRepository _usersRepository;
        private List<User> _users;

        public SystemOperatorNewPresenter(IAlphaInputView view, IUsersRepository userRepository,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _usersRepository = userRepository;
        }

        protected override void InitializePresentation()
        {
            HomeButtonState = true;
            View.Text = Resources.OperatorsNewID;
            View.SetTitleIcon(TitleIcon.SystemSettings);
            View.ValueName = Resources.OperatorIDMaxChar;
            View.MaximumNumberOfCharacter = 25;
            View.InputMode = AlphaInputMode.Alphanumeric;
            View.Value = Resources.SystemOperatorNewPresenterUserDefaultValue;
            // The copy is fixed at initialization, so a print lists the users as they were when
            // the screen opened.
            _users = new List<User>(_usersRepository.AllItems);

            // Print is offered only when at least one user exists.
            PrintButtonState = (_users.Count != 0);
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Ok, ButtonState.Keyboard, ButtonState.Save);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                case ButtonState.MenuPageUp:
                    OnNavigationRequested(NavigationMode.Back);
                    break;

                // With printing disabled, the press falls through to base handling like any
                // unlisted button.
                case ButtonState.Print:
                    if (PrintButtonState)
                    {
                        Instrument.Printer.PrintOperators(_users);
                    }
                    else
                    {
                        base.ProcessButtonSelected(buttonState);
                    }
                    break;
                case ButtonState.Save:
                    // An empty or null value is rejected with a message, and the screen stays
                    // open.
                    if (string.IsNullOrEmpty(View.Value))
                    {
                        View.ShowUserMessageBox(Resources.SystemOperatorEmpty, UserMessageBoxType.Ok, null);
                    }
                    else
                    {
                        var users = _usersRepository.AllItems;
                        var newUser = new User(View.Value);

                        // Names are compared with string ==, an exact case-sensitive match, so
                        // "Op1" and "op1" can both be stored. A match shows a message and returns
                        // without saving or navigating.
                        foreach (User recordedUser in users)
                        {
                            if (recordedUser.Name == newUser.Name)
                            {
                                View.ShowUserMessageBox(Resources.UserAlreadyExists, UserMessageBoxType.Ok, null);
                                return;
                            }
                        }
                        _usersRepository.Save(newUser);
                        OnNavigationRequested(NavigationMode.Back);
                    }
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

    }
}
