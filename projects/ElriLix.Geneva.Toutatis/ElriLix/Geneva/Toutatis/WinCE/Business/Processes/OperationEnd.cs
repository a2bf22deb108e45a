namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// End of a worker's operation (DoOperation).
    /// </summary>
    public enum OperationEnd
    {
        StillRunning,
        Success,
        Failure,
        StopAskedByUser,
        SkippedByUser
    }
}
