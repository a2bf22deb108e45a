/*
 * Lets the operator pick the current user from a list during maintenance. On start the
 * repository's users are copied into a list whose indices match the view's choices, and the entry
 * equal to the saved SelectedUser is preselected. Accept or Validate stores the chosen user in the
 * system settings, saves them and goes to the maintenance profile; Home goes there without saving,
 * and ManageButton is ignored.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class MaintenanceOperatorIdPresenter : Presenter<IListBoxSelectionView>
    {
        private readonly IUsersRepository _userRepository;
        private readonly RunContext _context;
        /// <summary>
        /// Index i of this list is choice i in the view, which is how ChoiceSelected maps back to a
        /// User.
        /// </summary>
        private List<User> _users;
        private readonly ISystemSettingsProvider _settingsProvider;

        public MaintenanceOperatorIdPresenter(IListBoxSelectionView view, IUsersRepository userRepository, 
            RunContext context, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument) : base(view, instrument)
        {
            _settingsProvider = settingsProvider;
            _userRepository = userRepository;
            _context = context;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Notice, "NAV", "{0}.InitializePresentation", this);
            View.SetTitleIcon(TitleIcon.ListSelection);
            HomeButtonState = true;

            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
                View.Text = Resources.SelectOperatorId;
            else
                View.Text = Resources.SelectOperatorId;

            // Copying fixes the order, so the indices given to the view stay valid if the
            // repository changes later.
            _users = new List<User>(_userRepository.AllItems); //keep a copy of the list of users, to keep track of the selected item by calling SelectedUser

            //if no item in list, let user know
            if (_users.Count == 0)
                View.ShowUserMessageBox(Resources.SystemOperatorNoOperatorCreated, UserMessageBoxType.Information, state =>
                        {
                            if (state != ButtonState.ManageButton)
                                OnNavigationRequested(NavigationMode.GoTo, NavigationProfile.InstManageMaintenanceMaintenance);
                        });

            for (int i = 0; i < _users.Count;  i++)
            {
                View.AddChoice(i, _users[i].Name);
                // When no user matches the saved one, ChoiceSelected keeps the view's default.
                if (_users[i] == _settingsProvider.CurrentSettings.SelectedUser)
                    View.ChoiceSelected = i;
            }

        }

        protected override  void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Home, ButtonState.Previous, ButtonState.Accept);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Accept:
                case ButtonState.Validate:
                    // ChoiceSelected is used directly as an index, so it must point at an entry of
                    // _users when Accept or Validate is pressed.
                    _settingsProvider.CurrentSettings.SelectedUser = _users[View.ChoiceSelected];
                    _settingsProvider.Save();
                    OnNavigationRequested(NavigationMode.GoTo, NavigationProfile.InstManageMaintenanceMaintenance);
                    break;
                case ButtonState.Home:
                    OnNavigationRequested(NavigationMode.GoTo, NavigationProfile.InstManageMaintenanceMaintenance);
                    break;
                // ManageButton is handled here on purpose so that it never reaches the base
                // handling.
                case ButtonState.ManageButton:
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
