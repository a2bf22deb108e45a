/*
 * Event data naming the chosen navigation profile and an integer index, both fixed at
 * construction.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    public class ControlItemSelectedEventArgs : EventArgs
    {
        public ControlItemSelectedEventArgs(NavigationProfile profile, int index)
        {
            Profile = profile;
            Index = index;
        }

        public NavigationProfile Profile { get; private set; }
        public int Index { get; private set; }
    }
}
