/*
 * Lets a service user choose the logger severity used for tracing and store it in the system
 * settings with a validity of one day. InitializePresentation fills the list with every
 * LoggerSeverity except None, and Select saves the chosen one and returns.
 */
using System;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ServiceTraceLevelPresenter : Presenter<IListBoxSelectionView>
    {
        #region Field
        /// <summary>
        /// Source of the settings that is reloaded, changed and saved on Select.
        /// </summary>
        private readonly ISystemSettingsProvider _systemSettingsProvider;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceTraceLevelPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="systemSettinsProvider">system settings provider storing the trace level</param>
        /// <param name="instrument">The instrument.</param>
        public ServiceTraceLevelPresenter(IListBoxSelectionView view, ISystemSettingsProvider systemSettinsProvider, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _systemSettingsProvider = systemSettinsProvider;
        }
        #endregion

        #region Methods

        #region Initialization

        /// <summary>
        /// Initializes the presentation layer.
        /// </summary>
        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.Language);
            // Each choice's id is the enum's integer value, so ChoiceSelected can be cast straight
            // back to LoggerSeverity. None is never offered.
            foreach (var loggerSeverity in EnumHelper.Enumerate(LoggerSeverity.None).Where(loggerSeverity => (LoggerSeverity)loggerSeverity != LoggerSeverity.None))
            {            
                View.AddChoice((int)(LoggerSeverity)loggerSeverity, EnumHelper.GetDescription(loggerSeverity));
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Updates the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Previous is displayed, but ProcessButtonSelected handles only Select and Back, so
            // other buttons do nothing here.
            View.SetButtonsState(ButtonState.Back, ButtonState.Previous, ButtonState.Select);
        }

        /// <summary>
        /// On button selected, opens the navigation to the previous dialog.
        /// </summary>
        /// <param name="buttonState">State of the selected button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Select:
                    var loggerSeverity = (LoggerSeverity) View.ChoiceSelected;
                    
                        // Settings are loaded just before the change, so the severity and validity
                        // are applied to the current stored values and Save writes them back
                        // together.
                        _systemSettingsProvider.Load();
                        _systemSettingsProvider.CurrentSettings.SeverityLevel = loggerSeverity;
                        // The level expires one day after selection. A choice made at 10:00 stays
                        // valid until 10:00 the next day, by local time.
                        _systemSettingsProvider.CurrentSettings.SeverityLevelValidity = DateTime.Now.AddDays(1);
                        _systemSettingsProvider.Save();
                        OnNavigationRequested(NavigationMode.Return);
                    break;

                // Back returns without loading or saving anything.
                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Return);
                    break;
            }
        }
        #endregion
        #endregion
    }
}
