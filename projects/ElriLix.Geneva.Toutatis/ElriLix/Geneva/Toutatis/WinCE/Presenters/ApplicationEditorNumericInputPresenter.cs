/*
 * Lets the user edit one numeric property of an application, picked through the shared editor
 * context, on a numeric input view. The constructor rejects any property whose modifier is neither
 * an IntegerPropertyModifier nor a DoublePropertyModifier. InitializePresentation then copies the
 * name, description, unit, range, resolution and current value into the view. On Ok the entered
 * value is checked against the modifier's verifier and range. If it passes, the value is written
 * back as text, the shared context is flagged only when that text changed, and navigation goes to
 * the application editor. Cancel goes there without writing anything.
 */
using System;
using System.Globalization;

using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter providing edition of applications' numeric properties.
    /// </summary>
    public class ApplicationEditorNumericInputPresenter : Presenter<INumericalInputView>
    {
        /// <summary>
        /// Shared with the other application editor presenters. CurrentProperty selects the
        /// property edited here, and the Dirty and ModifiedStatus flags carry the result back to
        /// them.
        /// </summary>
        private readonly ApplicationEditorContext _editorContext;
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationEditorNumericInputPresenter"/> class.
        /// </summary>
        /// <param name="view">The view observed and controled by this instance.</param>
        /// <param name="editorContext">The edition context shared between the application edition presenters.</param>
        /// <param name="instrument">The current instrument instance.</param>
        public ApplicationEditorNumericInputPresenter(
            INumericalInputView view,
            ApplicationEditorContext editorContext,
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            // This check lets every later cast rely on exactly one of the two modifier types
            // matching.
            if (!(_editorContext.CurrentProperty.Modifier is IntegerPropertyModifier)
                && !(_editorContext.CurrentProperty.Modifier is DoublePropertyModifier))
            {
                throw new ArgumentException("Bad property type. Only IntegerPropertyModifier and DoublePropertyModifier are supported.");
            }
        }

        /// <summary>
        /// Handles the presenter initialization.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.ToolTip);    // For now, no method icon exist

            EditableProperty property = _editorContext.CurrentProperty;

            View.ValueName = property.Name;
            View.Description = property.Description;

            if (property.Unit != null)
            {
                View.Unit = property.Unit;
            }

            IntegerPropertyModifier iModifier = property.Modifier as IntegerPropertyModifier;
            // A range is applied only when neither bound is the Int32 extreme. For example,
            // Minimum 0 with Maximum Int32.MaxValue counts as unbounded. In that case the view's
            // limits are left untouched, and integer resolution is not set either.
            if (iModifier != null && iModifier.Minimum != Int32.MinValue && iModifier.Maximum != Int32.MaxValue)
            {
                View.Minimum = iModifier.Minimum;
                View.Maximum = iModifier.Maximum;
                View.Resolution = Resolution.Integer;
            }

            DoublePropertyModifier dModifier = property.Modifier as DoublePropertyModifier;
            if (dModifier != null)
            {
                // A bound equal to the double extreme gives a difference of 0, so the range is
                // skipped. Any ordinary bound, such as 0, differs from the extreme by far more
                // than 0.1.
                if (Math.Abs(dModifier.Minimum - Double.MinValue) > 0.1 && Math.Abs(dModifier.Maximum - Double.MaxValue) > 0.1)
                {
                    View.Minimum = dModifier.Minimum;
                    View.Maximum = dModifier.Maximum;
                }

                // Unlike the integer branch, resolution is set whether or not a range was applied.
                // It falls back to one decimal.
                View.Resolution = (dModifier.Resolution.HasValue) ? dModifier.Resolution.Value : Resolution.OneDecimal;
            }

            double value;
            // If the stored text does not parse, the view keeps its previous value. A parsed NaN
            // is shown as 0.
            if (ParseHelper.TryParse(property.Modifier.TextValue, out value))
            {
                View.Value = Double.IsNaN(value) ? 0 : value;
            }
        }

        /// <summary>
        /// Updates buttons states
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Clear, ButtonState.Ok);
        }

        /// <summary>
        /// Processes the button selected
        /// </summary>
        /// <param name="buttonState">The current button state</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    break;

                case ButtonState.Ok:
                    // Because the constructor guarantees one of the two modifier types, at most
                    // one of the following blocks sets this flag.
                    bool valueOutOfRange = false;
                    // Determine whether a range has been applied
                    var rangedDModifier = _editorContext.CurrentProperty.Modifier as DoublePropertyModifier;
                    if (rangedDModifier != null)
                    {
                        // The value is rejected if the modifier's verifier refuses it or it lies
                        // outside Minimum..Maximum. With unbounded extremes, only the verifier can
                        // reject it.
                        valueOutOfRange = !rangedDModifier.Verifier(View.Value) || View.Value > rangedDModifier.Maximum || View.Value < rangedDModifier.Minimum;
                    }

                    var rangedIModifier = _editorContext.CurrentProperty.Modifier as IntegerPropertyModifier;
                    if (rangedIModifier != null)
                    {
                        // The verifier sees the floored value, but the range test uses the raw
                        // one. For example, 10.5 with Maximum 10 is rejected even though the
                        // verifier was given 10.
                        valueOutOfRange = !rangedIModifier.Verifier((int)Math.Floor(View.Value)) || View.Value > rangedIModifier.Maximum || View.Value < rangedIModifier.Minimum;
                    }

                    // Verify if value is out of range
                    if (valueOutOfRange)
                    {
                        // The presenter stays on this screen so the user can correct the entry.
                        // Nothing is written and no navigation happens.
                        View.ShowUserMessageBox(Properties.Resources.ApplicationEditorStringInputPresenterValueOutOfRange, UserMessageBoxType.Error, null);
                    }
                    else // or set new value
                    {
                        string oldValue = _editorContext.CurrentProperty.Modifier.TextValue;
                        // The comparison below is on text, so a change in formatting alone counts
                        // as a change. A stored "5.0" re-entered as 5 becomes "5" and marks the
                        // context dirty.
                        _editorContext.CurrentProperty.Modifier.TextValue = View.Value.ToString(CultureInfo.CurrentCulture);

                        if (oldValue != _editorContext.CurrentProperty.Modifier.TextValue)
                        {
                            _editorContext.Dirty = true;
                            // Or-ing accumulates the flag, so a modification recorded by an
                            // earlier edit is never cleared here.
                            _editorContext.ModifiedStatus |= _editorContext.CurrentProperty.Modifier.IsApplicationModified;
                        }

                        this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationEditor);
                    }
                    break;
                default:
                    // Buttons this screen does not handle itself, such as the home button, are
                    // left to the base presenter.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
