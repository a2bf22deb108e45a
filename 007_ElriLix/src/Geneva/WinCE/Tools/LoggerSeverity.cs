namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Logger severity enum.
    /// </summary>
    public enum LoggerSeverity
    {
        /// <summary>
        /// Undefined. Used for logfilter.
        /// </summary>
        Undefined,
        /// <summary>
        /// Verbose. Extra detailed messages.
        /// </summary>
        Verbose,
        /// <summary>
        /// Information. Information like started, stopped, aborted, changed value and similar.
        /// </summary>
        Information,
        /// <summary>
        /// Warning. Warning messages about immediate errors.
        /// </summary>
        Warning,
        /// <summary>
        /// Error. Error message for serious errors.
        /// </summary>
        Error
    }
}
