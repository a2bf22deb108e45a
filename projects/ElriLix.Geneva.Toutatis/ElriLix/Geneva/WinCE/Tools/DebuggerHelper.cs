namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// A helper class for debugging purpose.
    /// </summary>
    public static class DebuggerHelper
    {
        /// <summary>
        /// Breaks into an attached debugger only in DEBUG mode.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ConditionalDebuggerBreak()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }
        
        /// <summary>
        /// Breaks into an attached debugger even in RELEASE mode.
        /// </summary>
        public static void AttachedDebuggerBreak()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>
        /// Logs the specified message only in DEBUG mode.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="format">The message.</param>
        /// <param name="args">The arguments.</param>
        [Conditional("DEBUG")]
        public static void Debug(this ILogger logger, string format, params object[] args)
        {
            if (args.Length == 0)
            {
                logger.Log(logger.MinimumLoggerSeverity, format, "BUGTRACKING");
                return;
            }
            string message = string.Format(CultureInfo.InvariantCulture, format, args);
            logger.Log(logger.MinimumLoggerSeverity, message, "BUGTRACKING");
        }
        
        /// <summary>
        /// Monitors the duration of an action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="durationThreshold">The duration threshold.</param>
        /// <param name="className">Name of the class.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <param name="logger">The logger.</param>
        public static void MonitorActionDuration(
            Action action,
            long durationThreshold,
            string className,
            string functionName,
            string actionName,
            ILogger logger)
        {
            var stopwatch = Stopwatch.StartNew();
            action.Invoke();
            if (stopwatch.ElapsedMilliseconds <= durationThreshold)
                return;

            logger.Log(
                LoggerSeverity.Warning,
                "BUGTRACKING",
                "{0}.{1}: Action='{2}', duration= {3}ms", 
                className,
                functionName,
                actionName,
                stopwatch.ElapsedMilliseconds,
                durationThreshold);
        }

        public static bool MonitorFuncDuration(
            Func<bool> func,
            long durationThreshold,
            string className,
            string functionName,
            string actionName,
            ILogger logger)
        {
            var stopwatch = Stopwatch.StartNew();
            bool returnValue = func.Invoke();
            if (stopwatch.ElapsedMilliseconds <= durationThreshold)
                return returnValue;

            logger.Log(
                LoggerSeverity.Warning,
                "BUGTRACKING",
                "{0}.{1}: Action='{2}', duration= {3}ms",
                className,
                functionName,
                actionName,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
    }
}
