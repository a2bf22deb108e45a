/*
 * Lists how a navigation request moves between screens. GoTo is 0 and the default. Back is 3 and
 * shares that value with GoBack, Previous, Pop and DisplayPreviousView, so Backward is 4. Forward
 * equals DisplayNextView and Home equals GoHome. The CA1027 suppression stops code analysis from
 * asking for the Flags attribute.
 */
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
        Previous = Back,
        Pop = Back,
        DisplayPreviousView = Back,
        Backward,
        BackwardToStart,
        Cancel,
        Continue,
        DisplayCurrentView,
        Exit,
        Forward,
        DisplayNextView = Forward,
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
        PopProfile,
        Profile,
        Push,
        Refresh,
        Replace,
        Return,
        Undefined
    }
}
