/*
 * Offers four actions on installed applications (edit, duplicate, export and delete) and sends
 * Continue to the navigation profile of the selected action. Initialization reads the repository
 * to decide whether any application exists. With none, all choices are shown disabled and a
 * warning is set. UpdateButtonsState then hides Print and Continue through the
 * _haveInstalledApplications flag. Initialization also reloads the sorter with the repository
 * items and sets the editor context's DisplayExpertWarningMessage flag. Print sends the whole
 * application list to the instrument's printer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.Printer;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ApplicationSettingsActionPresenter : Presenter<IListBoxSelectionView>
    {
        #region Fields (5) 

        private readonly IApplicationsRepository _applicationsRepository;
        private readonly IApplicationSorter _applicationSorter;
        private readonly ApplicationEditorContext _editorContext;
        /// <summary>
        /// Written only in InitializePresentation; until that runs it is false, so
        /// UpdateButtonsState hides Print and Continue.
        /// </summary>
        private bool _haveInstalledApplications;
        private readonly ToutatisPrinter _printer;

        #endregion Fields 

        #region Constructors (1) 

        public ApplicationSettingsActionPresenter(IListBoxSelectionView view,
                                                  IApplicationsRepository applicationsRepository,
                                                  IApplicationSorter applicationSorter,
                                                  ApplicationEditorContext editorContext,
                                                  ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _applicationsRepository = applicationsRepository;
            _editorContext = editorContext;
            // The printer is taken from the instrument once, at construction.
            _printer = instrument.Printer;
            _applicationSorter = applicationSorter;
        }

        #endregion Constructors 

        #region Methods (3) 

        // Protected Methods (3) 

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"{0} - InitializePresentation", this),
                       LoggerCategory.Navigator);
            HomeButtonState = true;
            View.Text = Resources.ApplicationSettingsActionTitle;
            View.SetTitleIcon(TitleIcon.Settings);
            View.SelectionMessage = Resources.ApplicationSettingsActionSelectionMessage;
            View.WarningMessage = string.Empty;

            // AllItems is copied into a list here only to count it. The handlers enumerate it
            // again, so each one sees the repository as it is at that moment.
            List<ToutatisApplication> applications = new List<ToutatisApplication>(_applicationsRepository.AllItems);
            _haveInstalledApplications = applications.Count > 0;

            ChoiceAppearence appearence;
            if (_haveInstalledApplications)
            {
                // PrintButtonState also gates the Print handling in ProcessButtonSelected.
                PrintButtonState = true;
                appearence = ChoiceAppearence.ColorRIS;
            }
            else
            {
                PrintButtonState = false;
                appearence = ChoiceAppearence.ToDisable;
                View.WarningMessage = Resources.ApplicationSettingsActionPresenterWarningNoApplicationInstalled;
            }
            // All four choices share one appearance, so they are enabled or disabled together; the
            // Action values serve as the choice ids.
            View.AddChoice((int)Action.Edit, Resources.ApplicationSettingsEdit, appearence);
            View.AddChoice((int)Action.Duplicate, Resources.ApplicationSettingsDuplicate, appearence);
            View.AddChoice((int)Action.Export, Resources.ApplicationSettingsExport, appearence);
            View.AddChoice((int)Action.Delete, Resources.ApplicationSettingsDelete, appearence);

            // The sorter is refilled from the repository on every initialization, and the expert
            // warning flag is set back to true each time this screen opens.
            _applicationSorter.ReloadApplications(_applicationsRepository.AllItems);

            // Erase any persistance
            _editorContext.DisplayExpertWarningMessage = true;
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            List<ToutatisApplication> applications;

            switch (buttonState)
            {
                case ButtonState.Continue:
                    // An id outside the four Action values matches no case, so Continue then does
                    // nothing.
                    switch ((Action)View.ChoiceSelected)
                    {
                        case Action.Export:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsExport);
                            break;
                        case Action.Edit:
                            applications = new List<ToutatisApplication>(_applicationsRepository.AllItems);
                            // Edit with several applications opens the selection screen. With
                            // exactly one, that application becomes CurrentApplication and the
                            // editor opens directly. With none, no navigation happens.
                            if (applications.Count > 1)
                            {
                                OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsEdit);
                            }

                            // The two count checks exclude each other, so at most one navigation
                            // request is made per Continue.
                            if (applications.Count == 1)
                            {
                                _editorContext.CurrentApplication = applications[0];
                                OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                                break;
                            }
                            break;
                        case Action.Delete:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsDelete);
                            break;
                        case Action.Duplicate:
                            OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsDuplicate);
                            break;
                    }
                    break;
                case ButtonState.Print:
                    // Print is handled here only while PrintButtonState is true; otherwise it
                    // falls through to the base presenter.
                    if (PrintButtonState)
                    {
                        applications = new List<ToutatisApplication>(_applicationsRepository.AllItems);
                        // The list is re-read and sent to the printer only when it is non-empty.
                        if (applications.Count > 0)
                        {
                            _printer.PrintApplications(applications);
                        }
                        break;
                    }
                    base.ProcessButtonSelected(buttonState);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override void UpdateButtonsState()
        {
            // Back is always offered; when no application is installed, None replaces Print and
            // Continue.
            View.SetButtonsState(ButtonState.Back, _haveInstalledApplications ? ButtonState.Print : ButtonState.None, _haveInstalledApplications ? ButtonState.Continue : ButtonState.None);
        }

        #endregion Methods 

        #region Nested Classes (1) 

        private enum Action
        {
            /// <summary>
            /// Choice ids follow declaration order: Edit 0, Duplicate 1, Export 2, Delete 3.
            /// </summary>
            Edit,
            Duplicate,
            Export,
            Delete
        }

        #endregion Nested Classes 
    }
}
