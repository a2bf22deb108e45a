/*
 * Value entry screen used during a run. Prompt, resolution, unit and acceptance range are set
 * together, Value is read back, and stirring is shown optionally.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunInputValueView : IRunMethodBaseView {
        void SetValueInformation(string message, Resolution resolution, string unit, Range acceptanceLimit);
        string ProgressMessage { set; }
        double Value { get; set; }

        int StirringSpeedPercent { set; }
        bool StirringVisible { set; }
    }
}
