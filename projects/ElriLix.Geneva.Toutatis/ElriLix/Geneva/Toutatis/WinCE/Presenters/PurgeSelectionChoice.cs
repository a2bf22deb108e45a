/*
 * Lists purge targets: a single syringe or pump, the external pump, or groups of them.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal enum PurgeSelectionChoice
    {
        FirstSyringe,
        SecondSyringe,
        AllSyringes,
        FirstPump,
        SecondPump,
        ExternalPump,
        AllPumps,
        AllElements
    }
}
