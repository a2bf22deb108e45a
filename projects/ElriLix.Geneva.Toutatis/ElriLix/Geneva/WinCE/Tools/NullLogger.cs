namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A dummy logger to be able to inject null instead of a real logger.
    /// Even if the user has not injected a logger instance, this one can be used.
    /// It does nothing, but avoids ILogger nullable checking everywhere.
    /// </summary>
    public class NullLogger : ILogger
    {
        // ReSharper disable once EmptyConstructor
        public NullLogger()
        {
            // Parameterless constructor
        }

        public void Log(Exception exception, string category)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(Exception exception, string category, string classNane, string functionName)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(LoggerSeverity severity, string message)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(LoggerSeverity severity, string message, string category)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(LoggerSeverity severity, string category, string format, params object[] args)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(string message, string category)
        {
            // Nothing to do, it is a null logger
        }

        public void Log(string message)
        {
            // Nothing to do, it is a null logger
        }

        public void Close()
        {
            // Nothing to do, it is a null logger
        }

        public LoggerSeverity MinimumLoggerSeverity { get; set; }

        public TraceListenerCollection Listeners { get; private set; }
    }
}
