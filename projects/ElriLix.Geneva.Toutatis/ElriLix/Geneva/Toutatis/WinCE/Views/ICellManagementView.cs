/*
 * Cell management screen. Arrow visibility and stirring speed are pushed in, Command is read back,
 * and SecurityTime is both read and written.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICellManagementView : IView
    {
        bool ArrowsUpVisible { set; }

        bool ArrowsRightVisible { set; }

        bool ArrowsLeftVisible { set; }

        bool ArrowsDownVisible { set; }

        int StirringSpeedPercent { set; }

        CellManagementCommand Command { get; }

        TimeSpan SecurityTime { get; set; }
    }
}
