/*
 * Walks the user through replacing a pump cassette as a step-by-step wizard whose current step is
 * kept in a static field shared by every instance. Each time the presentation is initialised,
 * ExecuteStep acts on the stored step: it fills the pump choice list, or shows a message box whose
 * button presses return to ProcessButtonSelected. Confirming calls NextStep, which advances the
 * step and requests navigation, so the following presentation runs the new step. Cleaning,
 * emptying and purge steps start the selected pump and a one-shot 3000 ms timer. On expiry the
 * timer stops every pump and advances the step on the view thread. Cancel, Home and application
 * closing stop the pumps and clear that timer.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using Geneva.Common;
    using Geneva.Common.Data;
    using Geneva.Common.Services;
    using Geneva.WinCE.Tools;
    using Business.Processes;
    using WinCE;
    using Properties;
    using Views;

    /// <summary>
    /// This class describes the pump cassette replacement presenter.
    /// </summary>
    public class PumpCassetteReplacementPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// All steps of the pump replacement
        /// </summary>
        private enum ReplacementStep
        {
            /// <summary>
            /// Declaration order is not the run order; NextStep defines the sequence ChoosePump,
            /// WaitBeaker, WaterCleanning, DisconnectWaterBottle, EmptyingWater, ReplaceCassette,
            /// ConnectInLetBottle, Purge, ReplacementDone, then back to StartStep.
            /// </summary>
            StartStep,
            ConnectInLetBottle,
            Purge,
            ReplacementDone,
            WaterCleanning,
            Cancel,
            CanceledOnCloseApplication,
            ChoosePump,
            WaitBeaker,
            DisconnectWaterBottle,
            EmptyingWater,
            ReplaceCassette
        }

        /// <summary>
        /// All known pump identifier
        /// </summary>
        private readonly IList<PumpCassetteReplacementSelectionChoice> choiceList = new List<PumpCassetteReplacementSelectionChoice>();

        /// <summary>
        /// Pump activation durations in milliseconds
        /// </summary>
        private const int PumpActivationDuration = 3000;

        /// <summary>
        /// Presenter context for this pump cassette replacement
        /// </summary>
        private readonly PresenterContext presenterContext;

        /// <summary>
        /// Running timer to activate pump for a defined time
        /// </summary>
        private static Timer runningTimer;

        /// <summary>
        /// Application instrument
        /// </summary>
        private readonly Instrument instrument;

        /// <summary>
        /// Class name
        /// </summary>
        private readonly string className;

        /// <summary>
        /// Current step of the replacement
        /// </summary>
        private static ReplacementStep replacementStep;

        /// <summary>
        /// Initializes a new instance of the <see cref="PumpCassetteReplacementPresenter"/> class.
        /// Creates a new presenter.
        /// </summary>
        /// <param name="view">The view attached to this presenter.</param>
        /// <param name="presenterContext">Presenter context for this pump cassette replacement</param>
        /// <param name="instrument">The owning instrument (required).</param>
        public PumpCassetteReplacementPresenter(IListBoxSelectionView view, PresenterContext presenterContext, ToutatisInstrument instrument)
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

            this.presenterContext = presenterContext;
            this.instrument = instrument;
            // Detached in TerminatePresentation; while attached, closing the application stops any
            // running pump through OnCloseApplicationHandler.
            this.instrument.ApplicationClosing += this.OnCloseApplicationHandler;
            // The runtime type name prefixes the log messages written by InitializePresentation
            // and ExecuteStep.
            this.className = this.GetType().Name;
        }

        #region Methods

        /// <summary>
        /// Performs initialization and basic customization for the view.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", this.className), LoggerCategory.Navigator);

            // Home stays enabled throughout; pressing it stops the pumps and the timer before the
            // base handling.
            this.HomeButtonState = true;
            this.View.Text = Resources.PumpReplace_PumpCassetteReplacement;
            this.View.SetTitleIcon(TitleIcon.PumpCassetteReplacement);

            // Track which process is running
            this.Instrument.CurrentProcess = ToutatisProcess.PumpReplacement;

            // Came here for the first time : start with the first step
            this.ExecuteStep();
        }

        /// <summary>
        /// Performs last methodes before terminating.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // Remove event handler
            this.instrument.ApplicationClosing -= this.OnCloseApplicationHandler;
        }

        /// <summary>
        /// Updates the view buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Only pump selection offers Back, Up/Down and Next; every other step shows only
            // Start, which ProcessButtonSelected treats as a cancel.
            if (replacementStep == ReplacementStep.ChoosePump)
            {
                this.View.SetButtonsState(ButtonState.Back, ButtonState.UpDown, ButtonState.Next);
                return;
            }

            this.View.SetButtonsState(ButtonState.Start, ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Processes the user input choice.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // Yes and No both advance, so either answer on the completed or cancelled
                // confirmation wraps the wizard back to StartStep.
                case ButtonState.Next:
                case ButtonState.Ok:
                case ButtonState.Yes:
                case ButtonState.No:
                    this.NextStep();
                    break;
                case ButtonState.Back:
                    // Resetting to StartStep makes the next entry into the wizard begin again from
                    // pump selection.
                    replacementStep = ReplacementStep.StartStep;
                    this.OnNavigationRequested(NavigationMode.Back);
                    break;
                case ButtonState.Start:
                case ButtonState.Cancel:
                    // Setting Cancel before navigating makes the next ExecuteStep stop the pumps
                    // and show the cancellation message; confirming it then returns to StartStep.
                    replacementStep = ReplacementStep.Cancel;
                    this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DeviceMaintenance);
                    break;
                case ButtonState.Home:
                    this.StopPumpsAndTimer();
                    base.ProcessButtonSelected(buttonState);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Next step of the replacement
        /// </summary>
        private void NextStep()
        {
            switch (replacementStep)
            {
                case ReplacementStep.ChoosePump:
                    // ChoiceSelected is used as an index into choiceList, which FillSelectionList
                    // fills in the same loop that adds the view's choices.
                    this.presenterContext.PumpCasseteSelectionChoice = this.choiceList[this.View.ChoiceSelected];
                    replacementStep = ReplacementStep.WaitBeaker;
                    break;
                case ReplacementStep.WaitBeaker:
                    replacementStep = ReplacementStep.WaterCleanning;
                    break;
                case ReplacementStep.WaterCleanning:
                    replacementStep = ReplacementStep.DisconnectWaterBottle;
                    break;
                case ReplacementStep.DisconnectWaterBottle:
                    replacementStep = ReplacementStep.EmptyingWater;
                    break;
                case ReplacementStep.EmptyingWater:
                    replacementStep = ReplacementStep.ReplaceCassette;
                    break;
                case ReplacementStep.ReplaceCassette:
                    replacementStep = ReplacementStep.ConnectInLetBottle;
                    break;
                case ReplacementStep.ConnectInLetBottle:
                    replacementStep = ReplacementStep.Purge;
                    break;
                case ReplacementStep.Purge:
                    replacementStep = ReplacementStep.ReplacementDone;
                    break;
                case ReplacementStep.ReplacementDone:
                // Completion and cancellation both wrap to StartStep; StartStep and
                // CanceledOnCloseApplication have no case and keep their value.
                case ReplacementStep.Cancel:
                    replacementStep = ReplacementStep.StartStep;
                    break;

            }

            // Reaching StartStep ends the wizard with a Back navigation; any other step requests
            // forward navigation so that step is executed next.
            if (replacementStep == ReplacementStep.StartStep)
            {
                this.OnNavigationRequested(NavigationMode.Back);
                return;
            }

            this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DeviceMaintenance);
        }

        /// <summary>
        /// Perform replacement step
        /// </summary>
        private void ExecuteStep()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0}.PerformStep {1}", this.className, replacementStep), LoggerCategory.Navigator);
            // The loop repeats only for steps that move on without user input: StartStep becomes
            // ChoosePump, and with one installed pump ChoosePump becomes WaitBeaker, so one call
            // can take three passes.
            bool hasChanged;
            do
            {
                hasChanged = false;

                // From WaitBeaker onward a pump has been chosen, so its description is put into
                // the header message; StartStep and ChoosePump have no choice yet.
                if (replacementStep != ReplacementStep.StartStep && replacementStep != ReplacementStep.ChoosePump)
                {
                    this.View.SelectionMessage = string.Format(Resources.PumpReplace_ReplaceCassette, this.PumpDescription());
                }

                switch (replacementStep)
                {
                    case ReplacementStep.StartStep:
                        replacementStep = ReplacementStep.ChoosePump;
                        hasChanged = true;
                        break;
                    case ReplacementStep.ChoosePump:
                        // With two or more installed pumps the user picks from a list; otherwise
                        // the single pump is chosen automatically, and First throws
                        // InvalidOperationException if no pump is installed.
                        if (this.instrument.PumpsContainer.InstalledPumps.Count > 1)
                        {
                            this.View.WarningMessage = Resources.PurgeWarningMessage;
                            this.View.SelectionMessage = Resources.PumpReplace_SelectPump;
                            this.FillSelectionList();
                        }
                        else
                        {
                            // one pump was found
                            this.presenterContext.PumpCasseteSelectionChoice = this.instrument.PumpsContainer.InstalledPumps.First() == PumpId.External
                                                                                   ? PumpCassetteReplacementSelectionChoice.ExternalPump
                                                                                   : PumpCassetteReplacementSelectionChoice.PumpOne;

                            // The header is set here explicitly because the check at the top of
                            // the loop ran before the pump choice existed.
                            this.View.SelectionMessage = string.Format(Resources.PumpReplace_ReplaceCassette, this.PumpDescription());
                            replacementStep = ReplacementStep.WaitBeaker;
                            hasChanged = true;
                        }

                        break;
                    case ReplacementStep.WaitBeaker:
                        // Message boxes route their buttons back into ProcessButtonSelected, so
                        // acknowledging one calls NextStep.
                        this.View.ShowUserMessageBox(Resources.PumpReplace_DisconnectBothInlets, UserMessageBoxType.Message, this.ProcessButtonSelected);
                        this.View.WarningMessage = Resources.PurgeWarningMessage;
                        break;
                    case ReplacementStep.WaterCleanning:
                        // WaitingData boxes are paired with PumpActivation; the timer, not a
                        // button press, normally moves these steps on.
                        this.View.ShowUserMessageBox(Resources.DeviceReplace_WaterCleaning, UserMessageBoxType.WaitingData, this.ProcessButtonSelected);
                        this.PumpActivation();
                        break;
                    case ReplacementStep.DisconnectWaterBottle:
                        this.View.ShowUserMessageBox(Resources.PumpReplace_DisconnectInlets, UserMessageBoxType.Message, this.ProcessButtonSelected);
                        break;
                    case ReplacementStep.EmptyingWater:
                        this.View.ShowUserMessageBox(Resources.PumpReplace_EmptyingTubes, UserMessageBoxType.WaitingData, this.ProcessButtonSelected);
                        this.PumpActivation();
                        break;
                    case ReplacementStep.ReplaceCassette:
                        // The pump description is lower-cased with the current culture before
                        // being placed inside the sentence.
                        var message = string.Format(Resources.PumpReplace_ReplaceCassettePump, this.PumpDescription().ToLower());
                        this.View.ShowUserMessageBox(message, UserMessageBoxType.Message, this.ProcessButtonSelected);
                        break;
                    case ReplacementStep.ConnectInLetBottle:
                        this.View.ShowUserMessageBox(Resources.PumpReplace_ConnectInlet, UserMessageBoxType.Message, this.ProcessButtonSelected);
                        break;
                    case ReplacementStep.Purge:
                        this.View.ShowUserMessageBox(Resources.PumpReplace_PurgeProgress, UserMessageBoxType.WaitingData, this.ProcessButtonSelected);
                        this.PumpActivation();
                        break;
                    case ReplacementStep.ReplacementDone:
                        this.View.ShowUserMessageBox(Resources.DeviceReplace_ReplacementCompleted, UserMessageBoxType.Confirmation, this.ProcessButtonSelected);
                        break;
                    case ReplacementStep.Cancel:
                        // Pumps and the timer are stopped before the cancellation message, so a
                        // cancelled cleaning, emptying or purge step does not advance later.
                        this.StopPumpsAndTimer();
                        this.View.ShowUserMessageBox(Resources.DeviceReplace_ReplacementCanceled, UserMessageBoxType.Confirmation, this.ProcessButtonSelected);
                        break;
                    case ReplacementStep.CanceledOnCloseApplication:
                        // When the application closes, the pumps are stopped and no message is
                        // shown.
                        this.StopPumpsAndTimer();
                        break;
                }
            }
            while (hasChanged);
        }

        /// <summary>
        /// Event handle when instrument ask for close application
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty EventArgs </param>
        private void OnCloseApplicationHandler(object sender, EventArgs e)
        {
            // The shared step is set so ExecuteStep only stops the pumps and clears the timer.
            replacementStep = ReplacementStep.CanceledOnCloseApplication;
            this.ExecuteStep();
        }

        /// <summary>
        /// Pump description
        /// </summary>
        /// <returns>
        /// Current pump description
        /// </returns>
        private string PumpDescription()
        {
            // The chosen pump's position in InstalledPumps is looked up and that entry's
            // description is read back; a choice outside the three pump values returns an empty
            // string.
            int selectedPump;
            switch (this.presenterContext.PumpCasseteSelectionChoice)
            {
                case PumpCassetteReplacementSelectionChoice.PumpOne:
                    selectedPump = this.instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.One);
                    break;
                case PumpCassetteReplacementSelectionChoice.PumpTwo:
                    selectedPump = this.instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.Two);
                    break;
                case PumpCassetteReplacementSelectionChoice.ExternalPump:
                    selectedPump = this.instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.External);
                    break;
                default:
                    return string.Empty;
            }
            
            return this.instrument.PumpsContainer.InstalledPumps[selectedPump].GetDescription();
        }

        /// <summary>
        /// Pump activation 
        /// </summary>
        private void PumpActivation()
        {
            // At most one of the three checks matches, and the timer is created only when a pump
            // was actually started, e.g. PumpTwo starts pump Two and arms the timer.
            bool isPumpActivated = false;
            if (this.presenterContext.PumpCasseteSelectionChoice == PumpCassetteReplacementSelectionChoice.PumpOne)
            {
                isPumpActivated = true;
                this.instrument.PumpsContainer.StartPump(PumpId.One);
            }

            if (this.presenterContext.PumpCasseteSelectionChoice == PumpCassetteReplacementSelectionChoice.PumpTwo)
            {
                isPumpActivated = true;
                this.instrument.PumpsContainer.StartPump(PumpId.Two);
            }

            if (this.presenterContext.PumpCasseteSelectionChoice == PumpCassetteReplacementSelectionChoice.ExternalPump)
            {
                isPumpActivated = true;
                this.instrument.PumpsContainer.StartPump(PumpId.External);
            }

            if (isPumpActivated)
            {
                // A due time of 3000 ms with an infinite period makes the timer fire exactly once;
                // the timer is kept in the static field so StopPumpsAndTimer can dispose it.
                runningTimer = new Timer(this.PumpTimerCallback, null, PumpActivationDuration, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Stop all pumps and clear the timer
        /// </summary>
        private void StopPumpsAndTimer()
        {
            // Every pump is stopped, not only the selected one.
            this.instrument.PumpsContainer.StopAllPumps();

            // Clear waiting of timer expiration
            if (runningTimer != null)
            {
                // Clearing the field is the signal OnPumpTimerElapsed checks, so a callback
                // already queued after a cancel does nothing.
                runningTimer.Dispose();
                runningTimer = null;
            }
        }

        /// <summary>
        /// Executed when timer is expired
        /// </summary>
        /// <param name="state">dummy state</param>
        private void PumpTimerCallback(object state)
        {
            // The timer callback runs on a thread-pool thread; Send moves the work onto the view's
            // thread and waits for it to finish.
            this.View.SynchronizationContext.Send(this.OnPumpTimerElapsed);
        }

        /// <summary>
        /// Handles the timer expiration on the view thread
        /// </summary>
        private void OnPumpTimerElapsed()
        {
            // A null timer means Cancel, Home or application close already stopped the step, so it
            // must not be advanced.
            if (runningTimer == null)
            {
                return;
            }

            // The pump is stopped before advancing, e.g. at the end of WaterCleanning the step
            // becomes DisconnectWaterBottle and forward navigation is requested.
            this.StopPumpsAndTimer();
            this.NextStep();
        }

        /// <summary>
        /// Fill the selection view 
        /// </summary>
        private void FillSelectionList()
        {
            // The view choice index and the matching choiceList entry are added in the same
            // iteration for each recognised pump id.
            int index = 0;
            foreach (PumpId id in this.instrument.PumpsContainer.InstalledPumps)
            {
                if (id == PumpId.One)
                {
                    this.choiceList.Add(PumpCassetteReplacementSelectionChoice.PumpOne);
                }

                if (id == PumpId.Two)
                {
                    this.choiceList.Add(PumpCassetteReplacementSelectionChoice.PumpTwo);
                }

                if (id == PumpId.External)
                {
                    this.choiceList.Add(PumpCassetteReplacementSelectionChoice.ExternalPump);
                }

                this.View.AddChoice(index++,  id.GetDescription());
            }
        }
        #endregion
    }
}
