/*
 * Presents a running leveling step of an analysis. The constructor takes the sequencer's current
 * operation worker, which must be an ILevelingWorker, and subscribes to its time updates.
 * InitializePresentation builds two box items: the method name, and a placeholder that
 * UpdateHandler refills with each reported TimeSpan. Cancel and Skip are forwarded to the
 * sequencer's stop and skip of the current operation.
 */
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunLevelingPresenter : SequencablePresenter<IRunActionView>
    {
        private const string ClassName = "RunLevelingPresenter";
        private readonly RunContext _context;
        private readonly ILevelingWorker _worker;
 
        public RunLevelingPresenter(IRunActionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            Logger.Log(LoggerSeverity.Debug, ClassName, "CTOR");
            _context = context;

            // Both checks fail fast with InvalidOperationException, so the presenter is never
            // built around a missing or wrong worker; the null check comes first to give a
            // distinct message, since the as cast below would also yield null.
            if (context.AnalysisSequencer.CurrentOperationWorker == null)
                throw new System.InvalidOperationException(
                    "Context's Current Operation Worker is a null reference");
            _worker = context.AnalysisSequencer.CurrentOperationWorker as ILevelingWorker;
            if(_worker == null)
                throw new System.InvalidOperationException(
                    "Context's Current Operation Worker is not of type ILevelingWorker");
            _worker.RegisterForUpdate(UpdateHandler);

            // Compute the replicate number 
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                // This is only set when a final result exists; otherwise ReplicateNumber keeps the
                // view's existing value. Zero replicates count as one, so the shown number is at
                // least 2: 0 or 1 replicates give 2, and 3 give 4.
                var numOfReplicate = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                // We could have 0 replicate but we must take into account the fact that we can paused,
                // in this case, we must increment the Replicate Number
                if(numOfReplicate == 0)
                {
                    numOfReplicate = 1;
                }
                View.ReplicateNumber = numOfReplicate + 1;
            }
        }

        void UpdateHandler(System.TimeSpan  timeSpan)
        {
            // Send blocks the worker's calling thread until the view has run the update on its own
            // synchronization context; index 1 is the placeholder box created in
            // InitializePresentation.
            View.SynchronizationContext.Send(() => View.UpdateBoxItem(1, timeSpan));
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", ClassName);
            HomeButtonState = false;
            View.ProgressMessage = Resources.ApplicationAnalysisInProgress;
            SetRunformations(_context);

            View.CreateBoxItem(0, _worker.MethodName, null);
            // A single space keeps box 1 present until the first time update replaces its content.
            View.CreateBoxItem(1, " ", null);

            View.AdditionalInformationLine1 = _worker.PumpName;
            View.AdditionalInformationLine2 = string.Empty;
            View.AdditionalInformationLine3 = string.Empty;
        }

        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();
            View.DeleteBoxItems();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.Skip);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;
                case ButtonState.Skip:
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;
                // Ok is swallowed here rather than passed to the base handler.
                case ButtonState.Ok:
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
