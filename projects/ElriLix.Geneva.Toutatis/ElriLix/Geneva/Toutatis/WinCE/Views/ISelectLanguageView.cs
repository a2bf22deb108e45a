/*
 * Language selection list that also shows sample long date, short date and number strings.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISelectLanguageView : IListBoxSelectionView
    {
        string LongDateTimeString { set; }
        string ShortDateTimeString { set; }
        string NumberSampleString { set; }
    }
}
