/*
 * Sets up the shared data log filter screen for choosing which logged measurement results to
 * delete. After the base initialization runs, it sets the delete title, turns off the electrode
 * calibration option and preloads the result type from the repository's current filter. The screen
 * offers Back and Next. Each button is passed to the base class first; Next then opens the results
 * to delete, and Cancel leaves the screen for the Settings profile.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter class associated to DataLogFilterDeleteView.
    /// </summary>
    public class DataLogFilterDeletePresenter : DataLogFilterBasePresenter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">View associated to this presenter.</param>
        /// <param name="resultsRepository"><see cref="IResultsRepository"/> used to manage Measurement results.</param>
        /// <param name="instrument">The instrument selected.</param>
        public DataLogFilterDeletePresenter( IDataLogFilterView view, IResultsRepository resultsRepository, ToutatisInstrument instrument )
            : base( view, resultsRepository, instrument )
        {
        }

        /// <summary>
        /// Initialize the presention content with items from the providers.
        /// </summary>
        protected override void InitializePresentation()
        {
            // Common initialization
            base.InitializePresentation();

            // Title
            View.Text = Resources.DataLogDeleteTitle;

            // AddElectrodeCalibration
            View.AddElectrodeCalibration = false;

            // Result type property
            View.ResultType = ResultsRepository.Filter.ResultType;
        }

        /// <summary>
        /// Handle buttons state update.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // The same three buttons are set on every call, whatever the state of the filter.
            View.SetButtonsState( ButtonState.Back, ButtonState.UpDown, ButtonState.Next );
        }

        /// <summary>
        /// Function called when a button has been selected.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected( ButtonState buttonState )
        {
            // Call the base class
            base.ProcessButtonSelected( buttonState );

            // This runs after the base class has handled the same button, so Cancel's navigation
            // follows whatever the base does with it.
            switch( buttonState )
            {
                case ButtonState.Cancel:
                    // Cancel drops the delete filter and shows the current view of the Settings
                    // navigation profile instead of moving back or forward.
                    OnNavigationRequested( NavigationMode.DisplayCurrentView, NavigationProfile.Settings );
                    break;

                case ButtonState.Next:
                    // Next opens the results that the filter selects, for deletion.
                    OnNavigationRequested( NavigationMode.Forward, NavigationProfile.DataLogResultsDelete );
                    break;

                // Every other button, including Back, gets no handling here beyond the
                // base call above.
                default:
                    break;
            }
        }
    }
}
