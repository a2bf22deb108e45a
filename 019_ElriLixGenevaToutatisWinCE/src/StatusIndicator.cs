namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Status indicator
    /// </summary>
    public enum StatusIndicator
    {
        Normal, Good, Warning, Bad,
        Blank,
        CheckMark,
        Clear,
        Completed,
        Connected,
        Error,
        Failure,
        Information,
        Init,
        Invalid,
        Max,
        Neutral,
        NoStatus,
        None,
        Ok,
        Reject,
        Stable,
        Success,
        Weak
    }
}
