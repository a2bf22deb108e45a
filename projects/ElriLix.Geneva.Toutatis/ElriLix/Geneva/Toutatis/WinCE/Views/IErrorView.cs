namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// View of the error screen of a sequence: the presenter shows the error through the title and the user message box.
    /// </summary>
    public interface IErrorView : IView
    {
    }
}
