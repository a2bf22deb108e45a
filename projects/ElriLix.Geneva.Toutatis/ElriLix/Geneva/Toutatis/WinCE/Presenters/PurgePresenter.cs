/*
 * Purges burette syringes and/or pumps as a small step machine driven by the PurgeSelectionChoice
 * from the presenter context. The steps run Syringes, then Pumps, then End; inside ExecuteStep's
 * loop, a step with nothing to purge for the chosen option advances at once. The syringe step ends
 * when the burette raises OperationCompleted, and the pump step ends when a one-shot 3000 ms timer
 * fires; both continue through ExecuteNextStep, possibly on non-UI threads. A Cancel button or the
 * application-closing event jumps to a cancel step that stops the pumps and the burette. The
 * burette subscription is removed in End and in both cancel steps, and the closing subscription is
 * removed in TerminatePresentation.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class PurgePresenter : Presenter<IPurgeView>
    {
        /// <summary>
        /// Pumps are not tracked by an event, so this fixed duration is what ends the pump step.
        /// </summary>
        private const int PumpPurgeDuration = 3000; // Unit is milliseconds

        #region Attributes

        private readonly PurgeSelectionChoice _purgeSelectionChoice;
        /// <summary>
        /// Held separately from the base Instrument property because the burette, the pumps
        /// container and the ApplicationClosing event are all reached through it.
        /// </summary>
        private readonly ElriLix.Geneva.Common.Services.Instrument _instrument;
        private PurgeStep _purgeStep;
        /// <summary>
        /// Shared by ExecuteStep, which creates it; PumpTimerCallback, which runs on a timer
        /// thread; and TerminatePresentation. Each place that disposes it also sets the field to
        /// null.
        /// </summary>
        private Timer _runningTimer;
        private readonly string _className;

        #endregion Attributes

        /// <summary>
        /// Both arguments are checked only after the base constructor has already received the
        /// instrument.
        /// </summary>
        public PurgePresenter(IPurgeView view, PresenterContext presenterContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (presenterContext == null)
            {
                throw new ArgumentNullException("presenterContext", "The given presenter context is null");
            }

            if (instrument == null)
            {
                throw new ArgumentNullException("instrument", "The given instrument is null");
            }

            // From here on, any burette OperationCompleted event advances the step until End or a
            // cancel step removes the handler.
            _instrument = instrument;

            // Register burette events
            _instrument.Burette.OperationCompleted += BuretteOperationCompletedHandler;

            // Register system event
            _instrument.ApplicationClosing += OnCloseApplicationHandler;

            _className = GetType().Name;

            // Read once, so the set of steps is fixed for this presenter.
            _purgeSelectionChoice = presenterContext.PurgeSelectionChoice;
        }

        #region Presenter Overrides

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            HomeButtonState = true;
            View.Text = Resources.PurgeSequence;
            View.SetTitleIcon(TitleIcon.None);
            // Marks the instrument as busy with a purge before the first hardware command is
            // issued.
            Instrument.CurrentProcess = ToutatisProcess.Purge;

            // Runs synchronously on the caller's thread and returns once a purge has started or
            // the sequence has reached End.
            ExecuteFirstStep();
        }

        protected override void TerminatePresentation()
        {
            // Unregister the event
            _instrument.ApplicationClosing -= OnCloseApplicationHandler;

            // Stop the pump timer if still running
            var runningTimer = _runningTimer;
            // The field is cleared before disposal, so a PumpTimerCallback running at the same
            // moment finds null and does not dispose the timer again.
            _runningTimer = null;
            if (runningTimer != null)
            {
                runningTimer.Dispose();
            }

            base.TerminatePresentation();
        }

        protected override void UpdateButtonsState()
        {
            // No soft buttons are shown. Input arrives through the message boxes, which call back
            // into ProcessButtonSelected.
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Process "Cancel" button for Laboratory and Analyser modes
            if ((buttonState == ButtonState.Cancel) || (buttonState == ButtonState.CancelOrBack))
            {
                // Only cancel if the purge is neither completed nor already canceled
                if ((_purgeStep != PurgeStep.End) && (_purgeStep != PurgeStep.Canceled))
                {
                    // The guard keeps a finished or already cancelled purge from stopping pumps
                    // and refilling syringes a second time.
                    ExecuteCancelStep();
                }
            }
            // Process "Back" button for Laboratory mode
            switch (buttonState)
            {
                case ButtonState.Back:
                    // Back is just used to exit the purge sequence
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.MainMenu);
                    break;

                // Cancel and CancelOrBack also reach this branch after the cancel step has run, so
                // the base class still receives them.
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion Presenter Overrides

        #region Process Methods

        private void ExecuteFirstStep()
        {
            // Always starts at Syringes. ExecuteStep skips forward when the chosen option has no
            // syringe work.
            _purgeStep = PurgeStep.Syringes;
            // Execute first step
            ExecuteStep();
        }

        private void ExecuteNextStep()
        {
            // Move to next step
            GoToNextStep();
            // Execute next step
            ExecuteStep();
        }

        private void ExecuteCancelStep()
        {
            // Replaces whatever step was current, so the next ExecuteStep runs the cancel handling
            // instead of continuing the purge.
            _purgeStep = PurgeStep.Canceled;
            // Execute cancel step
            ExecuteStep();
        }

        private void ExecuteCancelStepOnCloseApplication()
        {
            // Kept separate from Canceled because closing the application must not wait for the
            // burette or refill the syringes.
            _purgeStep = PurgeStep.CanceledOnCloseApplication;
            // Execute cancel step
            ExecuteStep();
        }

        /// <summary>
        /// Only Syringes and Pumps advance. All other states are left as they are.
        /// </summary>
        private void GoToNextStep()
        {
            switch (_purgeStep)
            {
                case PurgeStep.Syringes:
                    _purgeStep = PurgeStep.Pumps;
                    break;

                case PurgeStep.Pumps:
                    _purgeStep = PurgeStep.End;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// executeNextStep is set only when a step had nothing to start and has already advanced
        /// the state, so the loop runs the next state at once. For example, FirstPump skips
        /// Syringes and starts pump one. AllSyringes starts PurgeAll and returns, and after the
        /// burette event the Pumps step finds nothing to do and loops into End.
        /// </summary>
        private void ExecuteStep()
        {
            // Only the step this call starts with is logged, not the steps skipped inside the
            // loop.
            Logger.Log(LoggerSeverity.Trace, string.Format(CultureInfo.InvariantCulture, "{0}.PerformStep {1}", _className, _purgeStep), LoggerCategory.Navigator);

            bool executeNextStep;
            do
            {
                executeNextStep = false;
                switch (_purgeStep)
                {
                    case PurgeStep.Syringes:
                        {
                            executeNextStep = false;
                            // Start the appropriate syringe purge
                            switch (_purgeSelectionChoice)
                            {
                                case PurgeSelectionChoice.FirstSyringe:
                                    _instrument.Burette.PurgeOne(ElriLix.Geneva.Common.Data.SyringeId.One);
                                    break;

                                case PurgeSelectionChoice.SecondSyringe:
                                    _instrument.Burette.PurgeOne(ElriLix.Geneva.Common.Data.SyringeId.Two);
                                    break;

                                case PurgeSelectionChoice.AllSyringes:
                                // AllElements purges every syringe here and then every pump in the
                                // Pumps step.
                                case PurgeSelectionChoice.AllElements:
                                    _instrument.Burette.PurgeAll();
                                    break;
                                default:
                                    // Move to next step if need
                                    executeNextStep = true;
                                    GoToNextStep();
                                    break;
                            }

                            // Show the waiting message if syringe purge started
                            if (!executeNextStep)
                            {
                                // Send marshals the call to the view's synchronization context and
                                // blocks until it has run. This matters because ExecuteStep can
                                // run on a burette event or timer thread.
                                View.SynchronizationContext.Send(() => View.ShowUserMessageBox(Resources.SyringePurgeProgress, UserMessageBoxType.WaitingMessage, ProcessButtonSelected));
                            }
                            break;
                        }
                    case PurgeStep.Pumps:
                        {
                            var pumpPurgeStarted = false;
                            // Only one of these single-pump checks can match, because the choice
                            // is a single value.
                            if (_purgeSelectionChoice == PurgeSelectionChoice.FirstPump)
                            {
                                pumpPurgeStarted = true;
                                _instrument.PumpsContainer.StartPump(ElriLix.Geneva.Common.Data.PumpId.One);
                            }

                            if (_purgeSelectionChoice == PurgeSelectionChoice.SecondPump)
                            {
                                pumpPurgeStarted = true;
                                _instrument.PumpsContainer.StartPump(ElriLix.Geneva.Common.Data.PumpId.Two);
                            }

                            if (_purgeSelectionChoice == PurgeSelectionChoice.ExternalPump)
                            {
                                pumpPurgeStarted = true;
                                _instrument.PumpsContainer.StartPump(ElriLix.Geneva.Common.Data.PumpId.External);
                            }

                            if (!pumpPurgeStarted)
                            {
                                // Checked only when no single pump was chosen, so AllElements
                                // reaches StartAllPumps without starting any pump twice.
                                if ((_purgeSelectionChoice == PurgeSelectionChoice.AllPumps) ||
                                    (_purgeSelectionChoice == PurgeSelectionChoice.AllElements))
                                {
                                    pumpPurgeStarted = true;
                                    _instrument.PumpsContainer.StartAllPumps();
                                }
                            }

                            // The waiting box is shown before the timer is created. The timer
                            // fires once after PumpPurgeDuration because its period is
                            // Timeout.Infinite.
                            if (pumpPurgeStarted)
                            {
                                // Show the waiting message if pump purge started
                                View.SynchronizationContext.Send(() => View.ShowUserMessageBox(Resources.PumpReplace_PurgeProgress, UserMessageBoxType.WaitingMessage, ProcessButtonSelected));
                                // Pump purge is not handled by a system event, so a timer is needed
                                _runningTimer = new Timer(PumpTimerCallback, null, PumpPurgeDuration, Timeout.Infinite);
                            }
                            else
                            {
                                // Advances to End and sets the loop flag, so End runs in the same
                                // call.
                                GoToNextStep();
                                executeNextStep = true;
                            }
                            break;
                        }
                    // The completion box is shown first; then the burette handler is removed and
                    // all pumps are stopped.
                    case PurgeStep.End:
                        // Ask user to continue
                        View.SynchronizationContext.Send(() => View.ShowUserMessageBox(Resources.PurgeCompleted, UserMessageBoxType.Info, ProcessButtonSelected));
                        // Unregister the event
                        _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
                        // Stop all pumps
                        _instrument.PumpsContainer.StopAllPumps();
                        break;

                    // Pumps are stopped first, and the handler is removed so that the burette stop
                    // below does not advance the steps.
                    case PurgeStep.Canceled:
                        // Stop all pumps
                        _instrument.PumpsContainer.StopAllPumps();

                        // Unregister the event
                        _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;

                        // If burette is running, stop it, wait until it is stopped, then fill the syringes
                        if (_instrument.Burette.State != BuretteState.Idle)
                        {
                            _instrument.Burette.StopOperation();

                            // Polls every 100 ms for up to about 500 ms and leaves early once the
                            // burette reports Idle.
                            var chrono = Environment.TickCount;
                            // Wait a few ticks for the syringe to be stopped before starting to fill it.
                            while (((Environment.TickCount - chrono) < 500) || (Environment.TickCount < chrono))
                            {
                                if (_instrument.Burette.State == BuretteState.Idle)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }

                            // Fill is called after the wait, whether or not Idle was seen within
                            // the time limit.
                            _instrument.Burette.Fill();
                        }
                        break;

                    // Stops the same hardware as Canceled, but without waiting and without
                    // refilling.
                    case PurgeStep.CanceledOnCloseApplication:
                        // Stop all pumps
                        _instrument.PumpsContainer.StopAllPumps();

                        // Unregister the event
                        _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;

                        // If burette is running, stop the operation
                        if (_instrument.Burette.State != BuretteState.Idle)
                        {
                            // The burette is asked to stop but is not polled afterwards.
                            _instrument.Burette.StopOperation();
                        }
                        break;

                    default:
                        break;
                }
            }
            while (executeNextStep);
        }

        #endregion Process Methods

        #region Event Handlers

        /// <summary>
        /// From Syringes this moves to Pumps, which may pass straight through to End when the
        /// choice has no pump work.
        /// </summary>
        private void BuretteOperationCompletedHandler(object sender, EventArgs e)
        {
            // Move to end step
            ExecuteNextStep();
        }

        /// <summary>
        /// Runs on whatever thread raises ApplicationClosing.
        /// </summary>
        private void OnCloseApplicationHandler(object sender, EventArgs e)
        {
            // Cancel the process when system is closing
            ExecuteCancelStepOnCloseApplication();
        }

        /// <summary>
        /// Runs on a timer thread. It disposes and clears the one-shot timer, then moves from Pumps
        /// to End.
        /// </summary>
        private void PumpTimerCallback(object state)
        {
            if (_runningTimer != null)
            {
                _runningTimer.Dispose();
                _runningTimer = null;
            }

            // Move to end step
            ExecuteNextStep();
        }

        #endregion Event Handlers

        #region Enum

        private enum PurgeStep
        {
            Syringes,
            Pumps,
            End,
            Canceled,
            CanceledOnCloseApplication
        }

        #endregion Enum
    }
}
