using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Asks the user interface to show the view of an analysis state.
    /// </summary>
    public interface IViewNavigator
    {
        /// <summary>Shows the view of the worker's state; false when the worker has none.</summary>
        bool ChangeView(OperationWorker worker);

        /// <summary>Shows the view of an analysis state.</summary>
        void ChangeView(AnalysisState analysisState);

        /// <summary>Shows a waiting box that hides itself.</summary>
        void ShowAutoHideWaitingBox(string waitingMessage);

        /// <summary>Whether the view of this state is still to be shown.</summary>
        bool IsViewChangePending(AnalysisState analysisState);

        /// <summary>Clears the navigation buttons before a state change.</summary>
        void ClearNavigationButtons();
    }
}
