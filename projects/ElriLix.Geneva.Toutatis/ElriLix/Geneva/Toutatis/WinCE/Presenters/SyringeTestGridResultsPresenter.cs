/*
 * Shows stored syringe test results in a grid and lets the user pick one. On start it loads the
 * results for the ids held by SyringeVerificationResultsDao and hands them to the view on the
 * view's synchronization context. It then sets the buttons. Picking a result stores its id in the
 * repository and navigates back to the verification choice, while home navigates back to the
 * application choice.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System.Collections.Generic;
    using Business.Processes;
    using ElriLix.Geneva.WinCE.Tools;
    using Data;
    using WinCE;
    using Views;

    #endregion

    /// <summary>Analysis Context Presenter for grid result view.</summary>
    public class SyringeTestGridResultsPresenter : Presenter<ISyringeTestResultsView>
    {
        #region Fields
        private ILogger _logger;
        private IEnumerable<SyringeTestResults> _syringeTestResult;
        private readonly ISyringeVerificationResultsRepository _verificationResultsRepository;
        #endregion

        public SyringeTestGridResultsPresenter(RunContext context, ILogger logger,
            SystemSettings settings, ToutatisInstrument instrument, ISyringeTestResultsView view,
            ISyringeVerificationResultsRepository syringeVerificationResultsRepository)
            : base(view, instrument)
        {
            _logger = logger;
            _verificationResultsRepository = syringeVerificationResultsRepository;
        }

        /// <summary>Initializes the presentation.</summary>
        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.Verification);

            // Allow user to stop test through main menu
            HomeButtonState = true;

            _syringeTestResult = _verificationResultsRepository.LoadResult(SyringeVerificationResultsDao.ResultIds);
            // SynchronizationContext.Send runs the delegate synchronously on the view's context,
            // so the grid is loaded before the buttons are set.
            View.SynchronizationContext.Send(
                delegate
                {
                    View.SyringeTestResults = _syringeTestResult;
                    View.LoadGridDetails();
                });

            UpdateButtonsState();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.HomeAllowed, ButtonState.Down, ButtonState.TitrationNewResult);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.HomeAllowed:
                    OnNavigationRequested(NavigationMode.Backward, NavigationProfile.ToApplicationChoice);
                    break;
                case ButtonState.Ok:
                case ButtonState.TitrationNewResult:
                    // Ok and TitrationNewResult act alike; the selected id is written to the
                    // repository before navigation is requested.
                    _verificationResultsRepository.SelectedResultId = View.SelectedResultId;
                    OnNavigationRequested(NavigationMode.Backward, NavigationProfile.CalibrationToVerificationChoice);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
