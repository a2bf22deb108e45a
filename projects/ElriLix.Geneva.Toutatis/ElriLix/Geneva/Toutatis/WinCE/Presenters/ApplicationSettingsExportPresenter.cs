namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;

    /// <summary>
    /// Manages the export of a list of applications.
    /// </summary>
    public class ApplicationSettingsExportPresenter : ApplicationSettingsMultipleSelectionPresenter
    {
        /// <summary>
        /// The exporter.
        /// </summary>
        private readonly IApplicationExportManager _exporter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSettingsExportPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view to which this presenter is bound.
        /// </param>
        /// <param name="applicationsLoaded">
        /// The applications Loaded.
        /// </param>
        /// <param name="exporter">
        /// The exporter.
        /// </param>
        public ApplicationSettingsExportPresenter(
            ICheckBoxSelectionView view,
            IApplicationsRepository applicationsLoaded,
            IApplicationExportManager exporter,
            ToutatisInstrument instrument)
            : base(
                view,
                applicationsLoaded,
                Resources.ApplicationSettingsExportSelectionMessage,
                Resources.ApplicationSettingsExportWaitingMessage,
                Resources.ApplicationSettingsExportTitle,
                instrument)
        {
            _exporter = exporter;

            _exporter.RefreshApplicationsFromHardDisk();
        }

        /// <summary>
        /// Actions to be performed upon the applications.
        /// </summary>
        /// <returns>The collection of operation results.</returns>
        protected override Messages Action()
        {
            return _exporter.Export(SelectedApplications);
        }

        /// <summary>
        /// Determines whether the analyzer needs intervention as a user confirmation to override an analysis.
        /// </summary>
        /// <param name="application">
        /// The application.
        /// </param>
        /// <returns>A value indicating whether the analyzer needs a confirmation.</returns>
        protected override bool NeedsConfirmation(ToutatisApplication application)
        {
            return _exporter.NeedsConfirmation(application);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">
        /// State of the button.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                {
                    AnalysisWaitingMessage = Resources.ApplicationSettingsAnalysisWaitingMessage;

                    base.ProcessButtonSelected(buttonState);

                    break;
                }

                default:
                {
                    base.ProcessButtonSelected(buttonState);

                    break;
                }
            }
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.ActionButtonState = ButtonState.Ok;
            View.ActionButtonStatePersistant = false;
        }
    }
}
