/*
 * Deletes the applications picked in a check-box selection view and reports the outcome for each
 * one. The multiple-selection base presenter is given the view, the repository, the instrument and
 * the delete-specific prompt, waiting and title texts. This class overrides the action, the button
 * state and the confirmation rule.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {
    public class ApplicationSettingsDeletePresenter : ApplicationSettingsMultipleSelectionPresenter {
        private readonly IApplicationSorter _applicationSorter;

        public ApplicationSettingsDeletePresenter(ICheckBoxSelectionView view, IApplicationsRepository applicationsLoaded, IApplicationSorter applicationSorter, ToutatisInstrument instrument)
            : base(view, applicationsLoaded, Resources.ApplicationSettingsDeleteSelectionMessage, Resources.ApplicationSettingsDeleteWaitingMessage, Resources.ApplicationSettingsDeleteTitle, instrument) {
            _applicationSorter = applicationSorter;
        }

        /// <summary>
        /// Adds one line per selected application, to Information on success or to Error on
        /// failure, so a mixed batch fills both. An empty selection returns a Messages with nothing
        /// appended.
        /// </summary>
        protected override Messages Action() {
            var actionResult = new Messages();
            foreach (var application in SelectedApplications) {
                if (ApplicationsRepository.Delete(application.DatabaseId)) {
                    actionResult.Information += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Resources.ApplicationSettingsDeleteSuccess, application.Name)
                                                 + System.Environment.NewLine;
                    // This flag is set only after a successful delete, so a batch in which every
                    // delete fails leaves it as it was.
                    Instrument.CommunicationManager.ApplicationsModified = true;
                }
                else {
                    actionResult.Error += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Resources.ApplicationSettingsDeleteError, application.Name)
                                          + System.Environment.NewLine;
                }
            }
            return actionResult;
        }

        protected override void UpdateButtonsState() {
            View.ActionButtonState = ButtonState.Delete;
            View.ActionButtonStatePersistant = false;
        }

        /// <summary>
        /// Returning false for every application means no per-application confirmation is asked
        /// for.
        /// </summary>
        protected override bool NeedsConfirmation(ToutatisApplication application) {
            return false;
        }
    }
}
