/*
 * Loads the data log results that match the filter held by the results repository, shows them in
 * the view's grid, and turns the buttons on once loading has finished. For a syringe verification
 * filter the rows are fetched on the calling thread. For any other result type, a background
 * thread with below-normal priority fetches the Toutatis results and hands the grid and graph
 * updates to the view's synchronization context. Until loading ends, no button is shown and
 * presses are dropped. Derived presenters pick the arrow and action buttons through two abstract
 * properties.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Presenter class for the DataLog Results common part
    /// </summary>
    public abstract class DataLogResultsBasePresenter : Presenter<IDataLogResultsView>
    {
        /// <summary>
        /// The result repository
        /// </summary>
        protected readonly ISyringeVerificationResultsRepository SyringeVerificationResultsRepository;

        /// <summary>
        /// The ToutatisLightResults
        /// </summary>
        protected IEnumerable<ToutatisResult> ToutatisLightResults;

        /// <summary>
        /// The syringe test results to display in grid
        /// </summary>
        public IEnumerable<SyringeTestResults> SyringeTestResults;
        /// <summary>
        /// The syringe test result rows shown in the data log
        /// </summary>
        public IEnumerable<List<string>> results;
        /// <summary>
        /// Supplies the filter that decides which branch InitializePresentation takes, and the
        /// Toutatis results for filters that are not syringe verification.
        /// </summary>
        protected readonly IResultsRepository ResultsRepository;
        /// <summary>
        /// Set to true once results have been fetched; while it is false, UpdateButtonsState shows
        /// no buttons and ProcessButtonSelected ignores every press.
        /// </summary>
        private bool _dataLoaded;

        /// <summary>
        /// The button placed in the third slot once results exist; each derived presenter chooses
        /// it, for example Export in the export presenter.
        /// </summary>
        protected abstract ButtonState ActionButonState
        {
            get;
        }

        /// <summary>
        /// The visibitity of the arrow keye
        /// </summary>
        protected abstract ButtonState ArrowButtonState
        {
            get;
        }

        /// <summary>
        /// Keeps both repositories for InitializePresentation and for derived presenters; the view
        /// and instrument go to the base Presenter.
        /// </summary>
        protected DataLogResultsBasePresenter(IDataLogResultsView view, IResultsRepository resultsRepository, 
            ToutatisInstrument instrument, ISyringeVerificationResultsRepository syringeVerificationResultsRepository)
            : base(view, instrument)
        {
            SyringeVerificationResultsRepository = syringeVerificationResultsRepository;
            ResultsRepository = resultsRepository;
        }

        protected override void InitializePresentation()
        {

                Logger.Log(LoggerSeverity.Information, "NAV", "{0} - InitializePresentation", this);
            

            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.DataLog);

            // When we have Syrimg verification test Results.
            if (ResultsRepository.Filter.ResultType == ResultType.SyringeVerification)
            {
                // Syringe rows are fetched on the calling thread, so the grid is filled and the
                // buttons are set before InitializePresentation returns.
                results = SyringeVerificationResultsRepository.GetSyringeResultForDataLog(false);
                View.DataLogResult = results;
                View.Filter = ResultsRepository.Filter;
                View.DisplayGrid();
                _dataLoaded = true;
                UpdateButtonsState();  
            }
            else
            {
                // Toutatis results are fetched off the view's thread so the screen is not held
                // while the repository is queried.
                new Thread(() =>
                {
                    this.ToutatisLightResults = ResultsRepository.GetToutatisResultsAccordingFilter(false);

                    // Send blocks this thread until the view has shown the grid and graphs, so
                    // _dataLoaded is set only after they are on screen.
                    this.View.SynchronizationContext.Send(() =>
                    {
                        this.View.ToutatisResults = this.ToutatisLightResults;
                        this.View.Filter = this.ResultsRepository.Filter;
                        this.View.DisplayGrid();
                        this.View.CreateGraphs();
                    });

                    // The flag must be set before UpdateButtonsState, or that call would hide
                    // every button again.
                    this._dataLoaded = true;
                    this.UpdateButtonsState();
                })
                {
                    Name = "Datalog GetResults",
                    Priority = ThreadPriority.BelowNormal
                }.Start();
            }
        }

        protected override void UpdateButtonsState()
        {
            if (!_dataLoaded)
            {
                View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                return;
            }

            // The arrow and action buttons appear only when at least one Toutatis result was
            // loaded; a null or empty set leaves only Back.
            if (this.ToutatisLightResults != null && this.ToutatisLightResults.Any())
            {
                View.SetButtonsState(ButtonState.Back, ArrowButtonState, ActionButonState);
            }
            else
            {
                View.SetButtonsState(ButtonState.Back, ButtonState.None, ButtonState.None);
            }

            // For syringe verification filters, the checks below run after the one above and
            // override it, so the last SetButtonsState call decides what is shown.
            if (ResultsRepository.Filter.ResultType == ResultType.SyringeVerification)
            {
                if (this.SyringeTestResults != null && this.SyringeTestResults.Any())
                {
                    View.SetButtonsState(ButtonState.Back, ArrowButtonState, ActionButonState);
                }
                else
                {
                    View.SetButtonsState(ButtonState.Back, ButtonState.None, ButtonState.None);
                }
            }

            // The final choice for syringe filters rests on the rows loaded into results: any row
            // enables the arrow and action buttons, and none leaves only Back.
            if (ResultsRepository.Filter.ResultType == ResultType.SyringeVerification)
            {
                if (results != null && results.Any())
                {
                    View.SetButtonsState(ButtonState.Back, ArrowButtonState, ActionButonState);
                }
                else
                {
                    View.SetButtonsState(ButtonState.Back, ButtonState.None, ButtonState.None);
                }
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {            
            // Presses that come before results are loaded are ignored, so no navigation or action
            // runs against an empty grid.
            if (!_dataLoaded)
            {
                return;
            }
            base.ProcessButtonSelected(buttonState);
        } 




    }
}
