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
        ChangeInstrument,
        Close,
        Continue,
        DisplayCurrentView,
        DisplayNextView,
        DisplayPreviousView,
        Exit,
        Forward,
        Go,
        GrandParentView,
        Home,
        HomeProfile,
        Menu,
        MoveBack,
        MoveTo,
        Next,
        Normal,
        Notify,
        Open,
        ParentView,
        Pop,
        PopProfile,
        PopToRoot,
        Previous,
        Profile,
        Push,
        PushProfile,
        Refresh,
        Replace,
        Return,
        Root,
        Undefined
    }
}
