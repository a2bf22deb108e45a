namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// View of the purge of the syringes and pumps: the presenter shows the progress through the user message box.
    /// </summary>
    public interface IPurgeView : IView
    {
    }
}
