using System;
using System.Globalization;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// A class that can send log messages including integers and doubles to a port
    /// to a remote computer.
    /// </summary>
    public class COMGraphWriter : IRemoteDebuggerWriter, IDisposable
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="COMGraphWriter"/> class.
		/// </summary>
		/// <param name="port">The port implementation.</param>
		public COMGraphWriter(IRemoteDebuggerPort port)
		{
			_port = port;
			ClearLogIndent();
		}

		#endregion

		#region Destructor, Open, Close

		/// <summary>
		/// Closes the serial port.
		/// </summary>
		public void Dispose()
		{
			_port.Close();
		}

		public void Open()
		{
			_port.Open();
		}

		#endregion

		#region IRemote

		/// <summary>
		/// Sends a command to remote computer.
		/// Refer to greml serial communication specification for details. 
		/// </summary>
		/// <param name="command">The command to send to remote computer.</param>
        public void SendCommand(string command)
		{
            _port.Write(string.Format(CultureInfo.InvariantCulture, "{0}\r\n", command));
		}


		/// <summary>
		/// Sends a log to screen.
		/// </summary>
		/// <param name="log">The log to show.</param>
		public void Log(string log)
		{
		    _port.Write(string.Format(CultureInfo.InvariantCulture, "L;Text;{0}{1}\r\n", _indent, log));
		}

		/// <summary>
		/// Logs a titled value at the current indent.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="value">The value to show.</param>
		public void Log(string title, string value)
		{
		    _port.Write(string.Format(CultureInfo.InvariantCulture, "L;Text;{0}{1}: {2}\r\n", _indent, title, value));
		}

		/// <summary>
		/// Logs a titled, formatted number at the current indent.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="value">The value to show.</param>
		/// <param name="format">The number format.</param>
		public void Log(string title, double value, string format)
		{
		    _port.Write(string.Format(CultureInfo.InvariantCulture, "L;Text;{0}{1}: {2}\r\n", _indent, title, value.ToString(format)));
		}

		/// <summary>
		/// Logs a multi-line paragraph, decrementing a log indent and incrementing it after.
		/// </summary>
		/// <param name="title">The title to show.</param>
		public void LogNewParagraph(string title)
		{
			LogIndentPop();
			Log(title);
			LogIndentPush();
		}

		/// <summary>
		/// Clears the log indent to zero.
		/// </summary>
		public void ClearIndent()
		{
			ClearLogIndent();
		}

		#endregion

		#region Private methods

		private void LogIndentPush()
		{
			_indent += ". ";
		}

		private void LogIndentPop()
		{
			// Removes one indent level
			var len = _indent.Length;
			if (len >= 2)
			{
				_indent = _indent.Substring(0, len - 2);
			}
		}

		private void ClearLogIndent()
		{
			_indent = "";
		}

		#endregion

		#region Members

        private readonly IRemoteDebuggerPort _port;
		private string _indent;

		#endregion
	}
}
