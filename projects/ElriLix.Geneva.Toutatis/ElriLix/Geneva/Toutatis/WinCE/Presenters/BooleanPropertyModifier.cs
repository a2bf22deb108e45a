/*
 * Exposes a boolean setting as text for editing. Reads go through the getter, and writes are
 * parsed with Convert.ToBoolean, checked by Verifier and then passed to the setter.
 */
#region

using System;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class BooleanPropertyModifier : PropertyModifierBase<bool>
    {
        public BooleanPropertyModifier(Func<string> getter, Action<bool> setter, Func<bool, bool> verifier = null)
        {
            Getter = getter;
            Setter = setter;
            Verifier = verifier;
        }

        /// <summary>
        /// Without a setter the modifier is read-only, and writes are ignored.
        /// </summary>
        public BooleanPropertyModifier(Func<string> getter)
            : this(getter, null, null)
        {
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
                    // Only "True" or "False", in any case, parse. Other text raises
                    // FormatException, which is swallowed, so the value stays unchanged.
                    var booleanValue = Convert.ToBoolean(value);

                    if (Verifier(booleanValue))
                    {
                        Setter(booleanValue);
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
