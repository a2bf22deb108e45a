/*
 * Manages one shaded band on a chart, drawn as a Renvaren Strip that spans the range from Minimum to
 * Maximum. The constructor builds the strip and calls Reset, which hides it, zeroes both limits
 * and leaves it as the only member of the chart's strip collection. Visible, Minimum, Maximum and
 * Show change the strip only when the value actually differs, and each effective change raises
 * LimitChanged once.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using System;
    using System.Drawing;
    using Renvaren.Drawing;
    using Renvaren.UICharts;

    /// <summary>
    /// Defines an acceptance limit an area delimited with two delimiters the minimum and the maximum value.
    /// <para>Specification 10.2.5 for the control element.</para>
    /// </summary>
    public sealed class XYAxisAcceptanceLimit
    {
        #region fields
        /// <summary>The evenement called when the limit changes.</summary>
        private EventHandler _limitChanged = delegate { };

        /// <summary>Contains the strips of the parent chart.</summary>
        private readonly StripCollection _strips;

        /// <summary>The strip.</summary>
        private readonly Strip _strip;
        #endregion

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="XYAxisAcceptanceLimit"/> class.
        /// </summary>
        /// <param name="strips">The strip collection.</param>
        internal XYAxisAcceptanceLimit(StripCollection strips)
        {
            _strips = strips;
            // These are two opaque pale greens. The gradient runs from the paler shade to the
            // lighter one and back, filled vertically.
            Color pale = ColorEx.FromArgb(255, 200, 255, 200);
            Color paleHL = ColorEx.FromArgb(255, 228, 255, 228);
            Strip strip = new Strip();
            strip.Gradient = new GradientColor(pale, paleHL, paleHL, pale, 25, 75, FillDirection.Vertical);
            _strip = strip;
            // The strip joins the chart's collection only inside Reset, so this call is what makes
            // the band part of the chart.
            Reset();
        }
        #endregion

        #region events
        /// <summary>
        /// Occurs when the limit changes.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        public event EventHandler LimitChanged
        {
            add { _limitChanged += value; }
            remove { _limitChanged -= value; }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets a value indicating whether the limit is visible.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        public bool Visible
        {
            get
            {
                return _strip.Visible;
            }

            set
            {
                // Assigning the current value returns early and raises no LimitChanged.
                if (_strip.Visible == value)
                {
                    return;
                }

                _strip.Visible = value;
                OnAcceptanceLimitChanged();
            }
        }

        /// <summary>
        /// Gets or sets the minimum value the acceptance limit will display.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        public double Minimum
        {
            get
            {
                return _strip.Range.Min;
            }

            set
            {
                // 5e-323 is just above the smallest positive double. The check therefore treats
                // only an identical value, or one differing by that one step, as unchanged. A NaN
                // value always fails the test and is applied.
                if (Math.Abs(value - _strip.Range.Min) < 5e-323)
                {
                    return;
                }

                // The new range keeps the current Maximum. No check ensures that the minimum stays
                // below the maximum.
                _strip.Range = new ValueRange(value, Maximum); 
                OnAcceptanceLimitChanged();
            }
        }

        /// <summary>
        /// Gets or sets the maximum value the acceptance limit will display.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        public double Maximum
        {
            get
            {
                return _strip.Range.Max;
            }

            set
            {
                if (Math.Abs(value - _strip.Range.Max) < 5e-323)
                {
                    return;
                }

                // The new range keeps the current Minimum, so setting Maximum then Minimum takes
                // two range rebuilds and two events.
                _strip.Range = new ValueRange(Minimum, value);
                OnAcceptanceLimitChanged();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Shows the area and limits within the limits given.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        /// <param name="minimum">The minimum limit.</param>
        /// <param name="maximum">The maximum limit.</param>
        public void Show(double minimum, double maximum)
        {
            // The early return happens only when the band is already visible and both bounds
            // match. Showing a hidden band with the same bounds still shows it.
            if (_strip.Visible && Math.Abs(minimum - _strip.Range.Min) < 5e-323 && Math.Abs(maximum - _strip.Range.Max) < 5e-323)
            {
                return;
            }

            // The strip is written directly rather than through the Visible property. As a result,
            // turning the band on and moving it raises a single LimitChanged instead of two.
            _strip.Visible = true;
            _strip.Range = new ValueRange(minimum, maximum);
            OnAcceptanceLimitChanged();
        }

        /// <summary>
        /// Reset the acceptance limits.
        /// <para>Specification 10.2.5 for the control element.</para>
        /// </summary>
        public void Reset()
        {
            // Each of these three setters raises its own event when its value changes, so one
            // Reset can raise LimitChanged up to three times.
            Visible = false;
            Minimum = 0;
            Maximum = 0;
            // Clearing removes every other strip from the parent chart's collection. Re-adding
            // leaves this band as the only strip.
            _strips.Clear();
            _strips.Add(_strip);
        }
        #endregion

        #region overriden methods
        /// <summary>
        /// Returns a string that represents the <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A string that represents the System.Object.
        /// </returns>
        public override string ToString()
        {
            // Both bounds are formatted to three decimals in the current culture, for example
            // "Acceptance: visible=True, range= [6.800 to 7.200]".
            return string.Format("Acceptance: visible={0}, range= [{1:0.000} to {2:0.000}]", Visible, Minimum, Maximum);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Raises the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYAxisAcceptanceLimit.LimitChanged event.
        /// </summary>
        private void OnAcceptanceLimitChanged()
        {
            _limitChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
