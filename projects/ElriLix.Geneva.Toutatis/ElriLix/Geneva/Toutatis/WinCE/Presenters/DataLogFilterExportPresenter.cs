/*
 * Extends the shared filter presenter. After the base setup, it configures the view from the
 * instrument model and the repository filter. When Process is pressed, it routes forward according
 * to the view's current result type.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class DataLogFilterExportPresenter : DataLogFilterBasePresenter
    {
        #region Constructors

        public DataLogFilterExportPresenter(IDataLogFilterView view, IResultsRepository resultsRepository, ToutatisInstrument instrument) : base(view, resultsRepository, instrument)
        {
        }

        #endregion

        #region Protected methods

        protected override void InitializePresentation()
        {
            // The shared setup runs first, so the assignments below are applied after it.
            base.InitializePresentation();

            View.Text = Resources.DataLogExportTitle;
            View.AddElectrodeCalibration = (Instrument.ModelParameters.InstrumentType != InstrumentType.KF);
            View.ResultType = ResultsRepository.Filter.ResultType;
        }

        protected override void UpdateButtonsState()
        {
            // This screen offers only these three buttons, and Process is the only one it handles
            // itself below.
            View.SetButtonsState(ButtonState.Back, ButtonState.Accept, ButtonState.Process);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            base.ProcessButtonSelected(buttonState);

            switch (buttonState)
            {
                case ButtonState.Process:
                    // The result type is read from the view at press time, so any change made on
                    // screen decides the route. Every type other than Process leads to the
                    // measurement choice.
                    OnNavigationRequested(NavigationMode.Forward, (View.ResultType == ResultType.SampleAnalysis) ? NavigationProfile.DataLogResultsExport : NavigationProfile.DataLogElectrodeCalibrationResultsExport );

                    break;                
            }
        }

        #endregion
    }
}
