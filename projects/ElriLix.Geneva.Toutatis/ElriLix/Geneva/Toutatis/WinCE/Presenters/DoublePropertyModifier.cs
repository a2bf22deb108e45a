/*
 * Exposes a double setting as text. Reads come from the getter, and writes are parsed, checked by
 * Verifier and handed to the setter. Input that fails to parse has no effect.
 */
#region

using System;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class DoublePropertyModifier : PropertyModifierBase<double>
    {
        public DoublePropertyModifier(Func<string> getter, Action<double> setter, Func<double, bool> verifier = null)
        {
            // Minimum and Maximum start at the full double range and Resolution at null. A caller
            // can narrow them through the public setters.
            Minimum = Double.MinValue;
            Maximum = Double.MaxValue;
            Resolution = null;

            Getter = getter;
            Setter = setter;
            Verifier = verifier;
        }

        public DoublePropertyModifier(Func<string> getter)
            : this(getter, null, null)
        {
        }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public Resolution? Resolution { get; set; }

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
                    var toSet = Convert.ToDouble(value);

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
