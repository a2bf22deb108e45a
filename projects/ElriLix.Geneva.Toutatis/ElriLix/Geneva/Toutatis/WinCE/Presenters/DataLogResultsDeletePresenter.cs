/*
 * Turns the action button into a delete-by-filter flow. Pressing it blanks the buttons and shows a
 * yes/no box, and the answer callback either runs the deletion through the base class's message
 * helper or navigates back. The deletion uses the syringe-verification repository when the
 * filter's result type is VerifySyringe, and the results repository otherwise.
 */
using System;
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Usings

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    #endregion

    public class DataLogResultsDeletePresenter : DataLogResultsBasePresenter
    {
        #region Constructor

        public DataLogResultsDeletePresenter(IDataLogResultsView view, IResultsRepository resultsRepository, ToutatisInstrument instrument, ISyringeVerificationResultsRepository syringeVerificationResultsRepository)
            : base(view, resultsRepository, instrument, syringeVerificationResultsRepository)
        {
        }

        #endregion

        #region Overrides
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Button1Right:
                    // All three buttons are set to None so none stays active while the
                    // confirmation box is open.
                    View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                    View.ShowUserMessageBox(Resources.DataLogAskDeletionConfirmation, UserMessageBoxType.YesNo, ActionOnConfirmation);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        private void ActionOnConfirmation(ButtonState buttonState)
        {
            // Only EnterKey counts as a yes; any other answer leaves without deleting.
            if (buttonState == ButtonState.EnterKey)
            {
                // Action is passed as a delegate to the base helper, which goes back with the
                // DataLog profile afterwards.
                this.DoActionAndDisplayInfoAndErrorMessages(Resources.DatalogDeletionInProgress, this.Action, NavigationMode.Back, NavigationProfile.DataLog);
            }
            else
            {
                // The cancel path uses the DataLogDelete profile, not the DataLog profile used
                // after a deletion.
                this.OnNavigationRequested(NavigationMode.Back, NavigationProfile.DataLogDelete);
            }
        }

        protected virtual Messages Action()
        {
            Messages messages = new Messages();
            
            bool isActionInProgress;
            // The active filter picks which repository deletes, and each repository deletes by
            // that filter.
            if (ResultsRepository.Filter.ResultType.Equals(ResultType.SyringeVerification))
            {
                isActionInProgress = SyringeVerificationResultsRepository.DeleteSyringeResultsAccordingFilter();
            }
            else
            {
                isActionInProgress = ResultsRepository.DeleteToutatisResultsAccordingFilter();
            }

            // Exactly one of Information or Error is set: true from the repository gives the
            // completion text, false gives the error text.
            if (isActionInProgress)
            {
                messages.Information = Resources.DataLogDeletionCompleted;
            }
            else
            {
                messages.Error = Resources.DataLogDeletionError;
            }

            return messages;
        }
        #endregion

        #region Specialized Properties

        protected override void InitializePresentation()
        {
            View.GridType = DataLogResultsGridType.TextOnly;
            View.Text = Resources.DataLogDeleteTitle;
            View.IsVirtualScreenIndicatorVisible = false;
            base.InitializePresentation();
        }

        /// <summary>
        /// Button1Right is the button that ProcessButtonSelected intercepts to start the delete
        /// confirmation.
        /// </summary>
        protected override ButtonState ActionButonState
        {
            get { return ButtonState.Button1Right; }
        }

        protected override ButtonState ArrowButtonState
        {
            get { return ButtonState.PressureRight; }
        }
        #endregion
    }
}
