/*
 * Shows the operator management menu, with choices to create, edit or delete operators, and sends
 * the picked choice on as a forward navigation request. Each initialization takes a fresh copy of
 * the users from the repository. That copy decides which choices are enabled, whether printing is
 * offered and what gets printed. The last confirmed choice is stored in the current system
 * settings, so the next initialization can preselect it if it is still enabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Defines the system operator options.
    /// </summary>
    public class SystemOperatorsPresenter
        : Presenter<IListBoxSelectionView>
    {
        #region Fields

        /// <summary>
        /// System setting provider.
        /// </summary>
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// Operator/User repository.
        /// </summary>
        private readonly IUsersRepository _usersRepository;

        /// <summary>
        /// List of users/operators.
        /// </summary>
        private List<User> _users;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the SystemOperatorsPresenter class.
        /// </summary>
        /// <param name="view">Presenter's view.</param>
        /// <param name="usersRepository">Operators repository.</param>
        /// <param name="settingsProvider">System settings provider.</param>
        /// <param name="instrument">Instrument.</param>
        [SuppressMessage(
            "Microsoft.ReliabilityUsage",
            "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "Solution needed. Called methods cannot be static neither be the presenter sealed.")]
        public SystemOperatorsPresenter(
            IListBoxSelectionView view,
            IUsersRepository usersRepository,
            ISystemSettingsProvider settingsProvider,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // Both dependencies are checked before any field is set, so a missing one fails
            // construction at once.
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (usersRepository == null)
            {
                throw new ArgumentNullException(nameof(usersRepository));
            }

            _usersRepository = usersRepository;
            _settingsProvider = settingsProvider;
        }

        #region Overriden Methods

        /// <inheritdoc />
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");

            HomeButtonState = true;
            // The copy is taken once per initialization. Print and the enabled choices both use
            // this copy, not live repository data.
            _users = new List<User>(_usersRepository.AllItems);
            // Printing is offered only when at least one operator exists.
            PrintButtonState = _users.Count != 0;

            View.Text = Resources.SystemOperators;
            View.SetTitleIcon(TitleIcon.Users);

            var settings = _settingsProvider.CurrentSettings;
            // A new operator can be added only while the user count is under the maximum that
            // SystemSettings enforces.
            var newOperator = !SystemSettings.CheckMaximumUsersReached(_users.Count);
            var operatorAvailable = _users.Count != 0;
            // The Option values cast to int are the choice ids. Those same ids are stored in
            // CurrentChoice and cast back in ProcessButtonSelected, so the enum order (NewId 0,
            // EditId 1, DeleteId 2) must stay stable.
            View.AddChoice(
                (int)Option.NewId,
                Resources.OperatorsNewID,
                newOperator ? ChoiceAppearence.Enabled : ChoiceAppearence.Disabled);
            View.AddChoice(
                (int)Option.EditId,
                Resources.OperatorsEditID,
                operatorAvailable ? ChoiceAppearence.Enabled : ChoiceAppearence.Disabled);
            View.AddChoice(
                (int)Option.DeleteId,
                Resources.OperatorsDeleteID,
                operatorAvailable ? ChoiceAppearence.Enabled : ChoiceAppearence.Disabled);

            // The saved choice is reused only if it is currently enabled. Otherwise New is
            // preselected when allowed, and Edit when it is not. Example: the maximum is reached,
            // operators exist and the saved choice is New (0), so Edit (1) is preselected.
            var current = settings.CurrentChoice;
            View.ChoiceSelected =
                (newOperator && current == (int)Option.NewId) ? (int)Option.NewId :
                (operatorAvailable && current == (int)Option.EditId) ? (int)Option.EditId :
                (operatorAvailable && current == (int)Option.DeleteId) ? (int)Option.DeleteId :
                newOperator ? (int)Option.NewId : (int)Option.EditId;
            // The warning is shown only when the user limit blocks new operators.
            View.WarningMessage = newOperator ? string.Empty : Resources.MaximumNumberOfUsersReached;
            View.SelectionMessage = String.Empty;
        }

        /// <inheritdoc />
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.Ok);
        }

        /// <inheritdoc />
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    // The choice is saved before navigating, so that returning to this menu
                    // preselects it.
                    _settingsProvider.CurrentSettings.CurrentChoice = View.ChoiceSelected;
                    // A choice id outside the three options stores the id but requests no
                    // navigation.
                    switch ((Option)View.ChoiceSelected)
                    {
                        case Option.NewId:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SystemOperatorNew);
                            break;
                        case Option.EditId:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SystemOperatorList);
                            break;
                        case Option.DeleteId:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SystemOperatorDelete);
                            break;
                    }
                    break;
                case ButtonState.Abort:
                    // Abort leaves the menu with a back navigation and stores no choice.
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                case ButtonState.Print:
                    // Print uses the copy taken at initialization. When printing is disabled, the
                    // key is handled as an unhandled button by the base presenter.
                    if (PrintButtonState)
                    {
                        Instrument.Printer.PrintOperators(_users);
                    }
                    else
                    {
                        base.ProcessButtonSelected(buttonState);
                    }
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion Overriden Methods

        #region Inner types

        /// <summary>
        /// Defines the possible system operator options.
        /// </summary>
        private enum Option
        {
            /// <summary>
            /// New user.
            /// </summary>
            NewId = 0,

            /// <summary>
            /// Edit user.
            /// </summary>
            EditId,

            /// <summary>
            /// Delete user.
            /// </summary>
            DeleteId
        }

        #endregion Inner types
    }
}
