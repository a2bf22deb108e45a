/*
 * Status levels for display, with Normal at 0 as the default. Error, Failure, Invalid and Reject
 * equal Bad. CheckMark, Ok and Success equal Good. Information and Weak equal Warning.
 */
namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Status indicator
    /// </summary>
    public enum StatusIndicator
    {
        Normal, Good, Warning, Bad,
        Blank,
        Clear,
        Completed,
        Connected,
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
        CheckMark = Good,
        Ok = Good,
        Success = Good,
        Information = Warning,
        Weak = Warning
    }
}
