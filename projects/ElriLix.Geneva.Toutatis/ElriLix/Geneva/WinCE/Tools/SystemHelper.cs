namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;

    public static class SystemHelper
    {
        public static bool IsWinCEDevice
        {
            get
            {
                return Environment.OSVersion.Platform == PlatformID.WinCE && Environment.OSVersion.Version.Major == 6;
            }
        }

        /// <summary>
        /// Gets the current thread name, or th managed thread ID if no name.
        /// </summary>
        /// <value>The name of the current thread.</value>
        public static string CurrentThreadName
        {
            get
            {
                string name = Thread.CurrentThread.Name;
                return !string.IsNullOrEmpty(name) ? name : Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Formats a trace message.
        /// Requirement: a debugger is attached to the current process.
        /// This method does nothing otherwise.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="functionName">Name of the function.</param>
        public static void TraceFormat(string className, string functionName)
        {
            TraceFormat(className, functionName, null);
        }

        /// <summary>
        /// Formats a trace message.
        /// Requirement: a debugger is attached to the current process.
        /// This method does nothing otherwise.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="message">The message to output.</param>
        public static void TraceFormat(string className, string functionName, string message)
        {
            TraceFormat(className, functionName, message, null);
        }

        /// <summary>
        /// Formats a trace message.
        /// Requirement: a debugger is attached to the current process.
        /// This method does nothing otherwise.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="format">The format of the message.</param>
        /// <param name="args">The arguments to be filled in the format.</param>
        public static void TraceFormat(string className, string functionName, string format, params object[] args)
        {
            if (!Debugger.IsAttached)
                return;

            string message;
            if (string.IsNullOrEmpty(format))
            {
                message = "null";
            }
            else
            {
                message = (args == null || args.Length == 0) ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            }
            Debug.WriteLine(string.Format(
                CultureInfo.InvariantCulture,
                "    {4}, {2}, {0}.{1}: {3}",
                className,
                functionName,
                CurrentThreadName,
                message,
                DateTime.Now.ToString("hh:mm:ss.ff")));
        }
    }
}
