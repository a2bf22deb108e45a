/*
 * Presents the filtered electrode calibration records from the data log, either as the table
 * screen or as one curve screen per record, and sends the active screen to the instrument printer.
 * The shared results repository supplies the filter values printed as headings, and the base
 * presenter supplies the records, descriptions and screen index. The arrow button set decides
 * whether a print key is offered at all.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// The Electrode Calibration Presenter.
    /// </summary>
    public class DataLogElectrodeCalibrationsPresenter : DataLogElectrodeCalibrationResultsBasePresenter
    {
        #region Private fields
        /// <summary>
        /// Kept so the print handler can read the current date and operator filter from the same
        /// repository the base presenter uses.
        /// </summary>
        readonly IResultsRepository _resultRepository;
        readonly ToutatisPrinter _printer;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLogElectrodeCalibrationsPresenter" /> class.
        /// </summary>
        /// <param name="view">The view to use.</param>
        /// <param name="resultsRepository">The results repository to use.</param>
        /// <param name="probeConnector">The probe connector to use.</param>
        /// <param name="instrument">The instrument to use.</param>
        public DataLogElectrodeCalibrationsPresenter(IDataLogElectrodeCalibrationsView view, IResultsRepository resultsRepository,
            ISmartProbeConnector probeConnector, ToutatisInstrument instrument)
            : base(view, resultsRepository, probeConnector, instrument)
        {
            // The base constructor receives the same repository; this copy only serves the print
            // headings.
            _resultRepository = resultsRepository;
            _printer = instrument.Printer;
        }

        #endregion

        protected override void InitializePresentation()
        {
            // Grid type and title are set before the base initialisation so that it builds its
            // screens for calibrations.
            View.GridType = DataLogResultsGridType.Calibration;
            View.Text = (Properties.Resources.DataLogViewTitle);
            base.InitializePresentation();
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Print:

                    // These are the filter strings used to generate data/time (will call anything All if user didn't specify it)
                    string filterOne = _resultRepository.Filter.DateFilterType.GetDescription();

                    // An empty operator name prints as the localized "All" text; only an exact
                    // empty string is replaced, so any other value is printed as it is.
                    string filterTwo = (_resultRepository.Filter.OperatorName == string.Empty) ? Properties.Resources.All : _resultRepository.Filter.OperatorName;

                    // Screen 0 is the calibration table and prints every filtered calibration; any
                    // higher index is a curve screen.
                    if (View.ActiveScreen == 0)
                    {
                        _printer.PrintElectrodeCalibrations(FilteredCalibration, ElectrodeDescription, filterOne, filterTwo);

                    }
                    else
                    {
                        List<double> timeList = new List<double>();
                        List<double> valueList = new List<double>();
                        // The screen index is handed to the view to choose which curve's points
                        // and labels fill the two lists.
                        int selected = View.ActiveScreen;

                        string plotTitle, xAxisLabel, yAxisLabel;

                        // Get list data
                        View.GetCurveData(timeList, valueList, selected, out plotTitle,
                            out xAxisLabel, out yAxisLabel);

                        //Printing the list data in graph form
                        _printer.PrintGraph(timeList, valueList, plotTitle, xAxisLabel, yAxisLabel,
                            string.Empty/* unit */, filterOne, filterTwo, 0/* time WL */, 0/* concentration*/, false /* detailed calib*/);
                    }

                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override ButtonState ActionButonState
        {
            get
            {
                // No action button on this screen; only the arrow row carries keys.
                return ButtonState.None;
            }
        }

        protected override ButtonState ArrowButtonState
        {
            get
            {
                // With zero records only the arrows are shown, so Print can be pressed only when
                // there is data; for example NRecords = 3 gives LeftRightPrint.
                if (NRecords <= 0)
                {
                    return ButtonState.LeftRightArrows;
                }
                else
                {
                    return ButtonState.LeftRightPrint;
                }
            }
        }
    }
}
