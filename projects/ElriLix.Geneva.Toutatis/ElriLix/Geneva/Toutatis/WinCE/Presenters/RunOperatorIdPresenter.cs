/*
 * Operator selection step inside an analysis or calibration sequence. Its base is built with the
 * run context's AnalysisSequencer, so a sequencer must already be set on the context, as
 * RunLaunchPresenter does. Users are copied into a list that maps view choices to User objects,
 * and the saved SelectedUser is preselected. Accept saves the choice and moves the sequence
 * forward; Home moves forward without saving; ManageButton sets the user choice to Select.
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
    public class RunOperatorIdPresenter : SequencablePresenter<IListBoxSelectionView>
    {
        private readonly IUsersRepository _userRepository;
        private readonly RunContext _context;
        private List<User> _users;
        private readonly ISystemSettingsProvider _settingsProvider;

        /// <summary>
        /// context.AnalysisSequencer is read here at construction, not when the screen is shown.
        /// </summary>
        public RunOperatorIdPresenter(IListBoxSelectionView view, IUsersRepository userRepository, 
            RunContext context, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument) : base (view, context.AnalysisSequencer, instrument)
        {
            _settingsProvider = settingsProvider;
            _userRepository = userRepository;
            _context = context;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Notice, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;

            // Both branches set the same title; only the icon differs.
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Resources.SelectOperatorId;
                View.SetTitleIcon(TitleIcon.BalanceCalibration);
            }
            else
            {
                // Outside volume calibration the icon follows the sequencer type:
                // SampleAnalysisSequencer gives the sample analysis icon, any other type the
                // calibration icon.
                View.SetTitleIcon((_context.AnalysisSequencer is SampleAnalysisSequencer) ? TitleIcon.SampleAnalysis : TitleIcon.BalanceCalibration);
                View.Text = Resources.SelectOperatorId;
            }

            // The copy keeps the indices passed to the view stable, so ChoiceSelected can index
            // _users later.
            _users = new List<User>(_userRepository.AllItems); //keep a copy of the list of users, to keep track of the selected item by calling SelectedUser
            
            //if no item in list, let user know
            if(_users.Count == 0)
                View.ShowUserMessageBox(Resources.SystemOperatorNoOperatorCreated, UserMessageBoxType.Information, state =>
                                                                                     {
                                                                                         if(state == ButtonState.ManageButton)
                                                                                             SetUserChoice(UserChoice.Select);
                                                                                         else
                                                                                             OnNavigationRequested(NavigationMode.Forward, NavigationProfile.None);
                                                                                     });

            for (int i = 0; i < _users.Count;  i++)
            {
                View.AddChoice(i, _users[i].Name);
                // When no user equals the saved one, the view's default selection is kept.
                if (_users[i] == _settingsProvider.CurrentSettings.SelectedUser)
                    View.ChoiceSelected = i;
            }
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Home, ButtonState.Previous, ButtonState.Accept);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Accept:
                    // ChoiceSelected must be a valid index into _users when Accept is pressed.
                    _settingsProvider.CurrentSettings.SelectedUser = _users[View.ChoiceSelected];
                    _settingsProvider.Save();
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.None);
                    break;
                // Home does not leave the sequence; it moves forward like Accept, but the saved
                // user stays unchanged.
                case ButtonState.Home:
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.None);
                    break;
                case ButtonState.ManageButton:
                    SetUserChoice(UserChoice.Select);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
