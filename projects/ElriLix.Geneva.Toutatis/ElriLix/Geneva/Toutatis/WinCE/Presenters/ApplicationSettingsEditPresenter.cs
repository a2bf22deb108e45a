using System.Collections.Generic;

using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System.Globalization;
using ElriLix.Geneva.Toutatis.Printer;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter providing edition of Application'settings.
    /// </summary>
    public class ApplicationSettingsEditPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Repository which manages application titration methods.
        /// </summary>
        private readonly IApplicationsRepository _applicationsRepository;

        /// <summary>
        /// Context of the application's editor.
        /// </summary>
        private readonly ApplicationEditorContext _editorContext;

        /// <summary>
        /// Currently installed applications.
        /// </summary>
        private IList<ToutatisApplication> _installedApplications;

        /// <summary>
        /// The instrument's printer
        /// </summary>
        private readonly ToutatisPrinter _printer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSettingsEditPresenter"/> class.
        /// </summary>
        /// <param name="view">The view observed and controled by this instance.</param>
        /// <param name="applicationsRepository">The repository of installed application.</param>
        /// <param name="editorContext">The edition context shared between the application edition presenters.</param>
        /// <param name="instrument">The instrument reference.</param>
        public ApplicationSettingsEditPresenter(
            IListBoxSelectionView view,
            IApplicationsRepository applicationsRepository,
            ApplicationEditorContext editorContext,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _applicationsRepository = applicationsRepository;
            _editorContext = editorContext;
            _printer = instrument.Printer;

        }

        /// <summary>
        /// Initializes view
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");

            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.ToolTip);    // For now, no method icon exist

            View.Text = Properties.Resources.ApplicationSettingsEditTitle; // Application settings
            View.WarningMessage = string.Empty;
            View.SelectionMessage = Properties.Resources.ApplicationSettingsEditSelectionMessage;

            _installedApplications = new List<ToutatisApplication>(_applicationsRepository.AllItems);

            // Initialize choices
            int index = 0;
            foreach (ToutatisApplication application in _installedApplications)
            {
                View.AddChoice(index, application.Name, ChoiceAppearence.Normal);
                index++;
            }
        }

        /// <summary>
        /// Updates buttons states
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Home, ButtonState.Print, ButtonState.Edit);
        }

        /// <summary>
        /// Processes the button selected
        /// </summary>
        /// <param name="buttonState">The current button state</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Edit:
                    ToutatisApplication application = this._installedApplications[this.View.ChoiceSelected];
                    _editorContext.CurrentApplication = application;

                    this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;

                case ButtonState.Print:

                    List<ToutatisApplication> _applications = new List<ToutatisApplication>(_applicationsRepository.AllItems);

                    // Only if some applications are available
                    if (_applications.Count > 0)
                    {
                        _printer.PrintApplications(_applications);
                    }

                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
