namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// The syringe test details results presenter.
    /// </summary>
    public class SyringeTestDetailResultPresenter
    {
        public SyringeTestDetailResultPresenter()
        {
        }
    }
}
