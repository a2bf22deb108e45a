/*
 * A closed interval of doubles that keeps Minimum no greater than Maximum: when a setter crosses
 * the other bound, that bound is pushed along. A new Range spans the full double range, so Include
 * accepts any valid value until bounds are set. Equality and hashing use both bounds, and the
 * XmlInclude lets serialized ranges carry AcceptanceLimit instances.
 */
using System;
using System.Xml.Serialization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    [XmlInclude(typeof(AcceptanceLimit))]
    public class Range
    {
        #region Constructors

        public Range()
        {
            // The fields are written directly, bypassing the setters, to the widest possible
            // values.
            _minimum = double.MinValue;
            _maximum = double.MaxValue;
        }

        public Range(double minimum, double maximum)
            : this()
        {
            // The bounds are set in order, starting from the full span. For example, Range(5, 2)
            // first sets Minimum to 5 (Maximum stays at MaxValue). Then Maximum 2 lowers Minimum
            // to 2, giving [2..2].
            Minimum = minimum;
            Maximum = maximum;
        }

        #endregion

        #region Properties

        public double Minimum {
            get { return _minimum; }
            set {
                if (!value.HasValue())
                    throw new ArgumentOutOfRangeException("value", "Minimum should be a valid numeric value");

                // A value almost equal to the current minimum is ignored, so tiny differences
                // never move either bound.
                if (_minimum.AlmostEqual(value) == true)
                    return;

                // The maximum follows a minimum that passes it: with [0..10], setting Minimum to
                // 15 gives [15..15].
                if (_maximum < value)
                    _maximum = value;

                _minimum = value;
            }
        }

        public double Maximum {
            get { return _maximum; }
            set {
                if (!value.HasValue())
                    throw new ArgumentOutOfRangeException("value", "Maximum should be a valid numeric value");

                if (_maximum.AlmostEqual(value) == true)
                    return;

                // The minimum follows a maximum that falls below it: with [0..10], setting Maximum
                // to -3 gives [-3..-3].
                if (_minimum > value)
                    _minimum = value;

                _maximum = value;
            }
        }

        #endregion

        #region Methods

        public virtual bool Include(double value)
        {
            // A value failing HasValue lies outside every range. Both bounds are inclusive.
            if (!value.HasValue())
                return false;

            return (value >= Minimum) && (value <= Maximum);
        }

        #region Helpers

        public override bool Equals(Object obj)
        {
            Range other = obj as Range;
            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(Minimum, other.Minimum);
            result &= EqualityHelper.AreEquals(Maximum, other.Maximum);
            return result;
        }

        public override int GetHashCode()
        {
            var code = 17;
            code = EqualityHelper.AddToHashCode(code, Minimum);
            code = EqualityHelper.AddToHashCode(code, Maximum);
            return code;
        }

        public override string ToString()
        {
            // No format provider is given, so the current culture decides the decimal separator.
            return string.Format("[{0:0.000}..{1:0.000}]", Minimum, Maximum);
        }

        #endregion

        #endregion

        #region Fields

        private double _minimum;
        private double _maximum;

        #endregion
    }
}
