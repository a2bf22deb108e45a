/*
 * Chooses one of two Modbus serial modes: Rtu or Ascii.
 */
namespace ElriLix.Geneva.Modbus
{
    internal enum ModbusSerialType
    {
        Rtu,
        Ascii
    };
}
