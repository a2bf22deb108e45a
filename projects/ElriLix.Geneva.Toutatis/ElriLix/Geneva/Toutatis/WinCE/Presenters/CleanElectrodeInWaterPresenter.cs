/*
 * Runs the tap-water cleaning step by filling in the hooks of the acid-cleaning presenter it
 * derives from. DisplayAdditionalInformation shows the tap-water instruction. InitialAction starts
 * stirring and sets the loop period. RepetitiveAction does nothing on each pass. FinalAction stops
 * stirring and then asks the user whether to go on. The answer decides the navigation: Ok moves to
 * the next view and anything else moves to the previous one.
 */
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// CleanElectrodeInWaterPresenter class.
    /// </summary>
    public class CleanElectrodeInWaterPresenter : CleanElectrodeInAcidPresenter
    {
        /// <summary>
        /// Loop period in milliseconds that InitialAction assigns to DurationStep.
        /// </summary>
        private const int StepTime = 300;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">View associated to this presenter.</param>
        /// <param name="cleaningElectrodeArguments">Arguments of the electrode cleaning.</param>
        /// <param name="settingsProvider">Provider of the system settings.</param>
        /// <param name="instrument">The instrument selected.</param>
        public CleanElectrodeInWaterPresenter( ICleanElectrodeView view, CleaningElectrodeData cleaningElectrodeArguments, ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument )
            : base( view, cleaningElectrodeArguments, settingsProvider, instrument )
        {
        }

        #region Abstract Methods implementation

        /// <summary>
        /// Display the additional text and information about the cleaning step.
        /// </summary>
        protected override void DisplayAdditionalInformation()
        {
            // Only the instruction line changes for this step, and it uses the tap-water text.
            View.AdditionalInformationLine = Resources.CleanPtPtInTap;
        }

        /// <summary>
        /// What to do in the initial phase before the magneto mixer start working.
        /// </summary>
        protected override void InitialAction()
        {
            // Stirring starts before the loop period is set, and it is stopped again only in
            // FinalAction.
            StartStirring();

            // Duration loop in Milliseconds
            DurationStep = StepTime;
        }

        /// <summary>
        /// Nothing is done on each repetition of the cleaning step.
        /// </summary>
        protected override void RepetitiveAction()
        {
        }

        /// <summary>
        /// What to do in the final phase after the magneto mixer stop working.
        /// </summary>
        protected override void FinalAction()
        {
            // Stirring is stopped before the message box opens, so the mixer is not running while
            // the step waits for the user's answer.
            StopStirring();
            // The message is built before switching to the view's context, so the closure captures
            // text that is already finished.
            string message = string.Format( CultureInfo.CurrentCulture, Resources.CleanPtPtDone );

            // Open Message box from user thread
            View.SynchronizationContext.Send( () =>
                {
                    // The stirring and information block is hidden first, so that the message box
                    // replaces the progress display.
                    View.HideInformationAndStirringBlock();
                    View.ShowUserMessageBox( message, UserMessageBoxType.SingleInformation, state =>
                        {
                            // If the user presses Ok, the next view is shown. Any other button
                            // state returns to the previous view.
                            OnNavigationRequested( state == ButtonState.Ok ? NavigationMode.DisplayNextView : NavigationMode.DisplayPreviousView );
                        } );
                } );
        }

        #endregion
    }
}
