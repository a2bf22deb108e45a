using System.Diagnostics.CodeAnalysis;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Temp")]
    public enum NavigationMode
    {
        GoTo,
        Abort,
        Automatic,
        Back,
        GoBack = Back,
        Backward,
        BackwardToStart,
        Cancel,
        Continue,
        DisplayCurrentView,
        DisplayNextView,
        DisplayPreviousView,
        Exit,
        Forward,
        Go,
        Home,
        GoHome = Home,
        HomeProfile,
        Menu,
        MoveTo,
        Next,
        Normal,
        Notify,
        Open,
        Pop,
        PopProfile,
        Previous,
        Profile,
        Push,
        Refresh,
        Replace,
        Return,
        Undefined
    }
}
