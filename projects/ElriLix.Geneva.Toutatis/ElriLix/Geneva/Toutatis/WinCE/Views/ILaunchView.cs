/*
 * Contract for a launch screen that holds one message, which can be both read and written.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ILaunchView : IView {
        string Message { get; set; }
    }
}
