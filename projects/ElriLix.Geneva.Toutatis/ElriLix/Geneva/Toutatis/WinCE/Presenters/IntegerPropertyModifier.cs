/*
 * Exposes an integer setting as text. Reads come from the getter, and writes are parsed with
 * Convert.ToInt32, checked by Verifier and passed to the setter. A read-only modifier ignores
 * writes.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class IntegerPropertyModifier : PropertyModifierBase<int>
    {
        #region Private field

        // Set default values
        private int _maximum = Int32.MaxValue;
        /// <summary>
        /// Together with _maximum, this covers the full Int32 range until a caller narrows it.
        /// </summary>
        private int _minimum = Int32.MinValue;

        #endregion

        public IntegerPropertyModifier(Func<string> getter, Action<int> setter, Func<int, bool> verifier = null)
        {
            Getter = getter;
            Setter = setter;
            Verifier = verifier;
        }

        /// <summary>
        /// Without a setter the modifier is read-only.
        /// </summary>
        public IntegerPropertyModifier(Func<string> getter)
            : this(getter, null, null)
        {
        }

        public int Maximum
        {
            get
            {
                return _maximum;
            }

            set
            {
                _maximum = value;
            }
        }

        public int Minimum
        {
            get
            {
                return _minimum;
            }

            set
            {
                _minimum = value;
            }
        }

        public override string TextValue
        {
            get
            {
                return Getter();
            }

            set
            {
                if (IsReadOnly)
                {
                    return;
                }

                try
                {
                    // Text such as "12.5" or "abc" raises FormatException, and "3000000000"
                    // exceeds Int32 and raises OverflowException. Both are swallowed, so the
                    // setting keeps its old value.
                    var toSet = Convert.ToInt32(value);

                    if (Verifier(toSet))
                    {
                        Setter(toSet);
                    }
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }
        }
    }
}
