/*
 * Event data carrying an integer brightness level. No range is checked here.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class BrightnessEventArgs : EventArgs
    {
        public BrightnessEventArgs(int brightness)
        {
            Brightness = brightness;
        }

        public int Brightness { get; private set; }
    }
}
