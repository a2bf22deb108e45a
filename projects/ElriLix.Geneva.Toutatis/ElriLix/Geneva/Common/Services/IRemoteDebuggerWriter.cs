using System;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Sends CSV files that Labview reads and then dispatch on his environment.
    /// Hence this is a specialization of the writer embedded in IRemoteDebugger.
    /// </summary>
    public interface IRemoteDebuggerWriter : IDisposable
    {
        /// <summary>
        /// Opens this instance.
        /// </summary>
        void Open();

        /// <summary>
        /// Sends the given command to the Labview environment.
        /// </summary>
        /// <param name="command">The command.</param>
        void SendCommand(string command);


        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        void Log(string message);

        /// <summary>
        /// Logs the specified string - string field tuple.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="value">The value.</param>
        void Log(string title, string value);

        /// <summary>
        /// Logs the specified string - double field tuple.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="value">The value.</param>
        /// <param name="format">Format of the value string.
        /// #  Any other character is copied to the result string.
        /// 0  If value has a digit in the position where the '0' appears in the format string, then that digit is copied to the output string; otherwise, a '0' is stored in that position in the output string.
        /// .  The first '.' character in the format string determines the location of the decimal separator in the formatted value; any additional '.' characters are ignored.
        /// ,  The first ',' character in the format string is ignored.
        /// %  The presence of a '%' character in the format string causes a percentage to be displayed.
        /// \  The following character in a format string is copied to the output string.
        /// 'ab'  The characters enclosed in single or double quote marks are copied to the output string. ("a or a)
        /// ;  Separates sections for positive, negative, and zero numbers in the format string.  "+0.00%;(0.00%)"
        /// </param>
        void Log(string title, double value, string format);

        /// <summary>
        /// Logs a new paragraph title.
        /// </summary>
        /// <param name="title">The title.</param>
        void LogNewParagraph(string title);


        /// <summary>
        /// Clears the indenting of log messages.
        /// </summary>
        void ClearIndent();
    }
}
