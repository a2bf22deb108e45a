using System.Globalization;

namespace ElriLix.Geneva.WinCE.Tools
{
    using System.Diagnostics;
    using System;
    using System.Threading;

    public class BasicLogger : ILogger
    {
        /// <summary>
        /// Compteur de message
        /// </summary>
        private static int _count;

        /// <summary>
        /// Initialise a new instance of the <see cref="BasicLogger" /> class.
        /// </summary>
        public BasicLogger()
        {
            this.MinimumLoggerSeverity = LoggerSeverity.Undefined;
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="severity">Severity of log entry.</param>
        /// <param name="message">Message.</param>
        /// <param name="category">Category.</param>
        public void Log(LoggerSeverity severity, string message, string category)
        {
            // Check if severity is align.
            if (severity >= this.MinimumLoggerSeverity)
            {
                // Increment count
                int count = Interlocked.Increment(ref _count);
                
                // Get the string of thread.
                string thread = Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);
                thread = thread.PadRight(22, ' ');

                // Get the string of severity.
                string strSeverity = severity.ToString().PadRight(12, ' ');

                // Get the string for the category.
                string cat = category == null ? string.Empty : category.ToString();
                cat = cat.PadRight(12, ' ');

                string strMessage =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}\t{1:s}\t{2}\t{3}\t{4}\t{5}",
                        count,
                        DateTime.Now,
                        thread,
                        strSeverity,
                        cat,
                        message);

                Trace.WriteLine(strMessage);
            }
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="category">Category.</param>
        public void Log(Exception exception, string category)
        {
            // Build Message.
            string message = string.Format(
                CultureInfo.InvariantCulture, "{1}: {0}, stack={2}", exception.Message, exception.GetType().Name, exception.StackTrace);

            // Add exception.
            this.Log(LoggerSeverity.Error, message, category);
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="exception">Exception.</param>
        /// <param name="category">Category.</param>
        /// <param name="classNane">Class Name.</param>
        /// <param name="functionName">Function Name.</param>
        public void Log(Exception exception, string category, string classNane, string functionName)
        {
            // Build Message.
            string message = string.Format(
                CultureInfo.InvariantCulture,
                "{3}.{4}: {1}= {0}, stack={2}",
                exception.Message,
                exception.GetType().Name,
                exception.StackTrace,
                classNane,
                functionName);

            // Add exception.
            this.Log(LoggerSeverity.Error, message, category);
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="severity">Severity of log entry.</param>
        /// <param name="message">Message.</param>
        public void Log(LoggerSeverity severity, string message)
        {
            this.Log(severity, message, null);
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="severity">Severity of log entry.</param>
        /// <param name="category">Category.</param>
        /// <param name="format">Message with optional parameters.</param>
        /// <param name="args">Optional parameters.</param>
        public void Log(LoggerSeverity severity, string category, string format, params object[] args)
        {
            try
            {
                string message = string.Format(CultureInfo.InvariantCulture, format, args);
                this.Log(severity, message, category);
            }
            catch (FormatException exception)
            {
                // Log the unparsed message.
                this.Log(severity, format, category);

                // Log the exception.
                this.Log(exception, category);
            }
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="category">Category.</param>
        public void Log(string message, string category)
        {
            this.Log(LoggerSeverity.Undefined, message, category);
        }

        /// <summary>
        /// Log message to output file.
        /// </summary>
        /// <param name="message">Message.</param>
        public void Log(string message)
        {
            this.Log(LoggerSeverity.Undefined, message, null);
        }

        /// <summary>
        /// Close Log.
        /// </summary>
        public void Close()
        {
            this.Log(LoggerSeverity.Information, "Closing", "LOG");
            Trace.Close();
        }

        /// <summary>
        /// Severity defined by release or debug builds.
        /// </summary>
        public LoggerSeverity MinimumLoggerSeverity { get; set; }

        /// <summary>
        /// Liste des sorties de log.
        /// </summary>
        public TraceListenerCollection Listeners
        {
            get
            {
                return Trace.Listeners;
            }
        }
    }
}
