/*
 * Defines a view that asks for one numeric maintenance value, showing a prompt, unit, resolution
 * and acceptance range, plus write-only progress text.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IMaintenanceInputValueView : IView
    {
        void SetValueInformation(string message, Resolution resolution, string unit, Range acceptanceLimit);
        string ProgressMessage { set; }
        double Value { get; set; }
    }
}
