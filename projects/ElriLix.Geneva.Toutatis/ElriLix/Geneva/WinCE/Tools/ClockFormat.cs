/*
 * Two ways to show clock time: 12-hour or 24-hour.
 */
namespace ElriLix.Geneva.WinCE.Tools
{
    public enum ClockFormat
    {
        Clock12H,

        Clock24H
    }
}
