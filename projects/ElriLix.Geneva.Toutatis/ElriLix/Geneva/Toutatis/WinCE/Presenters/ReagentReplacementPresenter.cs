/*
 * Runs the reagent replacement procedure as a step machine whose current step, chosen device and
 * pump timer are static, so they are shared by every instance and kept across navigation. On
 * initialization, ExecuteStep acts on the current step: it shows a device list, an option list or
 * a message box, and may start a burette operation or a timed pump run. Buttons (through
 * ProcessButtonSelected), the burette's OperationCompleted event and the pump timer all lead to
 * NextStep. NextStep sets the following step and requests forward navigation, or backward
 * navigation once the step returns to StartStep. Cancel and Abort store the Cancel step and
 * navigate, while application closing runs its shutdown step directly; both stop the pumps and the
 * burette and detach the burette handler.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter for the reagent replacement procedure.
    /// </summary>
    public class ReagentReplacementPresenter : Presenter<IListBoxSelectionView>
    {
        #region Private Duration Constants
        /// <summary>
        /// Milliseconds a pump runs during purge or water cleaning before the one-shot timer stops
        /// it and advances the step; 3000 gives three seconds.
        /// </summary>
        private const int PumpActivationDuration = 3000;
        #endregion

        #region Private Enum
        /// <summary>
        /// SyringeOne and SyringeTwo are also cast to 0 and 1 as the ids of the to-bottle and
        /// to-beaker options in the ChooseReturnEmptyTitrant step.
        /// </summary>
        private enum ReagentReplacementSelectionChoice
        {
            SyringeOne,
            SyringeTwo,
            PumpOne,
            PumpTwo,
            ExternalPump
        }

        /// <summary>
        /// Declared order is not run order; for example, a non-KF pump whose reagent is kept goes
        /// ChooseDevice, AskForSameReagent, DisconnectInletBottleConnectWaterBottle,
        /// WaterCleanning, ConnectInLetBottle, Purge, ReplacementDone, then back to StartStep.
        /// </summary>
        private enum ReplacementStep
        {
            StartStep,
            ChooseReturnEmptyTitrant,
            BuretteUpToBaker,
            BuretteUpToBottle,
            ConnectInLetBottle,
            Purge,
            ReplacementDone,
            DisconnectInletBottleConnectWaterBottle,
            WaterCleanning,
            Cancel,
            CanceledOnCloseApplication,
            ChooseDevice,
            AskForSameReagent,
            RemplaceReagentBottle
        }
        #endregion

        #region Private Readonly Objects

        private readonly Instrument _instrument; // Keep local copy for thread-safe operation

        private readonly string _className;

        /// <summary>
        /// Maps each position in the device list to the device it stands for; FillSelectionList
        /// fills it and NextStep reads it by index. It is per instance, so only the instance that
        /// showed the list can resolve the choice.
        /// </summary>
        private readonly IList<ReagentReplacementSelectionChoice> _choiceList = new List<ReagentReplacementSelectionChoice>();

        #endregion

        #region Private Static Objects
        /// <summary>
        /// Static, like the two fields below, so the values are shared by every instance and
        /// survive navigation; a pump timer started by one instance can be disposed by another in
        /// StopPumpsAndTimer.
        /// </summary>
        private static Timer _runningTimer;
        private static ReagentReplacementSelectionChoice _reagentSelectionChoice;
        /// <summary>
        /// InitializePresentation executes whatever step this holds, so it must be set before
        /// navigation is requested; StartStep is the enum's first value and so the field's default.
        /// </summary>
        private static ReplacementStep _replacementStep;
        #endregion

        /// <summary>
        /// Set once from the model; KF instruments skip the same-reagent question and go straight
        /// to replacing the bottle.
        /// </summary>
        private readonly bool _isKF;

        /// <summary>
        /// Initializes a new instance of the ReagentReplacementPresenter class.
        /// </summary>
        /// <param name="view">The view designed for test reagent replacement.</param>
        /// <param name="instrument">The instrument.</param>
        public ReagentReplacementPresenter(IListBoxSelectionView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException("instrument", "The given instrument is null");
            }
            _instrument = instrument;
            _isKF = (instrument.ModelParameters.InstrumentType == InstrumentType.KF);

      // Subscribe to the operation completed event.
            _instrument.Burette.OperationCompleted += BuretteOperationCompletedHandler;
            // Both handlers are removed in TerminatePresentation; the burette handler is also
            // removed early by the Cancel and close steps.
            _instrument.ApplicationClosing += OnCloseApplicationHandler;
            _className = GetType().Name;
        }

        /// <summary>
        /// Initializes this presenter.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className), "NAV");

            // Home stays off on every screen of the procedure.
            HomeButtonState = false;
            View.Text = Resources.ReagentReplace_Replacement;
            View.SetTitleIcon(TitleIcon.Pipette);

      // Update the instrument process to the reagent replacement
            Instrument.CurrentProcess = ToutatisProcess.ReagentReplacement;

            // Acts on the step left by the previous screen, or on StartStep when nothing has set
            // one yet.
            ExecuteStep();
        }

        /// <summary>
        /// Terminates this presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // Detaching stops a later burette completion from calling NextStep on a presenter that
            // is no longer shown.
            _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
            _instrument.ApplicationClosing -= OnCloseApplicationHandler;
        }

        /// <summary>
        /// Updates the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // List steps get Back, Accept and Next, the same-reagent question gets Ok and No, and
            // every other step offers only Cancel.
            switch (_replacementStep)
            {
                case ReplacementStep.ChooseReturnEmptyTitrant:
                case ReplacementStep.ChooseDevice:
                    View.SetButtonsState(ButtonState.Back, ButtonState.Accept, ButtonState.Next);
                    break;
                case ReplacementStep.AskForSameReagent:
                    View.SetButtonsState(ButtonState.Ok, ButtonState.None, ButtonState.No);
                    break;
                default:
                    View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.None);
                    break;
            }
        }

        /// <summary>
        /// Processes the button selection
        /// </summary>
        /// <param name="buttonState">The button selected.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Message boxes opened in ExecuteStep report their buttons here as well, so their Ok,
            // Yes and No advance the flow through NextStep.
            switch (buttonState)
            {
                case ButtonState.Ok:
                case ButtonState.Yes:
                case ButtonState.No:
                case ButtonState.Next:
                case ButtonState.Quit:
                    NextStep(buttonState);
                    break;

                case ButtonState.Cancel:
                case ButtonState.Abort:
                    // The Cancel case is not run here; storing the step and navigating forward
                    // lets it run when the presentation is next initialized.
                    _replacementStep = ReplacementStep.Cancel;
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ToutatisProcess);
                    break;

                case ButtonState.Back:
                    // Resetting the step makes the next entry start over with device selection.
                    _replacementStep = ReplacementStep.StartStep;
                    OnNavigationRequested(NavigationMode.Back);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        private bool ReagentInSyringe()
        {
            return (_reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeOne
                    || _reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeTwo);
        }

        /// <summary>
        /// Syringes are described by their SyringeId; pumps by looking their PumpId up in
        /// InstalledPumps and describing the entry found. Any other value yields an empty string.
        /// </summary>
        private string DeviceDescription()
        {
            if (ReagentInSyringe())
            {
                return (_reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeOne ? SyringeId.One : SyringeId.Two).GetDescription();
            }

            int pumpIndex;
            switch (_reagentSelectionChoice)
            {
                case ReagentReplacementSelectionChoice.PumpOne:
                    pumpIndex = _instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.One);
                    break;
                case ReagentReplacementSelectionChoice.PumpTwo:
                    pumpIndex = _instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.Two);
                    break;
                case ReagentReplacementSelectionChoice.ExternalPump:
                    pumpIndex = _instrument.PumpsContainer.InstalledPumps.IndexOf(PumpId.External);
                    break;
                default:
                    return string.Empty;
            }
            return _instrument.PumpsContainer.InstalledPumps[pumpIndex].GetDescription();
        }

        /// <summary>
        /// Steps without a case here, such as StartStep and CanceledOnCloseApplication, keep their
        /// value; only AskForSameReagent looks at buttonState.
        /// </summary>
        private void NextStep(ButtonState buttonState)
        {
            switch (_replacementStep)
            {
                case ReplacementStep.ChooseDevice:
                    // ChoiceSelected is a position in _choiceList; with two syringes and pump One
                    // installed, the list is SyringeOne, SyringeTwo, PumpOne, so choice 2 picks
                    // PumpOne and leads to RemplaceReagentBottle on KF or AskForSameReagent
                    // otherwise.
                    _reagentSelectionChoice = _choiceList[View.ChoiceSelected];
                    _replacementStep = ReagentInSyringe() ? ReplacementStep.ChooseReturnEmptyTitrant : _isKF ? ReplacementStep.RemplaceReagentBottle : ReplacementStep.AskForSameReagent;
                    break;
                case ReplacementStep.ChooseReturnEmptyTitrant:
                    // Option 0 is the to-bottle entry added in ExecuteStep, so 0 empties to the
                    // bottle and any other choice empties to the beaker.
                    _replacementStep = View.ChoiceSelected == 0 ? ReplacementStep.BuretteUpToBottle : ReplacementStep.BuretteUpToBaker;
                    break;
                case ReplacementStep.BuretteUpToBaker:
                case ReplacementStep.BuretteUpToBottle:
                    _replacementStep = _isKF ? ReplacementStep.RemplaceReagentBottle : ReplacementStep.AskForSameReagent;
                    break;
                case ReplacementStep.AskForSameReagent:
                    // No goes straight to replacing the bottle; any other button goes through
                    // disconnecting and water cleaning first.
                    _replacementStep = (buttonState == ButtonState.No) ? ReplacementStep.RemplaceReagentBottle : ReplacementStep.DisconnectInletBottleConnectWaterBottle;
                    break;
                case ReplacementStep.ConnectInLetBottle:
                case ReplacementStep.RemplaceReagentBottle:
                    _replacementStep = ReplacementStep.Purge;
                    break;
                case ReplacementStep.Purge:
                    _replacementStep = ReplacementStep.ReplacementDone;
                    break;
                case ReplacementStep.DisconnectInletBottleConnectWaterBottle:
                    _replacementStep = ReplacementStep.WaterCleanning;
                    break;
                case ReplacementStep.WaterCleanning:
                    _replacementStep = ReplacementStep.ConnectInLetBottle;
                    break;
                case ReplacementStep.ReplacementDone:
                case ReplacementStep.Cancel:
                    _replacementStep = ReplacementStep.StartStep;
                    break;
            }

            if (_replacementStep == ReplacementStep.StartStep)
            {
                OnNavigationRequested(NavigationMode.Back);
            }
            else
            {
                OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ToutatisProcess);
            }
        }

        /// <summary>
        /// StartStep, and ChooseDevice with nothing to choose, only change the step and set loop,
        /// so the body runs again at once for the new step. Every other case shows its UI or starts
        /// a device and returns, then waits for a button, a burette completion or the pump timer.
        /// </summary>
        private void ExecuteStep()
        {
            Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.PerformStep {1}", _className, _replacementStep), "NAV");

            bool loop;
            do
            {
                loop = false;
                // Default message naming the current device; ChooseDevice and
                // ChooseReturnEmptyTitrant replace it below.
                View.SelectionMessage = string.Format(ReagentInSyringe() ? Resources.ReagentReplace_ReplacementOfThe:Resources.ReagentReplace_ReplacementOfThe, DeviceDescription().ToLower());

                switch (_replacementStep)
                {
                    case ReplacementStep.StartStep:
                        // Resetting to SyringeOne means a run that skips the device list works on
                        // the first syringe.
                        _reagentSelectionChoice = ReagentReplacementSelectionChoice.SyringeOne;
                        _replacementStep = ReplacementStep.ChooseDevice;
                        loop = true;
                        break;

                    case ReplacementStep.ChooseDevice:
                        // The list is shown for more than one syringe, more than one pump, or
                        // exactly one of each; otherwise the flow goes straight to the emptying
                        // options, still using SyringeOne.
                        if (_instrument.Burette.InstalledSyringes.Count > 1 || _instrument.PumpsContainer.Count > 1 || (_instrument.Burette.InstalledSyringes.Count == 1 && _instrument.PumpsContainer.Count == 1))
                        {
                            View.WarningMessage = Resources.PurgeWarningMessage;
                            View.SelectionMessage = Resources.ReagentReplace_SelectDevices;
                            FillSelectionList();
                        }
                        else
                        {
                            _replacementStep = ReplacementStep.ChooseReturnEmptyTitrant;
                            loop = true;
                        }
                        break;

                    case ReplacementStep.ChooseReturnEmptyTitrant:
                        View.WarningMessage = Resources.PurgeWarningMessage;
                        View.SelectionMessage = Resources.SyringeReplace_SelectOption;
                        string message = string.Format(Resources.SyringeReplace_ToBottle, DeviceDescription().ToLower());
                        // The enum values serve as option ids 0 (to bottle) and 1 (to beaker),
                        // which NextStep reads back from ChoiceSelected.
                        View.AddChoice((int)ReagentReplacementSelectionChoice.SyringeOne, message);
                        message = string.Format(Resources.SyringeReplace_ToBeaker, DeviceDescription().ToLower());
                        View.AddChoice((int)ReagentReplacementSelectionChoice.SyringeTwo, message);
                        break;

                    case ReplacementStep.BuretteUpToBaker:
                        string toBeaker = string.Format(Resources.SyringeReplace_EmptyingToBeaker, DeviceDescription().ToLower());
                        View.ShowUserMessageBox(toBeaker, UserMessageBoxType.PersistentWait, ProcessButtonSelected);
                        // The PersistentWait box stays up until the burette's OperationCompleted
                        // handler calls NextStep; bottle emptying below takes no syringe id.
                        _instrument.Burette.EmptyToBeaker(_reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeOne ? SyringeId.One : SyringeId.Two);
                        break;

                    case ReplacementStep.BuretteUpToBottle:
                        string toBottle = string.Format(Resources.SyringeReplace_EmptyingToBottle, DeviceDescription().ToLower());
                        View.ShowUserMessageBox(toBottle, UserMessageBoxType.PersistentWait, ProcessButtonSelected);
                        _instrument.Burette.EmptyToBottle();
                        break;

                    case ReplacementStep.AskForSameReagent:
                        // The purge warning is set here only for pumps; the syringe path already
                        // set it on the ChooseReturnEmptyTitrant screen.
                        if (!ReagentInSyringe())
                        {
                            View.WarningMessage = Resources.PurgeWarningMessage;
                        }
                        View.ShowUserMessageBox(Resources.ReagentReplace_SameReagent, UserMessageBoxType.YesNo, ProcessButtonSelected);
                        break;

                    case ReplacementStep.RemplaceReagentBottle:
                        View.ShowUserMessageBox(Resources.ReagentReplace_ConnectInlet, UserMessageBoxType.OkCancel, ProcessButtonSelected);
                        break;

                    case ReplacementStep.ConnectInLetBottle:
                         View.ShowUserMessageBox(ReagentInSyringe() ? Resources.SyringeReplace_ConnectInlet : Resources.PumpReplace_ConnectInlet, UserMessageBoxType.OkCancel, ProcessButtonSelected);
                        break;

                    case ReplacementStep.Purge:
                        // Syringes purge through the burette and advance on its completion event;
                        // pumps run for PumpActivationDuration and advance from the timer.
                        if (ReagentInSyringe())
                        {
                            View.ShowUserMessageBox(Resources.SyringePurgeProgress, UserMessageBoxType.PersistentWait, ProcessButtonSelected);
                            _instrument.Burette.PurgeOne(_reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeOne ? SyringeId.One : SyringeId.Two);
                        }
                        else
                        {
                            View.ShowUserMessageBox(Resources.PumpReplace_PurgeProgress, UserMessageBoxType.PersistentWait, ProcessButtonSelected);
                            PumpActivation();
                        }
                        break;

                    case ReplacementStep.DisconnectInletBottleConnectWaterBottle:
                        View.ShowUserMessageBox(Resources.SyringeReplace_DisconnectBothInlets, UserMessageBoxType.OkCancel, ProcessButtonSelected);
                        break;

                    case ReplacementStep.WaterCleanning:
                        View.ShowUserMessageBox(Resources.DeviceReplace_WaterCleaning, UserMessageBoxType.PersistentWait, ProcessButtonSelected);
                        if (ReagentInSyringe())
                        {
                            _instrument.Burette.RinseOne(_reagentSelectionChoice == ReagentReplacementSelectionChoice.SyringeOne ? SyringeId.One : SyringeId.Two);
                        }
                        else
                        {
                            PumpActivation();
                        }
                        break;

                    case ReplacementStep.ReplacementDone:
                        View.ShowUserMessageBox(Resources.DeviceReplace_ReplacementCompleted, UserMessageBoxType.Ok, ProcessButtonSelected);
                        break;

                    case ReplacementStep.Cancel:
                        // Stopping pumps and the pending timer first keeps the timer from
                        // advancing the flow after cancel; detaching the handler keeps a
                        // completion caused by stopping from calling NextStep.
                        StopPumpsAndTimer();
                        View.ShowUserMessageBox(Resources.DeviceReplace_ReplacementCanceled, UserMessageBoxType.Ok, ProcessButtonSelected);
                        _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
                        if (_instrument.Burette.State != BuretteState.Idle)
                        {
                            _instrument.Burette.StopOperation();
                              // Wait briefly until the burette stops, then continue
                            var ticks = Environment.TickCount;
                            // Polls every 100 ms for about 500 ms and leaves early once the
                            // burette reports Idle; a burette still busy after that still gets the
                            // Fill below.
                            while ((Environment.TickCount - ticks < 500) || (Environment.TickCount < ticks))
                            {
                                if (_instrument.Burette.State == BuretteState.Idle)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }

                              // Backup: Resume it to work around the fact that a JSON object isn't always returned by
                              // the burette instrument when the stop command is dispatched, even when the burette isn't
                              // in the idle state
                            _instrument.Burette.Fill();
                        }
                        break;

                    case ReplacementStep.CanceledOnCloseApplication:
                        // Same device shutdown as Cancel, but with no message box, no wait and no
                        // Fill.
                        StopPumpsAndTimer();
                        _instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
                        if (_instrument.Burette.State != BuretteState.Idle)
                        {
                            _instrument.Burette.StopOperation();
                        }
                        break;
                }
            }
            while (loop);
        }

        /// <summary>
        /// Called when the burette finishes emptying, purging or rinsing; off WinCE it waits two
        /// seconds before advancing. NextStep then runs through the view's synchronization context.
        /// </summary>
        private void BuretteOperationCompletedHandler(object sender, EventArgs e)
        {
            if (!SystemHelper.IsWinCEDevice)
            {
                Thread.Sleep(2000);
            }
            View.SynchronizationContext.Send(() => NextStep(ButtonState.OkCancel));
        }

        /// <summary>
        /// Runs the shutdown step directly in the handler rather than through navigation,
        /// overwriting whatever step was current.
        /// </summary>
        private void OnCloseApplicationHandler(object sender, EventArgs e)
        {
            _replacementStep = ReplacementStep.CanceledOnCloseApplication;
            ExecuteStep();
        }
          
        /// <summary>
        /// Starts the pump matching the selection and arms a one-shot timer; Timeout.Infinite as
        /// the period keeps it from repeating. A syringe selection starts nothing and sets no
        /// timer.
        /// </summary>
        private void PumpActivation()
        {
            bool idle = false;
            if (_reagentSelectionChoice == ReagentReplacementSelectionChoice.PumpOne)
            {
                idle = true;
                _instrument.PumpsContainer.StartPump(PumpId.One);
            }
            if (_reagentSelectionChoice == ReagentReplacementSelectionChoice.PumpTwo)
            {
                idle = true;
                _instrument.PumpsContainer.StartPump(PumpId.Two);
            }
            if (_reagentSelectionChoice == ReagentReplacementSelectionChoice.ExternalPump)
            {
                idle = true;
                _instrument.PumpsContainer.StartPump(PumpId.External);
            }
            if (idle)
            {
                _runningTimer = new Timer(PumpTimerCallback, null,  PumpActivationDuration, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Stops every pump, not only the selected one. Nulling the field is what tells a pending
        /// PumpTimerCallback to do nothing.
        /// </summary>
        private void StopPumpsAndTimer()
        {
            _instrument.PumpsContainer.StopAllPumps();
            if (_runningTimer != null)
            {
                _runningTimer.Dispose();
                _runningTimer = null;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and hops to the view's context. If Cancel or close already
        /// cleared _runningTimer, it returns without advancing; otherwise it moves Purge to
        /// ReplacementDone or WaterCleanning to ConnectInLetBottle.
        /// </summary>
        private void PumpTimerCallback(object state)
        {
            View.SynchronizationContext.Send(() =>
            {
                if (_runningTimer == null)
                {
                    return;
                }

                StopPumpsAndTimer();
                NextStep(ButtonState.None);
            });
        }

        /// <summary>
        /// Builds the device list with option ids 0, 1, 2 and so on, matching positions in
        /// _choiceList. Installed syringes come first: the first maps to SyringeOne and every later
        /// one to SyringeTwo, whatever its id. Installed pumps follow, mapped by their id.
        /// </summary>
        private void FillSelectionList()
        {
            int choice = 0;
            int syringeIndex = 0;
            foreach (SyringeId id in _instrument.Burette.InstalledSyringes)
            {
                _choiceList.Add(syringeIndex == 0 ? ReagentReplacementSelectionChoice.SyringeOne : ReagentReplacementSelectionChoice.SyringeTwo);
                View.AddChoice(choice, id.GetDescription());
                syringeIndex++;
                choice++;
            }
            foreach (PumpId id in _instrument.PumpsContainer.InstalledPumps)
            {
                switch (id)
                {
                    case PumpId.One:
                        _choiceList.Add(ReagentReplacementSelectionChoice.PumpOne);
                        break;

                    case PumpId.Two:
                        _choiceList.Add(ReagentReplacementSelectionChoice.PumpTwo);
                        break;

                    case PumpId.External:
                        _choiceList.Add(ReagentReplacementSelectionChoice.ExternalPump);
                        break;
                }
                // The option id advances for every pump; with one syringe and pump Two installed,
                // ids 0 and 1 stand for SyringeOne and PumpTwo.
                View.AddChoice(choice++, id.GetDescription());
            }
        }
    }
}
