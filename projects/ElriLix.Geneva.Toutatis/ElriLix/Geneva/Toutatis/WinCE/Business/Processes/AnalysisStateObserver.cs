/*
 * Turns navigation requests into events for listeners. Both ChangeView overloads raise
 * AnalysisStateChanged with the requested state, ClearNavigationButtons raises
 * AnalysisStateChanging, and ShowAutoHideWaitingBox raises AutoHideWaitingBoxRequired carrying the
 * message. Each raise copies the event to a local before the null test, so a listener removed
 * between the test and the call does not cause a null call. IsViewChangePending forwards the
 * question to a callback set from outside and answers false while none is set.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public sealed class AnalysisStateObserver : IAnalysisStateListener, IViewNavigator
    {
        /// <summary>
        /// Passed to every log call as the source name.
        /// </summary>
        private const string ClassName = "AnalysisStateOberver";
        private readonly ILogger _logger;

        #region Constructor

        public AnalysisStateObserver(ILogger logger)
        {
            _logger = logger;
            logger.Log(LoggerSeverity.Information, "CTOR", ClassName);
        }

        #endregion Constructor

        #region Public Objects

        public event EventHandler<AnalysisStateChangedEventArgs> AnalysisStateChanged;
        public event EventHandler AnalysisStateChanging;
        public event EventHandler<AutoHideWaitingBoxRequiredEventArgs> AutoHideWaitingBoxRequired;

        #endregion Public Objects

        #region Public Properties

        /// <summary>
        /// The getter is private, so only IsViewChangePending reads the callback; the owner only
        /// assigns it.
        /// </summary>
        public Func<AnalysisState, bool> IsAnalysisStateChangedPendingCallback { private get; set; }

        #endregion Public Properties

        #region Public Methods

        public bool ChangeView(OperationWorker worker)
        {
            AnalysisState state = worker.State;
            // None means there is no view to show: a worker in state None gets false back and no
            // event is raised.
            bool viewUpdated = state != AnalysisState.None;

            _logger.Log(LoggerSeverity.Debug, "NAV", "{0}.ChangeView: worker={1}, analysis state={2}, raise WorkerStateChanged event={3}", ClassName, worker, state, viewUpdated);

            if (viewUpdated)
            {
                OnWorkerStateChanged(state);
            }

            return viewUpdated;
        }

        public void ChangeView(AnalysisState analysisState)
        {
            _logger.Log(LoggerSeverity.Debug, "NAV", "{0}.ChangeView: analysis state={1}", ClassName, analysisState);

            OnWorkerStateChanged(analysisState);
        }

        public void ShowAutoHideWaitingBox(string waitingMessage)
        {
            var eventHandler = AutoHideWaitingBoxRequired;
            if (eventHandler != null)
            {
                eventHandler(this, new AutoHideWaitingBoxRequiredEventArgs(waitingMessage));
            }
        }

        public bool IsViewChangePending(AnalysisState analysisState)
        {
            return IsAnalysisStateChangedPendingCallback != null && IsAnalysisStateChangedPendingCallback(analysisState);
        }

        public void ClearNavigationButtons()
        {
            var eventHandler = AnalysisStateChanging;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Shared by both ChangeView overloads; with no subscribers the state change is dropped
        /// silently.
        /// </summary>
        private void OnWorkerStateChanged(AnalysisState analysisState)
        {
            EventHandler<AnalysisStateChangedEventArgs> analysisStateChangedEventHandler = AnalysisStateChanged;
            if (analysisStateChangedEventHandler != null)
            {
                analysisStateChangedEventHandler(this, new AnalysisStateChangedEventArgs(analysisState));
            }
        }

        #endregion Private Methods
    }
}
