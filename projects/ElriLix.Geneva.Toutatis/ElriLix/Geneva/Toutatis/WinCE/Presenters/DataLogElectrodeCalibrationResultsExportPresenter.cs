/*
 * Export variant of the calibration data log. It sets the export grid and title, and when the
 * right button is pressed it writes the calibrations currently listed for the selected probe to
 * CSV. The export runs inside DoActionAndDisplayInfoAndErrorMessages behind a waiting message. The
 * returned ExportError is turned into an error or information message, and navigation then moves
 * forward in the data log profile. Any other button goes to the base handling.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Linq;
    using Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;

    public class DataLogElectrodeCalibrationResultsExportPresenter : DataLogElectrodeCalibrationResultsBasePresenter
    {
        private readonly IResultsExportManager _exporter;

        public DataLogElectrodeCalibrationResultsExportPresenter(IDataLogElectrodeCalibrationsView view, IResultsRepository resultsRepository, IResultsExportManager exporter, SystemSettings settings, ToutatisInstrument instrument, ISmartProbeConnector probeConnector)
            : base(view, resultsRepository, probeConnector, instrument)
        {
            this._exporter = exporter;
            // The exporter's temperature unit is copied from the settings once, at construction.
            this._exporter.TemperatureUnit = settings.TemperatureUnit;
        }

        protected override ButtonState ActionButonState
        {
            get { return ButtonState.ButtonRight; }
        }

        protected override ButtonState ArrowButtonState
        {
            get { return ButtonState.ArrowRightGreen; }
        }

        protected override void InitializePresentation()
        {
            // Grid type and title are set before the base call, which displays the grid and loads
            // the first probe.
            this.View.GridType = DataLogResultsGridType.Export;
            this.View.Text = Properties.Resources.DataLogExportTitle;
            base.InitializePresentation();
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.ButtonRight:
                    // Hides all buttons while the export runs.
                    this.View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);

                    this.DoActionAndDisplayInfoAndErrorMessages(
                        Properties.Resources.DataLogExportWaitingMessage,
                        () =>
                        {
                            var messages = new Messages();
                            // Looks up the probe again from the view's current index, the same
                            // index GetCalibrationHistory used to fill FilteredCalibration.
                            this.ElectrodeDescription = this.SmartProbeConnector.ElementAt(this.View.ElectrodeSelectedIndex);

                            // Exports FilteredCalibration, i.e. the rows the grid shows. With no
                            // date filter that is the full history in reverse order.
                            var exportError = this._exporter.ExportCsv(this.FilteredCalibration, ElectrodeDescription.Name);
                            // An ExportError value without a case leaves both messages unset.
                            switch (exportError)
                            {
                                case ExportError.FileAccess:
                                    messages.Error = Properties.Resources.DataLogExportFileAccessError;
                                    break;
                                case ExportError.Serialization:
                                    messages.Error = Properties.Resources.DataLogExportSerializationError;
                                    break;
                                case ExportError.NoError:
                                    messages.Information = Properties.Resources.DataLogExportSuccessfull;
                                    break;
                            }

                            return messages;
                        },
                        NavigationMode.Forward, NavigationProfile.DataLog);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
