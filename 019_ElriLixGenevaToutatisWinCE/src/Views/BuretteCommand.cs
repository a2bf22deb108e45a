namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum BuretteCommand
    {
        StopOperation,
        EmptyToBeaker,
        EmptyToBottle,
        Fill,
        None,
        ManualFill,
        Stop
    }
}
