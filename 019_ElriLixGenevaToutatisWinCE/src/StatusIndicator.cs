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
        Information,
        Init,
        Max,
        Neutral,
        NoStatus,
        None,
        Stable,
        Error = Bad,
        Failure = Bad,
        Invalid = Bad,
        Reject = Bad,
        Ok = Good,
        Success = Good,
        Weak = Warning
    }
}
