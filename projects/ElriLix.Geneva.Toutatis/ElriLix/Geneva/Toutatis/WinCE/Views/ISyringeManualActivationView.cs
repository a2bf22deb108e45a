/*
 * Contract for manual syringe control. It has one visibility flag per arrow direction plus none,
 * an active message, a two-syringe flag and the current BuretteCommand.
 */
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISyringeManualActivationView : IView
    {
        bool ArrowsUpVisible { get; set; }
        bool ArrowsRightVisible { get; set; }
        bool ArrowsDownVisible { get; set; }
        bool ArrowsLeftVisible { get; set; }
        bool ArrowsNoneVisible { get; set; }
        string ActiveMessage { get; set; }
        bool WithTwoSyringes { get; set; }
        BuretteCommand Command { get; set; }
    }
}
