/*
 * Collects the weight of the standard for a titrant or volume calibration step, either typed in or
 * streamed from a balance when the system setting enables one. InitializePresentation bounds the
 * input to the standard solution's acceptance limits, starts balance acquisition, subscribes
 * WeightHandler and announces the required amount to the communication manager. WeightHandler
 * posts each reading to the view. Select checks the value against the limits, stops the balance,
 * stores the value in the standard solution and tells the sequencer to continue. A WeightValue
 * external command injects a value and runs the same Select path.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class TitrantCalibrationWeightInputPresenter : SequencablePresenter<INumericalInputView>
    {
        private readonly StandardSolution _standardSolution;
        private readonly TitrantCalibrationSequencer _sequencer;
        private readonly RunContext _context;
        private readonly SystemSettings _systemSettings;

        public TitrantCalibrationWeightInputPresenter(INumericalInputView view, RunContext context,
                                                      ToutatisInstrument instrument,
                                                      SystemSettings systemSettings)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // Both as casts yield null for other types, and the members below dereference these
            // fields without a check. The context must therefore carry a StandardSolution and a
            // TitrantCalibrationSequencer.
            _standardSolution = context.Solution as StandardSolution;
            _sequencer = context.AnalysisSequencer as TitrantCalibrationSequencer;
            _context = context;
            _systemSettings = systemSettings;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            // A calibration type of None means a titrant calibration; any other value shows the
            // volume calibration title.
            View.Text = _context.VolumeCalibrationType == VolumeCalibrationType.None ?
                Resources.TitrantCalibration : Resources.VolumeCalibration;
            View.SetTitleIcon(TitleIcon.Reactive);
            View.ValueName = Resources.WeightOfStandard;
           
            // Any value left in the view is clamped into the acceptance limits. For limits 0.1 to
            // 2, a leftover 5 becomes 2 and a leftover 0.05 becomes 0.1.
            if (_standardSolution.AmountAcceptanceLimit.Maximum < View.Value)
            {
                View.Value = _standardSolution.AmountAcceptanceLimit.Maximum;
            }
            View.Maximum = _standardSolution.AmountAcceptanceLimit.Maximum;
            
            if (_standardSolution.AmountAcceptanceLimit.Minimum > View.Value)
            {
                View.Value = _standardSolution.AmountAcceptanceLimit.Minimum;
            }
            View.Minimum = _standardSolution.AmountAcceptanceLimit.Minimum;
            View.Resolution = _standardSolution.Amount.Resolution;

            // With a balance, the value starts at 0 and waits for readings; the handler is
            // attached right after acquisition starts.
            if(_systemSettings.Balance)
            {
                _context.WeightProvider.StartAquisition();
                _context.WeightProvider.WeightReceived += WeightHandler;
                View.Value = 0;
                View.Description = Resources.BalanceWaitingMessage;
                View.DescriptionStatus = StatusIndicator.Neutral;
            }
            else
            {
                // Without a balance, the stored amount is proposed if it lies within the limits;
                // otherwise the minimum is proposed.
                if (_standardSolution.Amount.Value <= _standardSolution.AmountAcceptanceLimit.Maximum &&
                    _standardSolution.Amount.Value >= _standardSolution.AmountAcceptanceLimit.Minimum)
                {
                    View.Value = _standardSolution.Amount.Value;
                }
                else
                {
                    View.Value = _standardSolution.AmountAcceptanceLimit.Minimum;
                }
            }

            View.Unit = _standardSolution.Amount.Unit.ToString();
            // The required amount and its limits are sent on every initialization, in both balance
            // and manual modes.
            Instrument.CommunicationManager.SendAmountRequired(Resources.WeightOfSample, _standardSolution.Amount,
                                                               _standardSolution.AmountAcceptanceLimit);
            Instrument.Player.PlaySound(SoundId.Information);
    
        }

        private void WeightHandler(object sender, EventArgs args)
        {
            // Event argument types other than WeightReceivedEventArgs are ignored.
            var weightReceivedEventArgs = args as WeightReceivedEventArgs;
            if(weightReceivedEventArgs != null)
            {
                // A disconnected balance or badly formatted data only changes the description to
                // an error and returns, leaving the last good reading on screen.
                if(weightReceivedEventArgs.BalanceConnectionStatus == BalanceStatus.Disconnected)
                {
                    // Post queues the update on the view's context without blocking the caller;
                    // the lambda does not use the args passed with it.
                    View.SynchronizationContext.Post((o) =>
                    {
                        View.Description = Resources.BalanceIsDisconnected;
                        View.DescriptionStatus = StatusIndicator.Error;
                    }, args);
                   
                    return;
                }


                if (weightReceivedEventArgs.BalanceConnectionStatus == BalanceStatus.WrongFormat)
                {
                    View.SynchronizationContext.Post((o) =>
                    {
                        View.Description = Resources.BalanceDataHasWrongFormat;
                        View.DescriptionStatus = StatusIndicator.Error;
                    }, args);
                  
                    return;
                }
                
                // Negative readings are taken as their magnitude, so -0.25 g is shown as 0.25.
                var weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Value);

                // Transform correctly depending on the amount expected
                if (weightReceivedEventArgs.WeightMagnitude.Unit.ToString() !=
                    _standardSolution.Amount.Unit.ToString())
                {
                    switch (_standardSolution.Amount.Unit)
                    {
                        case AmountUnit.g:
                            weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Tog());
                            break;
                        case AmountUnit.mg:
                             weightValue = Math.Abs(weightReceivedEventArgs.WeightMagnitude.Tomg());
                            break;
                    }

                }
                

                View.SynchronizationContext.Post((o) =>
                {
                    View.Value = weightValue;
                    View.DescriptionStatus = StatusIndicator.Ok;
                    // An out-of-range reading is still shown with an Ok status and only flagged in
                    // the description; Select is what rejects it.
                    if (weightValue > _standardSolution.AmountAcceptanceLimit.Maximum ||
                        weightValue < _standardSolution.AmountAcceptanceLimit.Minimum)
                    {
                        View.Description = Resources.BalanceWeightOutOfRange;
                    }
                    else
                    {
                        View.Description = String.Empty;
                    }
                }, args);
                
            }
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Keyboard, ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Every button other than Select ends acquisition and detaches the handler before its
            // own handling, including Cancel and the default path. Select does this only after its
            // range checks pass, so a rejected value leaves the balance feeding the view.
            if (_systemSettings.Balance && buttonState != ButtonState.Select)
            {
                _context.WeightProvider.StopAquisition();
                _context.WeightProvider.WeightReceived -= WeightHandler;
            }

            var culture = CultureInfo.InvariantCulture;
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    _sequencer.StopCurrentOperation();
                    _sequencer.SetForegroundUserChoice(UserChoice.Exit);
                    break;

                case ButtonState.Select:
                    Logger.Log(LoggerSeverity.Debug,
                        String.Format(culture, "{0}.ProcessButtonSelected: Select, value={1}", this, View.Value),
                        "KEY");

                    // Check for too high value
                    var max = _standardSolution.AmountAcceptanceLimit.Maximum;
                    // A NaN limit disables that check; for example, a NaN Maximum lets any high
                    // value through to the minimum test.
                    if (!double.IsNaN(max) && View.Value > max)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh, UserMessageBoxType.Ok, null);
                        return;
                    }
                    // Check for too low value
                    var min = _standardSolution.AmountAcceptanceLimit.Minimum;
                    if (!double.IsNaN(min) && View.Value < min)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow, UserMessageBoxType.Ok, null);
                        return;
                    }

                    if (_systemSettings.Balance)
                    {
                        _context.WeightProvider.StopAquisition();
                        _context.WeightProvider.WeightReceived -= WeightHandler;
                    }

                    // Store the entered sample amount in the sample
                    _standardSolution.Amount.Value = View.Value;

                    // Next lets the sequencer continue past this input, whereas Cancel stops the
                    // operation and answers Exit.
                    _sequencer.SetForegroundUserChoice(UserChoice.Next);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    // Any button not listed, such as Keyboard, goes to the base handler and is
                    // then logged at Error level as unknown.
                    Logger.Log(LoggerSeverity.Error,
                        String.Format(culture, "{0}.ProcessButtonSelected: Unknown button state: {1}", this, buttonState),
                        "KEY");
                    break;
            }
        }

        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.WeightValue:
                    // The parameter is unboxed as a double and goes through the same range checks
                    // as a manual Select. An out-of-range weight therefore opens a message box
                    // instead of advancing.
                    var weightValue = (double)command.Parameter;
                    try
                    {
                        // Set the View Value 
                        View.Value = weightValue;
                        // The send a Select ButtonState to validate this value
                        ProcessButtonSelected(ButtonState.Select);
                    }
                    catch (FormatException)
                    {
                        Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                    }

                    return true;

                default:
                    // Other command types are left to the base presenter.
                    return base.ProcessExternalCommand(command);
            }
        }
    }
}
