/*
 * Describes Modbus requests as plain data for a transaction manager to execute, each with its
 * addresses, counts or values and a readable ToString for logging. Read requests carry a Callback
 * that receives the answered registers, while write requests carry their payload. Every kind
 * shares a LastError field. Single and multiple holding-register operations sit beside whole-file
 * transfers, which also record how many records go into one request.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;
using System.Globalization;

namespace ElriLix.Geneva.Modbus
{
    internal abstract class ModbusTransaction
    {
        /// <summary>
        /// Public field with no logic around it; none of these types assigns it.
        /// </summary>
        public ModbusError LastError;
    }

    internal abstract class ModbusReadTransaction : ModbusTransaction
    {
        /// <summary>
        /// Receives the answered registers; OrpIntellical's measurement callback treats a null or
        /// wrong-sized array as no answer.
        /// </summary>
        public Action<ushort[]> Callback { get; set; }
    }

    internal abstract class ModbusWriteTransaction : ModbusTransaction
    {
    }

    internal class ReadHoldingRegistersTransaction : ModbusReadTransaction
    {
        /// <summary>
        /// Leaves Callback null, so a caller must set it afterwards to receive the answer.
        /// </summary>
        public ReadHoldingRegistersTransaction(ushort startAddress, ushort numberOfRegisters)
            : this(startAddress, numberOfRegisters, null)
        {            
        }
        public ReadHoldingRegistersTransaction(ushort startAddress, ushort numberOfRegisters, Action<ushort[]> callback)
        {
            Callback = callback;
            StartAddress = startAddress;
            NumberOfRegisters = numberOfRegisters;
        }

        /// <summary>
        /// Fixed after construction; for example, (19, 6) covers registers 19 through 24.
        /// </summary>
        public ushort StartAddress { get; private set; }
        public ushort NumberOfRegisters { get; private set; }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "ReadHR: address {0} length {1}",
                                       StartAddress,
                                       NumberOfRegisters);
        }
    }

    internal class WriteSingleRegisterTransaction : ModbusWriteTransaction
    {
        public WriteSingleRegisterTransaction(ushort address, ushort value)
        {
            Address = address;
            Value = value;
        }

        /// <summary>
        /// Unlike the read request, write targets have public setters and can change after
        /// construction.
        /// </summary>
        public ushort Address { get; set; }
        public ushort Value { get; set; }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "WriteSR: address {0} value {1}",
                Address,
                Value);
        }
    }

    internal class WriteMultipleRegistersTransaction : ModbusWriteTransaction
    {
        public WriteMultipleRegistersTransaction(ushort startAddress, ushort[] values)
        {
            StartAddress = startAddress;
            // The array reference is stored, not copied, so later changes by the caller alter the
            // values to be written.
            Values = values;
        }

        public ushort StartAddress { get; set; }
        public ushort[] Values { get; set; }

        public override string ToString()
        {
            // Values is formatted with the array's own ToString, which gives its type name rather
            // than the register values.
            return String.Format(CultureInfo.InvariantCulture, "WriteMR: address {0} values {1}",
                                 StartAddress, Values);
        }
    }

    internal class ReadEntireFileTransaction : ModbusReadTransaction
    {
        /// <summary>
        /// Stores the file number, its total record count and how many records go into one request;
        /// nothing here checks for zero or for consistency between the two counts.
        /// </summary>
        public ReadEntireFileTransaction(ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest)
        {
            FileNumber = fileNumber;
            NumberOfRecordsInFile = numberOfRecordsInFile;
            NumberOfRecordsInOneRequest = numberOfRecordsInOneRequest;
        }

        public ushort FileNumber { get; set; }
        public ushort NumberOfRecordsInFile { get; set; }
        public ushort NumberOfRecordsInOneRequest { get; set; }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,"ReadEntireFileTransaction: file number {0}, number of records in file {1}, on request {2}",
                                 FileNumber, 
                                 NumberOfRecordsInFile, NumberOfRecordsInOneRequest);
        }
    }

    internal class WriteEntireFileTransaction : ModbusWriteTransaction
    {
        public WriteEntireFileTransaction(ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest)
        {
            FileNumber = fileNumber;
            // The records array is stored by reference, as in WriteMultipleRegistersTransaction.
            Records = records;
            NumberOfRecordsInOneRequest = numberOfRecordsInOneRequest;
        }

        public ushort FileNumber { get; set; }
        public ushort[] Records { get; set; }
        public ushort NumberOfRecordsInOneRequest { get; set; }

        public override string ToString()
        {
            // Shows only the file number, not the record count or the request size.
            return String.Format(CultureInfo.InvariantCulture, "WriteEntireFileTransaction: number {0}", FileNumber);
        }
    }
}
