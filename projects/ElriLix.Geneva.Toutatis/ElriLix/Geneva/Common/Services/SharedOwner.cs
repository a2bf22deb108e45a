namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different owners of the shared serial port
    /// </summary>
    public enum SharedOwner
    {
        None = 0,
        RemoteDebugger,
        Balance
    }
}
