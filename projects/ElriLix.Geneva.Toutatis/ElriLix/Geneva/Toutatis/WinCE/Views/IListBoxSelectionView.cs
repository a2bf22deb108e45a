/*
 * Selection view whose chosen entry is both set and read as an integer.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IListBoxSelectionView : ISelectionView {
        int ChoiceSelected { get; set; }
    }
}
