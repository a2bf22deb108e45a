/*
 * Base presenter for the data-log filter screen. It shows the filter held by the results
 * repository and writes the user's choices back into it. The repository's Filter is shared state:
 * it supplies the values the view shows when the screen opens, and it takes the edited values when
 * Left or Right is pressed. Any other button goes to the generic presenter handling.
 */
using System.Diagnostics;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {
    public abstract class DataLogFilterBasePresenter : Presenter<IDataLogFilterView> {
        protected readonly IResultsRepository ResultsRepository;

        protected DataLogFilterBasePresenter(IDataLogFilterView view, IResultsRepository resultsRepository, ToutatisInstrument instrument)
            : base(view, instrument) {
            ResultsRepository = resultsRepository;
        }

        protected override void InitializePresentation() {
            Logger.Log(Geneva.WinCE.Tools.LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            // The name lists are loaded before the selections are set, so each selected
            // application or operator is applied after the list it belongs to.
            View.ApplicationNamesToDisplay = ResultsRepository.ApplicationNames;
            View.OperatorNamesToDisplay = ResultsRepository.UserNames;
            View.ResultType = ResultsRepository.Filter.ResultType;
            View.ApplicationSelected = ResultsRepository.Filter.ApplicationName;
            View.DateFilterType = ResultsRepository.Filter.DateFilterType;
            View.OperatorSelected = ResultsRepository.Filter.OperatorName;
            View.SetTitleIcon(TitleIcon.DataLog);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState) {
            switch (buttonState) {
                case ButtonState.Left:
                case ButtonState.Right:
                    // Left and Right both copy all four view values into the shared filter before
                    // the cache check, so the check runs against the new filter.
                    ResultsRepository.Filter.ResultType = View.ResultType;
                    ResultsRepository.Filter.ApplicationName = View.ApplicationSelected;
                    ResultsRepository.Filter.DateFilterType = View.DateFilterType;
                    ResultsRepository.Filter.OperatorName = View.OperatorSelected;
                    // Neither Left nor Right reaches the base handler. When the data are not in
                    // the cache, a wait message that hides itself is shown and the method returns
                    // at once.
                    if (!ResultsRepository.AreDataInCache(false)) {
                        View.ShowAutoHideWaitingMessageBox(Properties.Resources.DataLogViewWaitMsg);
                        return;
                    }
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
