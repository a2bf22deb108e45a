/*
 * Carries the key that triggered a spin action, fixed when the event data is created.
 */
using System;
using System.Windows.Forms;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public class SpinEventArgs : EventArgs
    {
        public Keys Key { get; private set; }
        public SpinEventArgs(Keys key)
        {
            Key = key;
        }
    }
}
