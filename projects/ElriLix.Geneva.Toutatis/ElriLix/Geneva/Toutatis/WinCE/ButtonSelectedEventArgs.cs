/*
 * Event data holding the ButtonState that was selected, fixed once the object is constructed.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public class ButtonSelectedEventArgs : EventArgs
    {
        public ButtonSelectedEventArgs(ButtonState buttonState)
        {
            this.ButtonState = buttonState;
        }
        public ButtonState ButtonState { get; private set; }

    }
}
