namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum CellManagementCommand
    {
        StopPumps,
        FillCell,
        EmptyCell,
        ToggleStirring,
    }
}
