using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Notifies the user interface of analysis state changes.
    /// </summary>
    public interface IAnalysisStateListener
    {
        /// <summary>Raised when the analysis state changes.</summary>
        event EventHandler<AnalysisStateChangedEventArgs> AnalysisStateChanged;

        /// <summary>Raised before the analysis state changes.</summary>
        event EventHandler AnalysisStateChanging;

        /// <summary>Raised when an auto-hide waiting box is required.</summary>
        event EventHandler<AutoHideWaitingBoxRequiredEventArgs> AutoHideWaitingBoxRequired;

        /// <summary>Tells whether the view of a state is still pending.</summary>
        Func<AnalysisState, bool> IsAnalysisStateChangedPendingCallback { set; }
    }
}
