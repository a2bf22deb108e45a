namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Logger severity enum.
    /// </summary>
    public enum LoggerSeverity
    {
        /// <summary>
        /// None. No severity chosen.
        /// </summary>
        None,
        /// <summary>
        /// Undefined. Used for logfilter.
        /// </summary>
        Undefined,
        /// <summary>
        /// Verbose. Extra detailed messages.
        /// </summary>
        Verbose,
        /// <summary>
        /// Trace. Messages that follow the program step by step.
        /// </summary>
        Trace,
        /// <summary>
        /// Debug. Messages useful to debug.
        /// </summary>
        Debug,
        /// <summary>
        /// Information. Information like started, stopped, aborted, changed value and similar.
        /// </summary>
        Information,
        /// <summary>
        /// Notice. Information worth noticing.
        /// </summary>
        Notice,
        /// <summary>
        /// Warning. Warning messages about immediate errors.
        /// </summary>
        Warning,
        /// <summary>
        /// Error. Error message for serious errors.
        /// </summary>
        Error,
        /// <summary>
        /// Critical. Failures that stop a job.
        /// </summary>
        Critical
    }
}
