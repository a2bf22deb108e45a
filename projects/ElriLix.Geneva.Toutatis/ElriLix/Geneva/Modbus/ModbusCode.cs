/*
 * Names Modbus function codes by their byte values: coil and register reads and writes,
 * diagnostics, slave and device identification, file records, masked and combined register writes,
 * and FIFO reads.
 */
namespace ElriLix.Geneva.Modbus
{
    internal enum ModbusCode
    {
        ReadCoils = 0x01,
        ReadDiscreteInputs = 0x02,
        ReadHoldingRegisters = 0x03,
        ReadInputRegisters = 0x04,

        WriteSingleCoil = 0x05,
        WriteSingleRegister = 0x06,

        ReadExceptionStatus = 0x07,
        Diagnostic = 0x08,
        GetComEventCounter = 0x0B,
        GetComEventLog = 0x0C,

        WriteMultipleCoils = 0x0F,
        WriteMultipleRegisters = 0x10,

        ReportSlaveId = 0x11,

        ReadFileRecord = 0x14,
        WriteFileRecord = 0x15,

        MaskWriteRegister = 0x16,

        ReadWriteMultipleRegisters = 0x17,

        ReadFifoQueue = 0x18,

        ReadDeviceIdentification = 0x2B,
    }
}
