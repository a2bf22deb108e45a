/*
 * Exposes a string setting for editing. Writes skip any conversion and go to the setter only when
 * Verifier accepts them, and they are ignored when there is no setter.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class StringPropertyModifier : PropertyModifierBase<string>
    {
        public StringPropertyModifier(Func<string> getter, Action<string> setter, Func<string, bool> verifier = null)
        {
            Getter = getter;
            Setter = setter;
            Verifier = verifier;
        }

        /// <summary>
        /// The getter-only form has no setter, so it is read-only.
        /// </summary>
        public StringPropertyModifier(Func<string> getter)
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

                if (Verifier(value))
                {
                    Setter(value);
                }
            }
        }
    }
}
