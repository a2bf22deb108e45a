using System.IO.Ports;

namespace ElriLix.Geneva.Modbus
{
    internal interface IModbusMasterSerial
    {
        void Connect(string port);
        void Connect(ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake);
        void Disconnect();

        bool Connected { get; }
        int Timeout { get; set; }

        // read functions
        bool[] ReadCoils(byte slaveAdress, ushort startAddress, ushort numberOfRegisters);
        bool[] ReadDiscreteInputs(byte slaveAdress, ushort startAddress, ushort numberOfRegisters);
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters);
        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters);
        ushort[] ReadWriteMultipleRegisters(byte slaveAddress, ushort readStartAddress, ushort readNumberOfRegisters, ushort writeStartAddress, ushort[] values);

        // write functions
        void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] values);
        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] values);
        void WriteSingleCoil(byte slaveAddress, ushort startAddress, bool value);
        void WriteSingleRegister(byte slaveAddress, ushort startAddress, ushort value);

        // file functions
        ushort[] ReadEntireFile(byte slaveAddress, ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest);
        void WriteEntireFile(byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest);

        ModbusError LastError { get; }

        void UseNextSimulationData();
    }
}
