using System.Diagnostics.CodeAnalysis;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Temp")]
    public enum NavigationMode
    {
        GoTo,
        GoBack,
        GoHome,
        Abort,
        Automatic,
        Back,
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
