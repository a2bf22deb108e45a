using System;
using ElriLix.Geneva.Common.Data;

using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    ///   ServiceResetCounterPresenter
    /// </summary>
    public class ServiceResetCounterPresenter : Presenter<IListBoxSelectionView>
    {
        private readonly ISystemSettingsProvider _systemSettingsProvider;

        /// <summary>
        ///   Initializes a new instance of the <see cref="ServiceResetCounterPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="systemSettingsProvider">The system settings provider.</param>
        /// <param name="instrument">The managed instrument.</param>
        /// <exception cref="ArgumentNullException">systemSettings</exception>
        public ServiceResetCounterPresenter(IListBoxSelectionView view, ISystemSettingsProvider systemSettingsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (systemSettingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            _systemSettingsProvider = systemSettingsProvider;
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            View.Text = Properties.Resources.ServiceResetCounter;
            View.SetTitleIcon(TitleIcon.SmartProbe);
            View.SelectionMessage = string.Empty;

            string resetWarning = Properties.Resources.ServiceResetCounterWarning;
            View.ShowUserMessageBox(resetWarning, UserMessageBoxType.YesNo, state =>
                {
                    if (state == ButtonState.Yes)
                    {
                        View.WarningMessage = string.Empty;
                        DoActionAndDisplayInfoAndErrorMessages(
                            Properties.Resources.ServiceResetCounterStatus, Action, NavigationMode.Return, NavigationProfile.ServiceFunctions);
                    }
                    else
                    {
                        OnNavigationRequested(NavigationMode.Return);
                    }
                });
        }

        /// <summary>
        /// Defines the action to do when the reset button is clicked.
        /// </summary>
        /// <returns>
        /// Messages
        /// </returns>
        protected virtual Messages Action()
        {
            _systemSettingsProvider.CurrentSettings.ResetAnalysesCounter();
            _systemSettingsProvider.Save();
            Instrument.Player.ConfigureKeyPressSound(_systemSettingsProvider.CurrentSettings.SoundKeyPress);
            return new Messages { Information = Properties.Resources.ServiceResetCounterInformation };
        }

        /// <summary>
        /// When overridden in a derived class, updates the state buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, 0, ButtonState.Reset);
        }
    }
}
