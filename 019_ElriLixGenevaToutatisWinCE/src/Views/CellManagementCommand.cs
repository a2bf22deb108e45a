namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum CellManagementCommand
    {
        StopPumps,
        FillCell,
        EmptyCell,
        ToggleStirring,
        DisableStirring,
        StartEmptyingCell,
        StartFillingCell,
        StartStopStirrer,
        Stop,
        StopPump
    }
}
