/*
 * Syringe test start screen. Labels are set and then refreshed with UpdateLabels, and the start
 * tile state and message can be read back; it also declares a change event.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISyringeTestStartView : IView
    {
        string SolutionName { set; }
        string SyringeName { set; }
        bool StartTileEnabled { get; set; }
        void UpdateLabels();
        string Operator { set; }
        string SyringeParameters { set; }
        string Message { get; set; }
        event EventHandler<EventArgs> SampleAnalysisTypeModified;
    }
}
