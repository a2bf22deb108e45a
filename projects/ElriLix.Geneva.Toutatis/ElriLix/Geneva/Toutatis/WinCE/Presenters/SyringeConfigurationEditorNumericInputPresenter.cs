/*
 * Edits one integer or double property of a syringe configuration on a numeric input screen. The
 * constructor accepts only properties whose modifier is an IntegerPropertyModifier or a
 * DoublePropertyModifier. Initialization copies name, description, unit, bounds and resolution to
 * the view and shows the parsed current value. Validate checks the entered value against the
 * modifier's verifier and bounds, writes it back as current-culture text, marks the editor context
 * as changed when the text differs, and returns to application editing.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeConfigurationEditorNumericInputPresenter : Presenter<INumericalInputView>
    {
        private readonly SyringeConfigurationEditorContext _editorContext;

        public SyringeConfigurationEditorNumericInputPresenter(INumericalInputView view, SyringeConfigurationEditorContext editorContext, ToutatisInstrument instrument) : base(view, instrument)
        {
            _editorContext = editorContext;

            // CurrentProperty and its Modifier are read here, so both must be set on the editor
            // context before construction; any other modifier type throws ArgumentException.
            if (!(_editorContext.CurrentProperty.Modifier is IntegerPropertyModifier) && !(_editorContext.CurrentProperty.Modifier is DoublePropertyModifier))
                throw new ArgumentException("Bad property type. Only IntegerPropertyModifier and DoublePropertyModifier are supported.");
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Notice, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.ApplicationEditorSyringeConfigurationEditor);

            var property = _editorContext.CurrentProperty;
            View.ValueName = property.Name;
            View.Description = property.Description;
            if (property.Unit != null)
                View.Unit = property.Unit;

            var integerModifier = property.Modifier as IntegerPropertyModifier;
            // Bounds and integer resolution reach the view only when both limits differ from the
            // int extremes; for example Minimum 0 with Maximum int.MaxValue sets neither bounds
            // nor resolution.
            if (integerModifier != null && integerModifier.Minimum != int.MinValue && integerModifier.Maximum != int.MaxValue)
            {
                View.Minimum = integerModifier.Minimum;
                View.Maximum = integerModifier.Maximum;
                View.Resolution = Resolution.Integer;
            }

            var doubleModifier = property.Modifier as DoublePropertyModifier;
            if (doubleModifier != null)
            {
                // Double limits count as unset when within 0.1 of double.MinValue or
                // double.MaxValue; the resolution defaults to SixDecimals when the modifier gives
                // none.
                if (Math.Abs(doubleModifier.Minimum - double.MinValue) > 0.1 && Math.Abs(doubleModifier.Maximum - double.MaxValue) > 0.1)
                {
                    View.Minimum = doubleModifier.Minimum;
                    View.Maximum = doubleModifier.Maximum;
                }

                View.Resolution = (doubleModifier.Resolution.HasValue ? doubleModifier.Resolution.Value : Resolution.SixDecimals);
            }

            double value;
            // A NaN result is shown as 0; when parsing fails, the view's value is left as it was.
            if (ParseHelper.TryParse(property.Modifier.TextValue, out value))
                View.Value = double.IsNaN(value) ? 0 : value;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Home, ButtonState.Clear, ButtonState.Validate);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch(buttonState)
            {
            case ButtonState.Home:
                OnNavigationRequested(NavigationMode.GoTo,NavigationProfile.AppEditApplicationEditing);
                break;
            case ButtonState.Validate:
                // Only the check for the property's actual modifier type runs, since exactly one
                // of the two casts succeeds.
                bool isValueOutOfRange = false;

                var doubleModifier = _editorContext.CurrentProperty.Modifier as DoublePropertyModifier;
                if(doubleModifier != null)
                    isValueOutOfRange = !doubleModifier.Verifier(View.Value) || View.Value > doubleModifier.Maximum || View.Value < doubleModifier.Minimum;

                var integerModifier = _editorContext.CurrentProperty.Modifier as IntegerPropertyModifier;
                if(integerModifier != null)
                    isValueOutOfRange = !integerModifier.Verifier((int) Math.Floor(View.Value)) || View.Value > integerModifier.Maximum || View.Value < integerModifier.Minimum;

                if(isValueOutOfRange)
                {
                    View.ShowUserMessageBox(Resources.ApplicationEditorStringInputPresenterValueOutOfRange, UserMessageBoxType.ValueOutOfRange, null);
                    // The value is not stored and the screen stays open, so the user can correct
                    // it.
                    break;
                }
                var originalValue = _editorContext.CurrentProperty.Modifier.TextValue;
                _editorContext.CurrentProperty.Modifier.TextValue = View.Value.ToString(CultureInfo.CurrentCulture);
                // Comparing text means re-entering the same number leaves the context clean.
                if (originalValue != _editorContext.CurrentProperty.Modifier.TextValue)
                {
                    _editorContext.Dirty = true;
                    // ModifiedStatus is ORed, so once any edit has set it, later edits cannot
                    // clear it.
                    _editorContext.ModifiedStatus |= _editorContext.CurrentProperty.Modifier.IsApplicationModified;
                }

                OnNavigationRequested(NavigationMode.GoTo, NavigationProfile.AppEditApplicationEditing);
                break;
            default:
                base.ProcessButtonSelected(buttonState);
                break;
            }
        }
    }
}
