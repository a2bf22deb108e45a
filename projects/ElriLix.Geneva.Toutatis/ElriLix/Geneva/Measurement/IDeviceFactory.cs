/*
 * Creates a device that can signal disconnection, bound to one transaction manager.
 */
using ElriLix.Geneva.Modbus;

namespace ElriLix.Geneva.Measurement
{
    internal interface IDeviceFactory
    {
        IDisconnectable CreateDevice(IModbusTransactionManager transactionManager);
    }
}
