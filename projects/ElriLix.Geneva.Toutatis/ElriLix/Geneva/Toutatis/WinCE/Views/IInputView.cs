/*
 * Base contract for input screens: label, description with its status indicator, and unit are all
 * set write-only.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IInputView : IView {
        string ValueName { set; }
        string Description { set; }
        StatusIndicator DescriptionStatus { set; }
        string Unit { set; }
    }
}
