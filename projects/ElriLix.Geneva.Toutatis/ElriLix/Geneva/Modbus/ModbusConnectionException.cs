using System;

namespace ElriLix.Geneva.Modbus
{
    /// <summary>
    /// Thrown when the Modbus serial port can't be opened.
    /// </summary>
    public class ModbusConnectionException : Exception
    {
    }
}
