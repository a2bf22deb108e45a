using System;
using System.Diagnostics;

namespace ElriLix.Geneva.WinCE.Tools
{

    /// <summary>
    /// Interface for logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="category">The log category.</param>
        void Log(Exception exception, string category);

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="category">The log category.</param>
        /// <param name="classNane">Name of the class.</param>
        /// <param name="functionName">Name of the function.</param>
        void Log(Exception exception, string category, string classNane, string functionName);

        /// <summary>
        /// Logs the specified message with a severity.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="message">The message.</param>
        void Log(LoggerSeverity severity, string message);

        /// <summary>
        /// Logs the specified message with a category.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        void Log(string message, string category);

        /// <summary>
        /// Logs the specified message with a severity and a category.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        void Log(LoggerSeverity severity, string message, string category);

        /// <summary>
        /// Logs the specified message with a severity and a category.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="category">The category.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The format dependent arguments.</param>
        void Log(LoggerSeverity severity, string category, string format, params object[] args);

        /// <summary>
        /// Logs the specified message with a severity.
        /// </summary>
        /// <param name="message">The message.</param>
        void Log(string message);

        /// <summary>
        /// Closes the log file.
        /// </summary>
        void Close();

        /// <summary>
        /// Minimum severity that should be logged.
        /// </summary>
        LoggerSeverity MinimumLoggerSeverity { get; set; }

        /// <summary>
        /// Gets the trace listeners.
        /// </summary>
        /// <value>The trace listeners.</value>
        TraceListenerCollection Listeners { get; }
    }
}
