/*
 * There are four distinct commands: StopPumps (0, the default), FillCell, EmptyCell and
 * ToggleStirring. Every other name is an alias of one of these.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum CellManagementCommand
    {
        StopPumps,
        Stop = StopPumps,
        StopPump = StopPumps,
        FillCell,
        StartFillingCell = FillCell,
        EmptyCell,
        StartEmptyingCell = EmptyCell,
        ToggleStirring,
        DisableStirring = ToggleStirring,
        StartStopStirrer = ToggleStirring,
    }
}
