/*
 * Numeric input view that adds a value, a resolution and write-only bounds to the base input
 * fields.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface INumericalInputView : IInputView {
        double Value { get; set; }
        Resolution Resolution { set; }
        double Maximum { set; }
        double Minimum { set; }
    }
}
