/*
 * Wraps another IModbusMasterSerial and retries each read and write up to three times, pausing 20
 * ms after every failed attempt; connection members and Timeout pass straight through. Success is
 * judged from LastError, which forwards to the wrapped object, so each check sees the result of
 * the call just made. The value from the last attempt is returned, so after three failures the
 * caller gets what that attempt returned, and LastError still holds its error.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace ElriLix.Geneva.Modbus
{
    internal class ModbusReliability : DecoratorIModbusMasterSerial
    {
        /// <summary>
        /// Counts attempts, not extra retries: each call runs at most three times.
        /// </summary>
        private const short NbRetry = 3;
        /// <summary>
        /// The pause follows every failure, including the last, so three failures add 60 ms on top
        /// of the wrapped calls' own waiting.
        /// </summary>
        private const short WaitInMs = 20;

        public ModbusReliability(IModbusMasterSerial modbus)
        {
            Modbus = modbus;
        }

        public override bool[] ReadCoils(byte unitId, ushort startAddress, ushort len)
        {
            bool[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                result = Modbus.ReadCoils(unitId, startAddress, len);
                // No error is treated as final: a rejected argument such as a zero count is tried
                // three times, just like a timeout.
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        public override bool[] ReadDiscreteInputs(byte unitId, ushort startAddress, ushort len)
        {
            bool[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                result = Modbus.ReadDiscreteInputs(unitId, startAddress, len);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        public override ushort[] ReadHoldingRegisters(byte unitId, ushort startAddress, ushort len)
        {
            ushort[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                result = Modbus.ReadHoldingRegisters(unitId, startAddress, len);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        public override ushort[] ReadInputRegisters(byte unitId, ushort startAddress, ushort len)
        {
            ushort[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                result = Modbus.ReadInputRegisters(unitId, startAddress, len);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        public override ushort[] ReadWriteMultipleRegisters(byte unitId, ushort readStartAddress, ushort readLen, ushort writeStartAddress, ushort[] values)
        {
            ushort[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                result = Modbus.ReadWriteMultipleRegisters(unitId, readStartAddress, readLen, writeStartAddress, values);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        /// <summary>
        /// Each attempt sends the whole request again, so a write the slave applied but whose reply
        /// was lost is applied again.
        /// </summary>
        public override void WriteMultipleCoils(byte unitId, ushort startAddress, bool[] values)
        {
            for (Int32 i = 0; i < NbRetry; i++)
            {
                Modbus.WriteMultipleCoils(unitId, startAddress, values);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
        }

        public override void WriteMultipleRegisters(byte unitId, ushort startAddress, ushort[] values)
        {
            for (Int32 i = 0; i < NbRetry; i++)
            {
                Modbus.WriteMultipleRegisters(unitId, startAddress, values);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
        }

        public override void WriteSingleCoil(byte unitId, ushort address, bool value)
        {
            for (Int32 i = 0; i < NbRetry; i++)
            {
                Modbus.WriteSingleCoil(unitId, address, value);
                if (LastError == 0)
                    break;
                Thread.Sleep(WaitInMs);
            }
        }

        public override void WriteSingleRegister(byte unitId, ushort address, ushort value)
        {
            for (Int32 i = 0; i < NbRetry; i++)
            {
                Modbus.WriteSingleRegister(unitId, address, value);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
        }

        /// <summary>
        /// Connecting is not retried; an exception from the wrapped Connect reaches the caller
        /// directly.
        /// </summary>
        public override void Connect(String port)
        {
            Modbus.Connect(port);
        }

        public override void Connect(ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits,  Handshake handshake)
        {
            Modbus.Connect(type, port, baudrate, databits, parity, stopbits, handshake);
        }

        public override ushort[] ReadEntireFile(Byte slaveAddress, ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest)
        {
            ushort[] result = null;
            for (Int32 i = 0; i < NbRetry; i++)
            {
                // A retry restarts the whole file from record 0, not from the chunk that failed.
                result = Modbus.ReadEntireFile(slaveAddress, fileNumber, numberOfRecordsInFile, numberOfRecordsInOneRequest);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
            return result;
        }

        public override void WriteEntireFile(Byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest)
        {
            for (Int32 i = 0; i < NbRetry; i++)
            {
                // A retry writes every chunk again from the start, including those the failed
                // attempt already wrote.
                Modbus.WriteEntireFile(slaveAddress, fileNumber, records, numberOfRecordsInOneRequest);
                if (LastError == ModbusError.NoError)
                    break;
                Thread.Sleep(WaitInMs);
            }
        }

        public override void Disconnect()
        {
            Modbus.Disconnect();
        }

        public override Boolean Connected
        {
            get { return Modbus.Connected; }
        }

        public override ModbusError LastError
        {
            get { return Modbus.LastError; }
        }

        /// <summary>
        /// Setting the timeout changes the wrapped master, so it bounds each attempt rather than
        /// the whole retry sequence.
        /// </summary>
        public override Int32 Timeout
        {
            get { return Modbus.Timeout; }
            set { Modbus.Timeout = value; }
        }
    }
}
