/*
 * Defines a Modbus link. It keeps a set of background transactions and sends single read or write
 * transactions synchronously, returning register words or a success flag. It also exposes connect,
 * disconnect, logging and the serial port identity.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Modbus
{
    internal interface IModbusTransactionManager
    {
        void AddBackgroundTransaction(ModbusTransaction transaction);
        void RemoveBackgroundTransaction(ModbusTransaction transaction);
        ushort[] SendSynchronousReadTransaction(ModbusReadTransaction transaction);
        bool SendSynchronousWriteTransaction(ModbusWriteTransaction transaction);
        void Connect();
        void Disconnect();

        Duration BackgroundSendingPeriod { get; set; }
        ILogger Logger { get; set; }
        string SerialPortId { get; }
        void UseNextSimulationData();
    }
}
