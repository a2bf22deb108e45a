/*
 * A hardware-failure exception whose three constructors simply forward to the matching Exception
 * constructors.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    public class NativeHardwareException : Exception
    {
        public NativeHardwareException()
            : base()
        {
        }

        public NativeHardwareException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The wrapped cause becomes InnerException, keeping the original fault and its stack
        /// trace.
        /// </summary>
        public NativeHardwareException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    } 
}
