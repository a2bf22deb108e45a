/*
 * An exception that carries a numeric error code with its message and can wrap an inner exception.
 * Both constructors set ErrorNumber, which only this class can change.
 */
using System;


namespace ElriLix.Geneva.Toutatis.Printer.Tools
{
    [Serializable]
    public class PrinterException : Exception
    {
        public int ErrorNumber { get; private set; }

        public PrinterException(string message, int errorNumber) : base(message)
        {
            this.ErrorNumber = errorNumber;
        }

        public PrinterException(string message, Exception inner, int errorNumber) : base(message, inner)
        {
            this.ErrorNumber = errorNumber;
        }
    }
}
