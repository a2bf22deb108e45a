/*
 * Password entry view that carries its input as a double with a resolution.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IPasswordInputView : IInputView {
        double Value { get; set; }
        Resolution Resolution { set; }
    }
}
