/*
 * Auto shutoff screen with a help text and a time of day that can be read and written.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISystemAutoShutoffView : IView
    {
        string HelpMessage { set; }
        TimeSpan TimeOfDay { get; set; }
    }
}
