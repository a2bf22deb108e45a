using System;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Modbus;

namespace ElriLix.Geneva.Measurement
{
    #region CommunicationHelper

    internal static class CommunicationHelper
    {
        #region Send One Register

        internal static ushort? ReadOneRegister(IModbusTransactionManager transactionManager, ushort registerAddress)
        {
            var registers = transactionManager.SendSynchronousReadTransaction(new ReadHoldingRegistersTransaction(registerAddress, 1));
            if (null == registers) return null;
            return registers[0];
        }

        internal static bool WriteOneRegister(IModbusTransactionManager transactionManager, ushort registerAddress, ushort value)
        {
            return transactionManager.SendSynchronousWriteTransaction(new WriteSingleRegisterTransaction(registerAddress, value));
        }

        #endregion

        internal static ushort[] ReadIntellicalFile(IModbusTransactionManager transactionManager, FileNumber fileNumber)
        {
            ushort[] file = null;

            // Send command to stop IQS process.
            if (!WriteOneRegister(transactionManager, 9956, 0))
                return null;

            // Send a value: Number of a fixed file to Data type file.
            if (!WriteOneRegister(transactionManager, 9958, (ushort)fileNumber))
                return null;

            // Send command to read A File.
            if (!WriteOneRegister(transactionManager, 9956, 1))
                return null;

            // Poll the IQS status until an answer is received.
            var start = Environment.TickCount;
            ushort? iqsStatus;
            do
            {
                iqsStatus = ReadOneRegister(transactionManager, 9956);
                Thread.Sleep(50);
            } 
            while (null == iqsStatus && Environment.TickCount - start < 2000);

            if (null != iqsStatus && iqsStatus.Value == 3)
            {
                // Read the number of records of file
                var numbersOfRecords = ReadOneRegister(transactionManager, 9957);
                if (null != numbersOfRecords)
                    file = transactionManager.SendSynchronousReadTransaction(new ReadEntireFileTransaction((ushort)fileNumber, numbersOfRecords.Value, 26));
            }

            // Send Command to return to Status to Idle.
            if (!WriteOneRegister(transactionManager, 9956, 0))
                return null;

            // Return...
            if (null == file) return null;

            var iq250Version = ReadOneRegister(transactionManager, (ushort)ModbusRegister.BootVersion);
            if (!iq250Version.HasValue) return null;

            if (iq250Version.Value >= 100 && iq250Version.HasValue)
            {
                var crc = CRCCalculator.Calculate(file, 1);
                if (crc != file[0])
                    transactionManager.Logger.Log(LoggerSeverity.Warning, String.Format(CultureInfo.InvariantCulture, "ReadIntellicalFile {0} CRC KO, read: {1}, calculated: {2}", file[1], file[0], crc), "MODBUS");
                else
                    transactionManager.Logger.Log(LoggerSeverity.Information, String.Format(CultureInfo.InvariantCulture, "ReadIntellicalFile {0} CRC OK, {1}", file[1], file[0]), "MODBUS");

                // Strip (CRC + File Number) 2 * 16bits
                var ret = new ushort[file.Length - 2];
                Array.Copy(file, 2, ret, 0, ret.Length);
                return ret;
            }

            return file;
        }

        internal static bool WriteIntellicalFile(IModbusTransactionManager transactionManager, FileNumber fileNumber, ushort[] records)
        {
            bool ret = true;

            // Is the file library recent enough (i.e. >= 1.0.0) ?
            var iq250Version = ReadOneRegister(transactionManager, (ushort)ModbusRegister.BootVersion);
            if (!iq250Version.HasValue) return false;

            ushort[] fileToWrite = records;
            if (iq250Version.Value >= 100 && iq250Version.HasValue)
            {
                // Add CRC in 1st Modbus address of 100s registers
                fileToWrite = new ushort[records.Length + 2];
                Array.Copy(records, 0, fileToWrite, 2, records.Length);
                fileToWrite[1] = (ushort)((ushort)fileNumber << 8);
                fileToWrite[0] = (ushort)CRCCalculator.Calculate(fileToWrite, 1);
            }

            // Send command to stop IQS process.
            ret &= WriteOneRegister(transactionManager, 9956, 0);

            // Send a value: Number of a fixed file to Data type file
            ret &= WriteOneRegister(transactionManager, 9958, (ushort)fileNumber);

            // Send a value: Number of records of file
            ret &= WriteOneRegister(transactionManager, 9957, (ushort)fileToWrite.Length);

            // Send command to write file
            ret &= WriteOneRegister(transactionManager, 9956, 2);

            // Wait a little for the ISO to get ready
            Thread.Sleep(200);

            // Poll the IQS status until an answer is received.
            var start = Environment.TickCount;
            ushort? iqsStatus;
            do
            {
                iqsStatus = ReadOneRegister(transactionManager, 9956);
                Thread.Sleep(50);
            } 
            while (null == iqsStatus && Environment.TickCount - start < 2000);

            if (null != iqsStatus && iqsStatus.Value == 3)
            {
                ret &= transactionManager.SendSynchronousWriteTransaction(new WriteEntireFileTransaction((ushort)fileNumber, fileToWrite, 24));
            }
            else
            {
                ret = false;
            }

            // Send Command to return to Status to Idle.
            ret &= WriteOneRegister(transactionManager, 9956, 0);

            return ret;
        }


    }   // class CommunicationHelper

    #endregion
}
