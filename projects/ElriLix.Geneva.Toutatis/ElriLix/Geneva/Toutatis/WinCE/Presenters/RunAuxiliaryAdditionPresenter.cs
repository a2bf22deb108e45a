/*
 * Shows the progress screen for an auxiliary addition step of a run. It reads the method name,
 * auxiliary name, duration, pump name and stirrer speed from the sequencer's current operation
 * worker. The constructor requires that worker to implement IAuxiliaryAdditionWorker.
 * InitializePresentation builds three box items keyed by RunActionViewControlId and registers
 * UpdateHandler, so the worker can push remaining time into the Duration box. The buttons stop or
 * skip the operation through the sequencer, or change the stirrer speed through the worker.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunAuxiliaryAdditionPresenter : SequencablePresenter<IRunActionView>
    {
        /// <summary>
        /// Identifiers of the boxes of the run action view.
        /// </summary>
        private enum RunActionViewControlId
        {
            RunName,
            Rinse,
            Duration
        }

        private readonly RunContext _context;
        private readonly IAuxiliaryAdditionWorker _methodWorker;

        public RunAuxiliaryAdditionPresenter(IRunActionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // A null context throws here, but only after the base constructor call, which reads
            // context.AnalysisSequencer.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _context = context;

            if (context.AnalysisSequencer.CurrentOperationWorker == null)
            {
                throw new InvalidOperationException("Current Operation Worker is a null reference");
            }

            // The worker type is checked once, so every later member access can rely on
            // _methodWorker being set.
            _methodWorker = context.AnalysisSequencer.CurrentOperationWorker as IAuxiliaryAdditionWorker;

            if (_methodWorker == null)
            {
                throw new ArgumentException("The method worker is not of expected 'IAuxiliaryAdditionWorker' type.");
            }
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            // Disable HomeButton
            HomeButtonState = false;

            // Progress bar
            View.ProgressMessage = Resources.ApplicationAnalysisInProgress;

            SetRunformations(_context);

            // When a final result exists, the number shown is replicates plus one, with zero
            // counted as one. Zero or one replicate shows 2, and three show 4.
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                int nbReplicate = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (nbReplicate == 0)
                {
                    nbReplicate = 1;
                }
                ((IRunMethodBaseView)View).ReplicateNumber = nbReplicate + 1;
            }

            // The enum values are cast to int and used as box ids, so UpdateHandler must use the
            // same Duration id to reach the right box.
            View.CreateBoxItem((int)RunActionViewControlId.RunName, _methodWorker.MethodName, string.Empty);
            View.CreateBoxItem((int)RunActionViewControlId.Rinse, _methodWorker.AuxiliaryName, string.Empty);
            // The method time is cut down to whole seconds for the initial duration.
            View.CreateBoxItem((int)RunActionViewControlId.Duration, new TimeSpan(0, 0, (int)_methodWorker.Method.Time.ToSeconds()));

            View.AdditionalInformationLine1 = _methodWorker.PumpName;
            View.AdditionalInformationLine2 = string.Empty;
            View.AdditionalInformationLine3 = string.Empty;
            View.StirringSpeedPercent = ((Method)_methodWorker.Method).StirrerSpeed;

            View.StirringVisible = true;

            // From here on the worker calls UpdateHandler with each new time, possibly from a
            // thread other than the UI thread.
            _methodWorker.RegisterForUpdate(UpdateHandler);
        }

        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();
            // The boxes are deleted when the screen ends, so the next InitializePresentation can
            // create the same ids again.
            View.DeleteBoxItems();
        }

        private void UpdateHandler(TimeSpan timeSpan)
        {
            // Send runs the update on the view's thread and blocks the worker's caller until it is
            // done.
            View.SynchronizationContext.Send(() => View.UpdateBoxItem((int)RunActionViewControlId.Duration, timeSpan));
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.UpDown, ButtonState.Skip);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0",
        Justification="Internal framework behavior")]
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;

                // Abort is consumed here with no action, so it never reaches the base handling.
                case ButtonState.Abort:
                    break;

                case ButtonState.Skip:
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;

                case ButtonState.StirringUp:
                case ButtonState.StirringDown:
                    // The worker applies a step of plus or minus one and returns the resulting
                    // speed, which the view then shows.
                    View.StirringSpeedPercent = _methodWorker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
