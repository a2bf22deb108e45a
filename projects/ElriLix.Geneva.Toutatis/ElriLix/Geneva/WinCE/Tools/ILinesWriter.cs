using System.Collections.Generic;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Interface for writing lines of string.
    /// </summary>
    public interface ILinesWriter
    {
        /// <summary>
        /// Writes the lines.
        /// </summary>
        /// <param name="lines">The lines.</param>
        void WriteLines(IEnumerable<string> lines);

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="line">The line.</param>
        void WriteLine(string line);
    }
}
