/*
 * Exports the filtered data log results to a CSV file. It sets up the shared data log view as an
 * export grid in the configured temperature unit, then lets the base presenter load and show the
 * results. When Export is pressed, it clears the buttons and passes an export delegate to
 * DoActionAndDisplayInfoAndErrorMessages, together with a waiting message and a forward navigation
 * to the data log menu. The delegate exports syringe results for a syringe verification filter and
 * Toutatis results for any other filter, then turns the exporter's error code into an error or
 * information message.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;

    /// <summary>
    /// The datalog results export presenter.
    /// </summary>
    public class DataLogResultsExportPresenter : DataLogResultsBasePresenter
    {
        /// <summary>
        /// The _exporter.
        /// </summary>
        private readonly IResultsExportManager _exporter;

        /// <summary>
        /// The _settings.
        /// </summary>
        private readonly SystemSettings _settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLogResultsExportPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <param name="resultsRepository">
        /// The results repository.
        /// </param>
        /// <param name="exporter">
        /// The exporter.
        /// </param>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <param name="instrument">
        /// The instrument.
        /// </param>
        /// <param name="syringeVerificationResultsRepository">
        /// The syringe Verification Results Repository.
        /// </param>
        public DataLogResultsExportPresenter(
            IDataLogResultsView view,
            IResultsRepository resultsRepository,
            IResultsExportManager exporter,
            SystemSettings settings,
            ToutatisInstrument instrument,
            ISyringeVerificationResultsRepository syringeVerificationResultsRepository)
            : base(view, resultsRepository, instrument, syringeVerificationResultsRepository)
        {
            _exporter = exporter;
            _settings = settings;
            // The exporter gets the temperature unit from the settings here, before any export can
            // run.
            _exporter.TemperatureUnit = _settings.TemperatureUnit;
        }

        /// <summary>
        /// The initialize presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            // These view properties are set before base.InitializePresentation because for syringe
            // filters the base fills the grid synchronously, during that call.
            View.GridType = DataLogResultsGridType.ExportData;
            View.Text = Resources.DataLogExportTitle;
            View.IsVirtualScreenIndicatorVisible = false;
            View.TemperatureUnit = _settings.TemperatureUnit;
            base.InitializePresentation();
        }

        /// <summary>
        /// The process button selected.
        /// </summary>
        /// <param name="buttonState">
        /// The button state.
        /// </param>

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            Func<Messages> setButtonResult;
            switch (buttonState)
            {
                case ButtonState.Export:
                    {
                                              
                        // All buttons are cleared first so that none is offered while the export
                        // is running.
                        View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                        // Fetches the filtered results inside the delegate, passing true to the
                        // repository where the base passes false when loading the grid.
                        setButtonResult = () =>
                        {
                            var result = new Messages();
                            ExportError error;
                            if (ResultsRepository.Filter.ResultType.Equals(ResultType.SyringeVerification))
                            {
                                //// SyringeTest export
                                var filterSyringeTestResults = SyringeVerificationResultsRepository.GetSyringeResultsByFilter(true);
                                error = _exporter.ExportCsv(filterSyringeTestResults);
                            }
                            else
                            {
                                //// Experiment/Cal export
                                var filteredResults = ResultsRepository.GetToutatisResultsAccordingFilter(true);
                                error = _exporter.ExportCsv(filteredResults);
                            }
                       
                            // Each listed error code fills exactly one of Error or Information; a
                            // code not listed here leaves both empty in the returned Messages.
                            switch (error)
                            {
                                case ExportError.FileAccess:
                                    result.Error = Resources.DataLogExportFileAccessError;
                                    break;
                                case ExportError.Serialization:
                                    result.Error = Resources.DataLogExportSerializationError;
                                    break;
                                case ExportError.NoError:
                                    result.Information = Resources.DataLogExportSuccessfull;
                                    break;
                            }
                            
                            return result;
                        };
                        // Passes the waiting message, the export delegate and a forward navigation
                        // to the DataLogMenu profile.
                        DoActionAndDisplayInfoAndErrorMessages(
                            Resources.DataLogExportWaitingMessage,
                            setButtonResult,
                            NavigationMode.Forward,
                            NavigationProfile.DataLogMenu);
                        break;
                    }

                // Back and any other button go to the base presenter, which drops them until
                // loading has finished.
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// The action button onState.
        /// </summary>
        protected override ButtonState ActionButonState
        {
            // Places Export in the action slot once results are loaded; pressing it reaches the
            // Export case of ProcessButtonSelected.
            get { return ButtonState.Export; }
        }

        /// <summary>
        /// The visibitity of the arrow keye
        /// </summary>
        protected override ButtonState ArrowButtonState
        {
            // Down is the only arrow offered once results are loaded.
            get { return ButtonState.Down; }
        }
    }
}
