/*
 * Event data that carries one printer connection status. The status is set once in the constructor
 * and is read-only for handlers afterwards.
 */
using System;
using System.Runtime.CompilerServices;

namespace ElriLix.Geneva.Toutatis.Printer
{
	public class PrinterConnectionEventArgs : EventArgs
	{
		public ToutatisPrinter.PrinterConnectionStatus PrinterConnectionState
		{
			get; private set;
		}

		public PrinterConnectionEventArgs(ToutatisPrinter.PrinterConnectionStatus printerConnectionState)
		{
			this.PrinterConnectionState = printerConnectionState;
		}
	}
}
