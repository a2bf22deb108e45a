/*
 * Drives the run screen while the current analysis operation adds an excess of back-titrant,
 * either manually by the user or automatically. The constructor takes the sequencer's current
 * operation worker and requires it to be an IExcessTitrantAdditionWorker. InitializePresentation
 * fills the run information and subscribes to the worker's messaging and volume events;
 * TerminatePresentation removes both subscriptions. Messaging events are sent synchronously to the
 * UI thread, where they open or close message boxes. Volume events are posted asynchronously and
 * show the dispensed volume. Stop asks the sequencer to stop the current operation, and an
 * external TitrantAdditionFinished command closes the open dialog.
 */
using System;
using System.Globalization;
using System.Linq;

using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter providing Run excess titrant addition view features.
    /// </summary>
    public class RunExcessTitrantAdditionPresenter : SequencablePresenter<IRunActionView>
    {
        /// <summary>
        /// Supplies the run's sequencer, results and application. The application's titrant list is
        /// searched for the automatic back-titrant.
        /// </summary>
        private readonly RunContext _context;
        /// <summary>
        /// Captured once at construction, so a later change of the sequencer's current worker is
        /// not followed by this presenter.
        /// </summary>
        private readonly IExcessTitrantAdditionWorker _worker;
        /// <summary>
        /// A single instance is reused for every update. It is written on the event thread and read
        /// later in the posted UI delegate. The label therefore shows whatever value the instance
        /// holds when that delegate runs.
        /// </summary>
        private readonly Volume _volume = new Volume(0, VolumeUnit.mL);

        /// <summary>
        /// Initializes a new instance of the <see cref="RunExcessTitrantAdditionPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="context">The run context.</param>
        /// <param name="instrument">The instrument.</param>
        public RunExcessTitrantAdditionPresenter(IRunActionView view, RunContext context, ToutatisInstrument instrument)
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

            // The cast returns null for any other worker type, which makes the check below throw
            // ArgumentException.
            _worker = context.AnalysisSequencer.CurrentOperationWorker as IExcessTitrantAdditionWorker;
            if (_worker == null)
            {
                throw new ArgumentException("The method worker is not of expected 'IExcessTitrantAdditionWorker' type.");
            }
        }

        #region Protected members

        /// <summary>
        /// Raised by the worker, not on the UI thread. Null arguments, or a titration method that
        /// is not an AnalysisTitrationMethod, are ignored silently.
        /// </summary>
        private void ExcessTitrantAdditionMessagingHandler(object sender, ExcessTitrantAdditionMessagingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var method = _worker.TitrationMethod as AnalysisTitrationMethod;
            if (method == null)
            {
                return;
            }
            
            // Send blocks the raising thread until the UI has handled the message. The worker
            // therefore does not continue before the box has been shown or hidden.
            View.SynchronizationContext.Send(new Action(() =>
                {
                    // Handle UI
                    switch (e.AdditionMessage)
                    {
                        case ExcessTitrantAdditionMessage.Manual:

                            var manualTitrant = method.BackTitration.ManualTitrant;
                            // Built with the invariant culture as solution name, concentration
                            // value and unit description, separated by single spaces.
                            string titrantName = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", manualTitrant.SolutionName, manualTitrant.NominalConcentration.Value, EnumHelper.GetDescription(manualTitrant.NominalConcentration.Unit));
                            string message = string.Format(CultureInfo.CurrentCulture, Properties.Resources.RunAnalysisAddManuallyBackTitrant,
                                    method.BackTitration.ExcessVolume.Value, method.BackTitration.ExcessVolume.Unit, titrantName);

                            // Closing this box with any button sets ExcessTitrantAdditionEnded,
                            // which tells the worker that the manual addition is done. The same
                            // text is also sent through the communication manager.
                            View.ShowUserMessageBox(message, UserMessageBoxType.Info, (ButtonState state) => { _worker.ExcessTitrantAdditionEnded = true; });
                            Instrument.CommunicationManager.SendMessage(message);

                            break;
                        case ExcessTitrantAdditionMessage.AutomaticStart:

                            // First throws InvalidOperationException if no titrant of the
                            // application has the usage id named as the automatic back-titrant.
                            var autoTitrant = _context.Application.Titrants.First(titrant => titrant.UsageId == method.BackTitration.AutomaticTitrant);

                            // Auto
                            View.ShowUserMessageBox(
                                string.Format(CultureInfo.CurrentCulture, Properties.Resources.RunAnalysisAddAutoBackTitrant, method.BackTitration.ExcessVolume.Value, method.BackTitration.ExcessVolume.Unit, DataHelper.GetTitrantShortInformation(autoTitrant)),
                                UserMessageBoxType.Warning,
                                ProcessButtonSelected);

                            // While this is on, VolumeUpdatedHandler receives each dispensed
                            // volume and shows it on the first information line.
                            _worker.NotifyOnVolumeUpdate = true;    // trigger an event on every addition

                            break;
                        case ExcessTitrantAdditionMessage.AutoAdditionWaitingForReaction:

                            // Addition complete, waiting for analysis results
                            View.ShowUserMessageBox(Properties.Resources.RunAnalysisBackTitrantFill, UserMessageBoxType.Warning, ProcessButtonSelected);
                            // Clears the last volume shown during the automatic addition.
                            View.AdditionalInformationLine1 = string.Empty;

                            _worker.NotifyOnVolumeUpdate = false;   // stop notification, addition is over
                            
                            break;

                        case ExcessTitrantAdditionMessage.AdditionEnding:

                            // Closes whichever box the earlier messages opened.
                            View.HideUserMessageBox();

                            break;

                        default:
                            break;
                    }
                })
            );
        }

        /// <summary>
        /// Called on the worker's side for each addition while NotifyOnVolumeUpdate is set. Post
        /// returns at once, so the worker is not held up by the display.
        /// </summary>
        private void VolumeUpdatedHandler(object sender, VolumeUpdatedEventArgs args)
        {
            _volume.Value = args.Volume; // ready to be displayed in STA thread

            View.SynchronizationContext.Post(new Action(() =>
                {
                    View.AdditionalInformationLine1 = _volume.ToString();
                })
            );
        }

        /// <summary>
        /// Initialize the presenter.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = false;
            View.ProgressMessage = Properties.Resources.ApplicationAnalysisInProgress;

            SetRunformations(_context);

            // Update replicate number
            SampleAnalysisResults final = _context.AnalysisSequencer.Result.AnalysisResults.Final;
            // The replicate number is shown only when a final result exists. A count of 0 is
            // treated as 1 before adding 1. So 0 replicates display 2, and 3 replicates display 4.
            if (final != null)
            {
                int number = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (number == 0)
                {
                    number = 1;
                }
                View.ReplicateNumber = number + 1;
            }

            View.AdditionalInformationLine1 = string.Empty;
            View.AdditionalInformationLine2 = string.Empty;
            View.AdditionalInformationLine3 = string.Empty;

            // Propose to displayed speed for user experience choice
            View.StirringVisible = false;
            View.StirringSpeedPercent = _worker.Method.StirrerSpeed;
            
            // These subscriptions are paired with the removals in TerminatePresentation. Both must
            // stay together, or a terminated presenter would keep handling worker events.
            _worker.ExcessTitrantAdditionMessaging += ExcessTitrantAdditionMessagingHandler;
            _worker.VolumeUpdated += VolumeUpdatedHandler;
        }

        /// <summary>
        /// Update View buttons states.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Stop is the only action offered while the addition runs.
            View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    View.AdditionalInformationLine1 = string.Empty;
                    // The information line is cleared first, so no stale volume stays shown after
                    // stopping.
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;

                case ButtonState.Cancel:
                    // The message boxes pass ProcessButtonSelected as their callback, so their
                    // buttons arrive here. Cancel is consumed without action and never reaches the
                    // base presenter.
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Processes the external command.
        /// </summary>
        /// <param name="command">The command to be processed.</param>
        /// <returns>True if the command was processed, false if the command was ignored.</returns>
        protected override bool ProcessExternalCommand(ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication.ExternalCommand command)
        {
            switch (command.Type)
            {
                // This is how a remote PC signals the end of the addition. Closing the box is the
                // only local effect, and the command is reported as handled.
                case ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication.ExternalCommandType.TitrantAdditionFinished:
                    
                    // Close opened dialog
                    View.HideUserMessageBox();
                    return true;

                default:
                    break;
            }
            // Every other command type is left to the base presenter.
            return base.ProcessExternalCommand(command);
        }

        /// <summary>
        /// Handles the process of really terminating the presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            base.TerminatePresentation();

            _worker.ExcessTitrantAdditionMessaging -= ExcessTitrantAdditionMessagingHandler;
            _worker.VolumeUpdated -= VolumeUpdatedHandler;

            // Runs after the base termination and the event removals, so no handler can touch the
            // view while its items are deleted.
            View.DeleteBoxItems();
        }
        #endregion
    }
}
