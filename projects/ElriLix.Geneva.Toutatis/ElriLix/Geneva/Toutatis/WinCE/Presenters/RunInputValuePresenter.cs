/*
 * Handles a step of an analysis sequence that asks the operator for a numeric value. The
 * constructor requires the sequencer's current worker to be an IInputValueWorker and takes the
 * worker's method definition. Initialization shows the method's message, resolution, unit and
 * limits, then prefills the value from the context's input value provider. When the provider
 * returns NaN, it uses the midpoint of the acceptance limits instead. On Continue, a value within
 * the limits is written to the worker and the sequencer skips the current operation; a value
 * outside them shows an error and the step stays open. Stop stops the current operation.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunInputValuePresenter : SequencablePresenter<IRunInputValueView>
    {

        #region Fields (3)

        private readonly RunContext _context;
        private readonly IInputValueWorker _worker;
        private readonly InputValueMethod _inputValueMethod;

        #endregion Fields

        #region Constructors (1)

        public RunInputValuePresenter(IRunInputValueView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // The null check comes first so the error tells a missing worker apart from a worker
            // of the wrong type.
            if (context.AnalysisSequencer.CurrentOperationWorker == null) {
                throw new InvalidOperationException("Context's Current Operation Worker is a null reference");
            }

            _context = context;
            _worker = context.AnalysisSequencer.CurrentOperationWorker as IInputValueWorker;
            if (_worker == null) {
                throw new InvalidOperationException("Worker is not of type IInputValueWorker");
            }

            // The method definition is read once and used both to set up the view and to check the
            // entered value.
            _inputValueMethod = _worker.Method;
        }

        #endregion Constructors

        #region Methods (3)

        // Protected Methods (3)

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Trace, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

            // Home is disabled while this analysis step is shown.
            HomeButtonState = false;
            SetRunformations(_context);
            View.ProgressMessage = Resources.ApplicationAnalysisInProgress;

            View.SetValueInformation(
                _inputValueMethod.Message,
                _inputValueMethod.Resolution,
                MeasurementUnit.GetMeasurementUnit(_inputValueMethod.MeasureId),
                _inputValueMethod.AcceptanceLimit
            );
            // The stored value is looked up by application name, method name and result name.
            double value = _context.InputValueProvider.GetValue(
                _context.Application.Name, _inputValueMethod.Name, _inputValueMethod.ResultName
            );

            if (Double.IsNaN(value))
            {
                // A NaN from the provider falls back to the midpoint of the limits; for example,
                // minimum 2 and maximum 8 give 5.
                value = (_inputValueMethod.AcceptanceLimit.Maximum + _inputValueMethod.AcceptanceLimit.Minimum) / 2;
            }

            View.Value = value;
            View.StirringSpeedPercent = _worker.StirrerSpeed;
            View.StirringVisible = true;
            Instrument.Player.PlaySound(SoundId.Information);
        }

        protected override void UpdateButtonsState()
        {
            // Stop and Help are combined as flags in the first button slot.
            View.SetButtonsState(ButtonState.Stop | ButtonState.Help, ButtonState.StartNext, ButtonState.Continue);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;
                case ButtonState.Continue:
                    double value = View.Value;
                    // Both bounds are inclusive: with a maximum of 8, the value 8 is accepted and
                    // 8.1 shows the too-high message.
                    if (value > _inputValueMethod.AcceptanceLimit.Maximum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh, UserMessageBoxType.MessageBoxErrorYesNo, null);
                    }
                    else if (value < _inputValueMethod.AcceptanceLimit.Minimum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow, UserMessageBoxType.MessageBoxErrorYesNo, null);
                    }
                    else
                    {
                        // The value is stored on the worker before the sequencer moves past this
                        // operation, so the worker already holds it when the sequence continues.
                        _worker.Value = value;
                        _context.AnalysisSequencer.SkipCurrentOperation();
                    }

                    break;
                default:
                    // Buttons other than Stop and Continue keep the base presenter's handling.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion Methods (3)
    }
}
