/*
 * Duplicates each application the user ticked in the shared multiple-selection screen, giving
 * every copy a free name and loading the copies through an ApplicationImportManager. The base
 * presenter fills SelectedApplications on its worker thread and then calls Action. Since
 * NeedsConfirmation returns false here, every ticked application goes straight into
 * SelectedApplications without a yes/no prompt.
 */
#region

using System;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class ApplicationSettingsDuplicatePresenter : ApplicationSettingsMultipleSelectionPresenter
    {
        private IApplicationSorter _applicationSorter;
        public ApplicationSettingsDuplicatePresenter(ICheckBoxSelectionView view, IApplicationsRepository applicationsRepository, IApplicationSorter applicationSorter, ToutatisInstrument instrument)
            : base(view, applicationsRepository, Resources.ApplicationSettingsDuplicateSelectionMessage,
                  Resources.ApplicationSettingsDuplicateWaitingMessage,
                  Resources.ApplicationSettingsDuplicateTitle,
                   instrument)
        {
            _applicationSorter = applicationSorter;
        }

        protected override Messages Action()
        {
            // One manager collects all the copies, so they are loaded in a single LoadApplications
            // call. Its Messages go back to the base presenter for display.
            var applicationImportManager = new ApplicationImportManager(Instrument, ApplicationsRepository,_applicationSorter, Logger);

            foreach (var application in SelectedApplications)
            {
                var newAppli = CopyHelper.CopyObject(application);
                // Numbering starts at 2. For an application named A, the first try is "A (2)",
                // then "A (3)", and so on until no name in the repository matches exactly, using
                // case-sensitive ==.
                var i = 2;
                do
                {
                    newAppli.Name = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", application.Name, i++);
                }
                while (ApplicationsRepository.AllItems.FirstOrDefault(a => a.Name == newAppli.Name) != null);

                // Each copy is queued in the Loadable state so the manager will load it.
                var loadableApplication = new LoadableApplication
                {
                    Application = newAppli,
                    State = LoadableState.Loadable
                };

                applicationImportManager.LoadableApplications.Add(loadableApplication);
            }
            return applicationImportManager.LoadApplications();
        }

        protected override bool NeedsConfirmation(ToutatisApplication application)
        {
            return false;
        }

        protected override void UpdateButtonsState()
        {
            View.ActionButtonState = ButtonState.Ok;
            View.ActionButtonStatePersistant = false;
        }
    }
}
