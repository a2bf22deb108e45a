/*
 * Syringe list view that adds three animated warning strings, each of which can be read and
 * written.
 */
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISyringeManagementView : IListBoxSelectionView
    {
        string AnimatedWarning1 { get; set; }
        string AnimatedWarning2 { get; set; }
        string AnimatedWarning3 { get; set; }
    }
}
