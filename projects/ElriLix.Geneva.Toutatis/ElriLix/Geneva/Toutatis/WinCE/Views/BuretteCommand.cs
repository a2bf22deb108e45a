/*
 * Burette actions. Zero and the default is StopOperation, not None, which is 4.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum BuretteCommand
    {
        StopOperation,
        Stop = StopOperation,
        EmptyToBeaker,
        EmptyToBottle,
        Fill,
        ManualFill = Fill,
        None,
    }
}
