namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// A method step that shows its message to the operator and waits for the acknowledgement.
    /// </summary>
    public class MessageMethod : ActionMethod
    {
    }
}
