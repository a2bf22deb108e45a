/*
 * Drives the data-log filter screen for viewing stored results: it sets the title, whether
 * electrode calibration records can be picked, and the current record type from the repository's
 * filter, then offers only Next and Previous. Pressing Previous opens the results screen
 * that matches the chosen record type.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class DataLogFilterViewPresenter : DataLogFilterBasePresenter
    {

        /// <summary>
        /// Parameterized constructor (TDD)
        /// </summary>
        public DataLogFilterViewPresenter(IDataLogFilterView view, IResultsRepository resultsRepository, ToutatisInstrument instrument)
            : base (view, resultsRepository, instrument)
        {
        }

        /// <summary>
        /// Initialize the presenter.
        /// </summary>
        protected override void InitializePresentation()
        {
            base.InitializePresentation();
            View.Text = Properties.Resources.DataLogViewTitle;

            // Electrode calibration is offered on every instrument type except KF.
            View.AddElectrodeCalibration = Instrument.ModelParameters.InstrumentType != InstrumentType.KF;
            // The screen starts from the record type in the stored filter, not a default.
            View.ResultType = ResultsRepository.Filter.ResultType;
        }

        /// <summary>
        /// Updates the buttons on the view
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Hidden, ButtonState.NextEnabled, ButtonState.PreviousEnabled);
        }

        /// <summary>
        /// Occurs when button is pressed
        /// </summary>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // The base handling runs first, so its effect comes before the Back navigation below.
            base.ProcessButtonSelected(buttonState);
            switch (buttonState)
            {

                case ButtonState.PreviousEnabled:
                    // Uses the type now on the view: ElectrodeCalibration leads to
                    // DataLogElectrodeCalibrationView, any other type to DataLogResultsView.
                    OnNavigationRequested(NavigationMode.Forward, View.ResultType != ResultType.ElectrodeCalibration ? NavigationProfile.DataLogResultsView : NavigationProfile.DataLogElectrodeCalibrationView);
                    break;
                // Next and any other button get no extra handling here.
                default:
                    break;
            }
        }

    }

}
