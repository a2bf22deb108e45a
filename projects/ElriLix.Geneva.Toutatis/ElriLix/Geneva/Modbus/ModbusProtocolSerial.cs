/*
 * Declares the contract of a serial Modbus master: connecting by port name or with full serial
 * settings, a timeout, the last error, and register, coil and file transfers tagged with their
 * function codes. It also provides an abstract decorator base that wraps another master. The
 * decorator leaves every member abstract except UseNextSimulationData, so each derived class
 * supplies its own forwarding to the wrapped instance. Nothing in the base reads the Modbus field.
 * The simulated master in this namespace answers reads it cannot serve with null rather than an
 * exception, so callers check results.
 */
namespace ElriLix.Geneva.Modbus
{
    using System.IO.Ports;

    internal interface IModbusMasterSerial
    {
        void Connect(string port);

        void Connect(ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake);

        void Disconnect();

        /// <summary>
        /// The simulated master uses this to advance to its next data set and restart its feed; the
        /// decorator base ignores it.
        /// </summary>
        void UseNextSimulationData();

        bool Connected { get; }

        int Timeout { get; set; }

        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters); // function 3

        /// <summary>
        /// The last argument is the record count per request; the simulated master ignores it and
        /// returns the whole file at once.
        /// </summary>
        ushort[] ReadEntireFile(byte slaveAddress, ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest); // function 155 - 0x9B

        ModbusError LastError { get; }

        void WriteEntireFile(byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest); // function 21 - 0x15

        void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] values); // function 15

        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] values); // function 16

        void WriteSingleCoil(byte slaveAddress, ushort startAddress, bool value); // function 5

        void WriteSingleRegister(byte slaveAddress, ushort startAddress, ushort value); // function 6

        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters); // function 4

        ushort[] ReadWriteMultipleRegisters(byte slaveAddress, ushort readStartAddress, ushort readNumberOfRegisters, ushort writeStartAddress, ushort[] values); // function 23

        bool[] ReadCoils(byte slaveAdress, ushort startAddress, ushort numberOfRegisters); // function 1

        bool[] ReadDiscreteInputs(byte slaveAdress, ushort startAddress, ushort numberOfRegisters); // function 2
    }

    internal abstract class DecoratorIModbusMasterSerial : IModbusMasterSerial
    {
        /// <summary>
        /// This is the wrapped master; the base class never assigns or reads it, so derived
        /// decorators set it before forwarding calls.
        /// </summary>
        protected IModbusMasterSerial Modbus;

        public abstract bool[] ReadCoils(byte unitId, ushort startAddress, ushort len);

        public abstract bool[] ReadDiscreteInputs(byte unitId, ushort startAddress, ushort len);

        public abstract ushort[] ReadHoldingRegisters(byte unitId, ushort startAddress, ushort len);

        public abstract ushort[] ReadInputRegisters(byte unitId, ushort startAddress, ushort len);

        public abstract ushort[] ReadWriteMultipleRegisters(byte unitId, ushort readStartAddress, ushort readLen, ushort writeStartAddress, ushort[] values);

        public abstract void WriteMultipleCoils(byte unitId, ushort startAddress, bool[] values);

        public abstract void WriteMultipleRegisters(byte unitId, ushort startAddress, ushort[] values);

        public abstract void WriteSingleCoil(byte unitId, ushort address, bool value);

        public abstract void WriteSingleRegister(byte unitId, ushort address, ushort value);

        public abstract void Connect(string port);

        public abstract void Connect(ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake);

        public abstract ushort[] ReadEntireFile(byte slaveAddress, ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest);

        public abstract void WriteEntireFile(byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest);

        public abstract void Disconnect();

        /// <summary>
        /// Virtual with an empty body, so decorators that do not simulate need not override it.
        /// </summary>
        public virtual void UseNextSimulationData()
        {
        }

        public abstract bool Connected { get; }

        public abstract ModbusError LastError { get; }

        public abstract int Timeout { get; set; }
    }
}
