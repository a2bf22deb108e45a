/*
 * Collects the sample weight for a run step, either typed by the user or streamed from a balance,
 * and hands it to the analysis sequencer. InitializePresentation sets up the numeric view from the
 * sample solution's acceptance limits. When SystemSettings.Balance is on, it also starts weight
 * acquisition and subscribes WeightHandler, which converts each reading and posts it to the view's
 * synchronization context. ProcessButtonSelected checks the value against the same limits, stores
 * it in the solution's Amount and signals Next, or stops the operation on Stop.
 * ProcessExternalCommand lets a VolumeRequired command take the same Select path.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// The RunContext passed in supplies the sequencer given to the base class, the solution whose
    /// Amount is filled in, and the weight provider used in balance mode.
    /// </summary>
    public class RunSampleWeightInputPresenter : SequencablePresenter<INumericalInputView>
    {
        #region Fields

        /// <summary>
        /// Context of Run procedure.
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// Sample solution.
        /// </summary>
        private readonly Solution _sampleSolution;

        /// <summary>
        /// System settings.
        /// </summary>
        private readonly SystemSettings _systemSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="RunSampleWeightInputPresenter"/> class.
        /// </summary>
        /// <param name="view">The associated view.</param>
        /// <param name="context">Context of Run procedure.</param>
        /// <param name="instrument">The instrument.</param>
        /// <param name="systemSettings">System settings.</param>
        public RunSampleWeightInputPresenter(INumericalInputView view, RunContext context, ToutatisInstrument instrument, SystemSettings systemSettings)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            // The solution reference is read once here, so every later read and the final Amount
            // write go to this object even if the context's Solution changes afterwards.
            _sampleSolution = context.Solution;
            _systemSettings = systemSettings;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);
            View.Text = _context.Application.Name;
            View.SetTitleIcon(TitleIcon.LoadersIcon);
            View.ValueName = Resources.WeightOfSample;
            // Bounds, resolution and unit come from the sample solution, and ProcessButtonSelected
            // checks against the same AmountAcceptanceLimit.
            View.Maximum = _sampleSolution.AmountAcceptanceLimit.Maximum;
            View.Minimum = _sampleSolution.AmountAcceptanceLimit.Minimum;
            View.Resolution = _sampleSolution.Amount.Resolution;
            if (_systemSettings.Balance)
            {
                // In balance mode the value starts at 0 with a waiting message, and stays there
                // until WeightHandler posts the first reading.
                _context.WeightProvider.StartAquisition();
                _context.WeightProvider.WeightReceived += WeightHandler;
                View.Value = 0.0;
                View.Description = Resources.BalanceWaitingMessage;
                View.DescriptionStatus = StatusIndicator.None;
            }
            else
            {
                // Without a balance, the stored amount is offered only when it lies inside the
                // limits, otherwise the minimum. For example, with limits 0.1 to 2.0 and a stored
                // 5, the view shows 0.1.
                if (_sampleSolution.Amount.Value <= _sampleSolution.AmountAcceptanceLimit.Maximum
                    && _sampleSolution.Amount.Value >= _sampleSolution.AmountAcceptanceLimit.Minimum)
                {
                    View.Value = _sampleSolution.Amount.Value;
                }
                else
                {
                    View.Value = _sampleSolution.AmountAcceptanceLimit.Minimum;
                }
            }

            View.Unit = _sampleSolution.Amount.Unit.ToString();
            // The required amount and its limits are announced through the communication manager
            // in both modes, after the view is set up.
            Instrument.CommunicationManager.SendAmountRequired(Resources.WeightOfSample, _sampleSolution.Amount, _sampleSolution.AmountAcceptanceLimit);
            Instrument.Player.PlaySound(SoundId.Information);
        }

        #endregion

        /// <summary>
        /// Handles each balance reading. Status errors only change the description and keep the
        /// last value. Valid readings are made positive, converted to the solution's unit and
        /// posted to the view.
        /// </summary>
        private void WeightHandler(object sender, EventArgs args)
        {
            // Event arguments of any other type are ignored.
            WeightReceivedEventArgs weightReceivedEventArgs = args as WeightReceivedEventArgs;
            if (weightReceivedEventArgs != null)
            {
                // A disconnected balance shows an error text and returns before the weight is
                // read.
                if (weightReceivedEventArgs.BalanceConnectionStatus == BalanceStatus.Disconnected)
                {
                    View.SynchronizationContext.Post(o =>
                                                         {
                                                             View.Description = Resources.BalanceIsDisconnected;
                                                             View.DescriptionStatus = StatusIndicator.Error;
                                                         }, args);
                    return;
                }

                // Bad receiving data format
                if (weightReceivedEventArgs.BalanceConnectionStatus == BalanceStatus.WrongFormat)
                {
                    View.SynchronizationContext.Post(o =>
                    {
                        View.Description = Resources.BalanceDataHasWrongFormat;
                        View.DescriptionStatus = StatusIndicator.Error;
                    }, args);
                    return;
                }

                // Negative readings are shown as positive, so -0.25 becomes 0.25.
                var weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Value);

                // Units are compared by their string form. A conversion happens only when the
                // solution's unit is mg or g, and for any other unit the raw magnitude is kept.
                if (weightReceivedEventArgs.WeightMagnitude.Unit.ToString() != _sampleSolution.Amount.Unit.ToString())
                {
                    switch (_sampleSolution.Amount.Unit)
                    {
                        case AmountUnit.mg:
                            weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Tomg());
                            break;
                        case AmountUnit.g:
                            weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Tog());
                            break;
                    }
                }

                // Update UI Elements
                View.SynchronizationContext.Post(o =>
                                                     {
                                                         View.Value = weightValue;
                                                         View.DescriptionStatus = StatusIndicator.Ok;
                                                         // The reading is always shown, even out of range,
                                                         // and only the description warns. With limits 10 to
                                                         // 50, a reading of 60 is displayed with the
                                                         // out-of-range text, and accepting it is left to the
                                                         // Select check.
                                                         if (weightValue > _sampleSolution.AmountAcceptanceLimit.Maximum
                             || weightValue < _sampleSolution.AmountAcceptanceLimit.Minimum)
                                                         {
                                                             View.Description = Resources.BalanceWeightOutOfRange;
                                                         }
                                                         else
                                                         {
                                                             View.Description = string.Empty;
                                                         }
                                                     }, args);
            }
        }

        #region Protected/private methods

        #region Abstract implementations

        /// <summary>
        /// Updates the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.Help, ButtonState.Select);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">State of the button selected.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.ProcessButtonSelected: value='{1}'", this, View.Value);
            // For every button except Select, acquisition stops and the handler is removed here.
            // Select waits until the value has passed validation, so a rejected value leaves the
            // balance still streaming.
            if (_systemSettings.Balance && buttonState != ButtonState.Select)
            {
                _context.WeightProvider.StopAquisition();
                _context.WeightProvider.WeightReceived -= WeightHandler;
            }
            switch (buttonState)
            {
                case ButtonState.Stop:
                    // When the stop button is pressed, the current analysis is stopped and the informations are removed from the queue.
                    _context.AnalysisSequencer.StopCurrentOperation();
                    _context.AnalysisSequencer.SetForegroundUserChoice(UserChoice.NewSample);
                    break;
                case ButtonState.Select:
                    Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.ProcessButtonSelected: Select, value={1}", this, View.Value), "KEY");
                    // A NaN boundary skips that side's check. With a maximum of 50, an entered 60
                    // shows the too-high message and returns without changing the amount or the
                    // sequencer.
                    double sampleSolutionAmountAcceptanceLimitUpperBoundary = _sampleSolution.AmountAcceptanceLimit.Maximum;
                    if (!double.IsNaN(sampleSolutionAmountAcceptanceLimitUpperBoundary) && View.Value > sampleSolutionAmountAcceptanceLimitUpperBoundary)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh, UserMessageBoxType.Ok, null);
                        return;
                    }
                    double sampleSolutionAmountAcceptanceLimitLowerBoundary = _sampleSolution.AmountAcceptanceLimit.Minimum;
                    if (!double.IsNaN(sampleSolutionAmountAcceptanceLimitLowerBoundary) && View.Value < sampleSolutionAmountAcceptanceLimitLowerBoundary)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow, UserMessageBoxType.Ok, null);
                        return;
                    }
                    // Reached only after both checks pass, so acquisition ends just when the value
                    // is accepted.
                    if (_systemSettings.Balance)
                    {
                        _context.WeightProvider.StopAquisition();
                        _context.WeightProvider.WeightReceived -= WeightHandler;
                    }
                    // The amount is written before Next is signalled to the sequencer.
                    _sampleSolution.Amount.Value = View.Value;
                    _context.AnalysisSequencer.SetForegroundUserChoice(UserChoice.Next);
                    break;
                // Back only has the balance side effect above and sends nothing to the sequencer.
                case ButtonState.Back:
                    break;
                default:
                    Logger.Log(LoggerSeverity.Error, string.Format(CultureInfo.InvariantCulture, "{0}.ProcessButtonSelected: Unknown button state: {1}", this, buttonState), "KEY");
                    break;
            }
        }

        /// <summary>
        /// Lets a remote command act as if the user entered the value and pressed Select, so it
        /// goes through the same range checks and messages.
        /// </summary>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.VolumeRequired:
                    // The parameter is unboxed directly to double.
                    double volumeToProvide = (double) command.Parameter;
                    try
                    {
                        View.Value = volumeToProvide;
                        ProcessButtonSelected(ButtonState.Select);
                    }
                    catch (FormatException)
                    {
                        Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                    }
                    // VolumeRequired is always reported as handled, whether the value was accepted
                    // or rejected.
                    return true;
                default:
                    // Other command types are left to the base presenter.
                    return base.ProcessExternalCommand(command);
            }
        }

        #endregion
        #endregion
    }
}
