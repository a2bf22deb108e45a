/*
 * Drives the run screen while the current analysis operation is a message step. The constructor
 * requires the sequencer's current worker to be an IMessageWorker. InitializePresentation fills
 * the view and registers UpdateHandler with that worker, which shows each incoming message to the
 * user and forwards it over the communication manager. Button presses and the SkipApp external
 * command are turned into skip, stop or stirrer-speed requests on the sequencer and worker.
 */
#region

using System;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunMessagePresenter : SequencablePresenter<IRunActionView>
    {
        #region

        private readonly RunContext _context;
        private readonly IMessageWorker _methodWorker;

        #endregion

        public RunMessagePresenter(IRunActionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _context = context;

            if (context.AnalysisSequencer.CurrentOperationWorker == null)
            {
                throw new InvalidOperationException("Current Operation Worker is a null reference");
            }

            // The as cast yields null for any other worker type, which is rejected just below with
            // ArgumentException.
            _methodWorker = context.AnalysisSequencer.CurrentOperationWorker as IMessageWorker;

            if (_methodWorker == null)
            {
                throw new ArgumentException("The method worker is not of expected 'IMessageWorker' type.");
            }
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = false;
            View.ProgressMessage = Resources.ApplicationAnalysisInProgress;

            SetRunformations(_context);

            // When a final result already exists, the screen shows the next replicate number. With
            // 3 replicates it shows 4, and with none the count is treated as 1, so it shows 2.
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                var count = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (count == 0)
                {
                    count = 1;
                }
                View.ReplicateNumber = count + 1;
            }
            View.ResultBoxVisible = false;
            View.AdditionalInformationVisible = false;

            // The stirring speed is read before registering, so the view shows the worker's
            // current value from the start.
            View.StirringSpeedPercent = _methodWorker.StirrerSpeed;
            View.StirringVisible = true;
            // From here on, the worker calls UpdateHandler for each message.
            _methodWorker.RegisterForUpdate(UpdateHandler);
        }

        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();
            View.DeleteBoxItems();
        }

        private void UpdateHandler(string message)
        {
            // Send blocks until the message box call has run on the UI thread, so the message goes
            // to the communication manager only afterwards. The box's answer is handled like any
            // button press.
            View.SynchronizationContext.Send(() =>
            {
                View.ShowUserMessageBox(message, UserMessageBoxType.Ok, ProcessButtonSelected);
            });

            Instrument.CommunicationManager.SendMessage(message);
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.UpDown, ButtonState.Skip);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Skip:
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;
                case ButtonState.Stop:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;
                case ButtonState.StirringDown:
                case ButtonState.StirringUp:
                    // Each press changes the speed by one step, up or down, and the view shows the
                    // value the worker returns.
                    View.StirringSpeedPercent = _methodWorker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.SkipApp:
                    // A remote SkipApp is handled exactly like the Skip button and is reported as
                    // handled.
                    ProcessButtonSelected(ButtonState.Skip);
                    return true;

                default:
                    return base.ProcessExternalCommand(command);
            }
        }
    }
}
