/*
 * Event data carrying the AnalysisState reached by a change; the value is set once by the
 * constructor and is read-only outside it.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;

    public class AnalysisStateChangedEventArgs : EventArgs
    {
        public AnalysisStateChangedEventArgs(AnalysisState analysisState)
        {
            AnalysisState = analysisState;
        }

        public AnalysisState AnalysisState { get; private set; }
    }
}
