using System.Diagnostics.CodeAnalysis;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Temp")]
    public enum NavigationMode
    {
        GoTo,
        GoBack,
        GoHome
    }
}
