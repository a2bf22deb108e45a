/*
 * Exposes a setting chosen from a list of strings. Writes are passed unchanged to Verifier and, if
 * accepted, to the setter.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class EnumPropertyModifier : PropertyModifierBase<string>
    {
        public EnumPropertyModifier(Func<string> getter, Action<string> setter, Func<string, bool> verifier, IEnumerable<string> choiceList)
        {
            Getter = getter;
            Setter = setter;
            Verifier = verifier;
            // The choices are copied into a new list, so later changes to the source sequence do
            // not show here.
            ChoiceList = new List<string>(choiceList);
        }

        /// <summary>
        /// The getter-only form has no setter, so it is read-only, and its choice list is empty.
        /// </summary>
        public EnumPropertyModifier(Func<string> getter)
            : this(getter, null, null, Enumerable.Empty<string>())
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

                // No conversion happens here, so the caught exceptions can only come from Verifier
                // or the setter.
                try
                {
                    if (Verifier(value))
                    {
                        Setter(value);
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

        public IList<string> ChoiceList { get; private set; }
    }
}
