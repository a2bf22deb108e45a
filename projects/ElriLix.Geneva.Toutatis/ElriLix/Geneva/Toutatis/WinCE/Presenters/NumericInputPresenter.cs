/*
 * A numeric entry screen driven by a NumericInput<double>. It copies the label, resolution, value,
 * unit and bounds into the view. On Select it checks the entered value against the bounds, each
 * rounded to the resolution's number of digits, writes the value back and invokes the data's
 * ActionOnSelect, which decides what happens next. Only Select is offered; any other button is
 * logged as an error and ignored.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class NumericInputPresenter : Presenter<INumericalInputView>
    {
        private readonly NumericInput<double> _data;

        public NumericInputPresenter(INumericalInputView view, NumericInput<double> data, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _data = data;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            View.ValueName = _data.InformationMessage;
            View.Resolution = _data.Resolution;
            View.Value = _data.Value;
            View.Unit = _data.Unit;
            View.Maximum = _data.Maximum;
            View.Minimum = _data.Minimum;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Invalid, ButtonState.Invalid, ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            var cultureInfo = CultureInfo.InvariantCulture;
            switch (buttonState)
            {
                case ButtonState.Select:
                    // Rounding uses the digit count of the resolution: with 2 digits, a maximum of
                    // 9.996 becomes 10.00, so an entry of 10 passes.
                    var maximum = Math.Round(_data.Maximum, _data.Resolution.NumberOfDigits());
                    // Math.Round of NaN stays NaN, so a NaN bound disables this check.
                    if (!double.IsNaN(maximum) && View.Value > maximum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh, UserMessageBoxType.Warning, null);
                        return;
                    }

                    var minimum = Math.Round(_data.Minimum, _data.Resolution.NumberOfDigits());
                    if (!double.IsNaN(minimum) && View.Value < minimum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow, UserMessageBoxType.Warning, null);
                        return;
                    }
                    // The value is stored only after both bounds pass; this presenter does no
                    // navigation itself and leaves the next step to ActionOnSelect.
                    _data.Value = View.Value;
                    Logger.Log(LoggerSeverity.Debug, string.Format(cultureInfo, "{0}.ProcessButtonSelected: Select, value={1}", this, View.Value), "KEY");
                    _data.ActionOnSelect();
                    break;
                default:
                    Logger.Log(LoggerSeverity.Error, string.Format(cultureInfo, "{0}.ProcessButtonSelected: Unknown button state: {1}", this, buttonState), "KEY");
                    break;
            }
        }
    }
}
