/*
 * Implements a Modbus master over a serial port. Each request PDU is built in SendBuffer, and
 * Query frames it as RTU (address plus CRC-16) or ASCII (colon, hex text, LRC, CR LF), sends it,
 * then collects and checks the reply into ReceiveBuffer. Each single-request method calls
 * InitMasterMessage, appends its function code and fields, calls Query, and reads ReceiveBuffer
 * only when _lastError is still zero. At that point ReceiveBuffer holds the PDU starting at the
 * function code. Connect must run first, because Query reports RxTimeout on a closed port.
 * Protocol failures set _lastError and return null or return early. The whole-file methods split
 * transfers into chunks sent through ReadFileRecords and WriteFileRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Collections;
using System.Threading;

using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Modbus
{
    internal class ModbusMasterSerial : ModbusBase, IModbusMasterSerial
    {
        public void UseNextSimulationData()
        {
        }

        /// <summary>
        /// Replaced by a new SerialPort on every Connect; until the first Connect it is null, which
        /// Connected reports as not connected.
        /// </summary>
        protected SerialPort SerialPort;
        /// <summary>
        /// Set in Connect and read by Query to choose RTU or ASCII framing and the matching reply
        /// checks.
        /// </summary>
        protected ModbusSerialType ModbusSerialType;

        /// <summary>
        /// False before the first Connect and after Disconnect, since Disconnect closes the port
        /// but keeps the object.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (SerialPort == null)
                    return false;
                return SerialPort.IsOpen;
            }
        }

        protected Int32 CharTimeout;

        /// <summary>
        /// Forwards to RxTimeout, which Query uses in milliseconds to bound the wait for the first
        /// reply byte, less its fixed pre-read delay.
        /// </summary>
        public int Timeout
        {
            get { return RxTimeout; }
            set { RxTimeout = value; }
        }

        /// <summary>
        /// Shortcut for RTU at 19200 baud, 8 data bits, no parity, one stop bit and no handshake.
        /// </summary>
        public void Connect(String port)
        {
            Connect(ModbusSerialType.Rtu, port, 19200, 8, Parity.None, StopBits.One, Handshake.None);
        }

        public void Connect(ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits,  Handshake handshake)
        {
            ModbusSerialType = type;
            // An open port is closed before the field is replaced; otherwise the old port object
            // would stay open with nothing referring to it.
            if (Connected)
            {
                Disconnect();
            }
            SerialPort = new SerialPort(port, baudrate, parity, databits, stopbits);
            SerialPort.Handshake = handshake;
            // InterFrameDelay is the polling sleep in milliseconds that Query uses while waiting
            // for and collecting the reply; every Connect resets it to 5.
            InterFrameDelay = 5;
            // Open throws if the port cannot be opened and nothing here catches it, so the caller
            // gets the exception while SerialPort already points to the unopened port and
            // Connected stays false.
            SerialPort.Open();
            if (Connected)
            {
                // Bytes left from before the connection are dropped so the first reply is not
                // mixed with them.
                SerialPort.DiscardInBuffer();
                SerialPort.DiscardOutBuffer();
            }
        }

        public void Disconnect()
        {
            if (SerialPort == null)
                return;
            SerialPort.Close();
        }

        /// <summary>
        /// Writes the whole framed SendBuffer in one call; Query reaches it only after its own
        /// Connected check.
        /// </summary>
        protected void Send()
        {
            if (!Connected)
                return;
            SerialPort.Write(SendBuffer.ToArray(), 0, SendBuffer.Count);
            CharTimeout = 0;
        }

        /// <summary>
        /// Returns only what is already buffered, without blocking; null means nothing was pending,
        /// which Query's collection loop treats as the end of the reply.
        /// </summary>
        protected byte[] ReceiveBytes()
        {
            if (!Connected)
                return null;
            int k = SerialPort.BytesToRead;
            if (k == 0)
                return null;
            byte[] b = new byte[k];
            SerialPort.Read(b, 0, k);
            return b;
        }

        /// <summary>
        /// Send the request
        /// </summary>
        protected void Query(Byte slaveAddress)
        {
            // A closed port is reported with the same RxTimeout code as an unanswered request, and
            // nothing is sent.
            if (!Connected)
            {
                _lastError = ModbusError.RxTimeout;
                return;
            }

            // Clears the previous result so the caller's error test after Query reflects only this
            // exchange.
            _lastError = ModbusError.NoError;

            switch (ModbusSerialType)
            {
                // ASCII frame: the LRC is computed over the binary address and PDU. Body and LRC
                // byte then go through GetAsciiBytesFromBinaryBuffer, and a leading colon and
                // trailing CR LF are added, so SendBuffer[0] becomes the colon that the reply
                // check compares against.
                case ModbusSerialType.Ascii:
                    SendBuffer.Insert(0, slaveAddress);
                    byte[] bytes = new byte[] { Lrc.CalcLrc(SendBuffer.ToArray(), 0, SendBuffer.Count) };
                    bytes = GetAsciiBytesFromBinaryBuffer(bytes);
                    SendBuffer = GetAsciiBytesFromBinaryBuffer(SendBuffer.ToArray()).ToList();
                    SendBuffer.AddRange(bytes);
                    SendBuffer.Insert(0, Encoding.ASCII.GetBytes(new char[] { ':' }).First());

                    char[] chars = new char[] { '\r', '\n' };
                    SendBuffer.AddRange(Encoding.ASCII.GetBytes(chars));
                    break;
                // RTU frame: address in front, then the CRC-16 of address plus PDU. BitConverter
                // writes the CRC in machine byte order, low byte first on little-endian hosts,
                // which is the order RTU sends it. SendBuffer[0] stays the slave address for the
                // reply check.
                case ModbusSerialType.Rtu:
                    SendBuffer.Insert(0, slaveAddress);
                    SendBuffer.AddRange(BitConverter.GetBytes(Crc16.CalcCrc16(SendBuffer.ToArray(), 0, SendBuffer.Count)));
                    break;
            }

            Send();

            // The start time is taken before the fixed delay, so the polling bound below is
            // measured from the send, not from the end of the delay.
            Int32 time = Environment.TickCount;

            // Fixed wait in milliseconds before looking for a reply, shorter on Windows CE
            // devices.
            Int32 DelayBefore = SystemHelper.IsWinCEDevice ? 15 : 35;
            Thread.Sleep(DelayBefore);

            // Clearing after the sleep loses nothing: bytes that arrived meanwhile are still in
            // the port's input buffer, not in ReceiveBuffer.
            ReceiveBuffer.Clear();

            // Example: RxTimeout 1000 on a desktop gives 965, so polling stops once 965 ms have
            // passed since the send. A timeout at or below the delay gives 0, which allows a
            // single BytesToRead check.
            int MaxTimeWaitCharTx = RxTimeout - DelayBefore;

            if (MaxTimeWaitCharTx < 0)
                MaxTimeWaitCharTx = 0;

            int bytesToRead;
            // Polls every InterFrameDelay ms for the first byte. The TickCount difference stays
            // correct across the counter's wraparound as long as arithmetic is unchecked, the C#
            // default.
            while (((bytesToRead = SerialPort.BytesToRead) == 0) && (Environment.TickCount - time < MaxTimeWaitCharTx))
            {
                Thread.Sleep(InterFrameDelay);
            }
            
            if (bytesToRead == 0)
            {
                _lastError = ModbusError.RxTimeout;
                return;
            }

            byte[] received;
            // Reads whatever is pending, sleeps (InterFrameDelay on Windows CE, 30 ms otherwise)
            // and reads again. The first empty read ends the reply, so a pause in the slave's
            // transmission longer than that sleep leaves a truncated frame for the checks below.
            while((received = ReceiveBytes()) != null)
            {
                ReceiveBuffer.AddRange(received);
                Thread.Sleep(SystemHelper.IsWinCEDevice ? InterFrameDelay : 30);
            }

            // Smallest frames accepted: RTU address, function, one byte and two CRC bytes make 5,
            // as in an exception reply. ASCII colon, six hex characters for address, function and
            // one byte, two LRC characters and CR LF make 11.
            int minReceiveLen = 5;
            switch (ModbusSerialType)
            {
                case ModbusSerialType.Rtu:
                    break;
                case ModbusSerialType.Ascii:
                    minReceiveLen = 11;
                    break;
            }
            if (ReceiveBuffer.Count < minReceiveLen)
            {
                _lastError = ModbusError.WrongMessageLen;
                return;
            }

            switch (ModbusSerialType)
            {
                case ModbusSerialType.Ascii:
                    // SendBuffer[0] is the colon added during framing, so this checks the reply's
                    // start character.
                    if (ReceiveBuffer[0] != SendBuffer[0])
                    {
                        _lastError = ModbusError.StartCharNotFound;
                        return;
                    }
                    ReceiveBuffer.RemoveRange(0, 1);

                    // The last two bytes must be CR then LF; both are removed so only the hex body
                    // is converted back to binary.
                    char[] chars = new char[] { '\r', '\n' };
                    var endChars = Encoding.ASCII.GetChars(ReceiveBuffer.GetRange(ReceiveBuffer.Count - 2, 2).ToArray());
                    if (!chars.SequenceEqual(endChars))
                    {
                        _lastError = ModbusError.EndCharNotFound;
                        return;
                    }
                    ReceiveBuffer.RemoveRange(ReceiveBuffer.Count - 2, 2);

                    ReceiveBuffer = GetBinaryBufferFromAsciiBytes(ReceiveBuffer.ToArray()).ToList();

                    // The LRC is recomputed over every decoded byte except the last, which is the
                    // received LRC. On a match the LRC and the leading address byte are removed,
                    // leaving the PDU.
                    byte lrc = Lrc.CalcLrc(ReceiveBuffer.ToArray(), 0, ReceiveBuffer.Count - 1);
                    Byte lrcReceivced = ReceiveBuffer[ReceiveBuffer.Count - 1];
                    if (lrc != lrcReceivced)
                    {
                        _lastError = ModbusError.WrongLrc;
                        return;
                    }
                    else
                    {
                        ReceiveBuffer.RemoveRange(ReceiveBuffer.Count - 1, 1);
                        ReceiveBuffer.RemoveRange(0, 1);
                    }
                    break;

                case ModbusSerialType.Rtu:
                    // The CRC covers everything before the last two bytes and is read back with
                    // BitConverter in the same byte order used when sending. Example: a 7-byte
                    // reply is checked over bytes 0 to 4 against bytes 5 and 6.
                    ushort crc = Crc16.CalcCrc16(ReceiveBuffer.ToArray(), 0, ReceiveBuffer.Count - 2);
                    ushort crcRecieved = BitConverter.ToUInt16(ReceiveBuffer.ToArray(), ReceiveBuffer.Count - 2);
                    if (crcRecieved != crc)
                    {
                        _lastError = ModbusError.WrongCrc;
                        return;
                    }
                    else
                    {
                        // In RTU, SendBuffer[0] is still the slave address, so a reply from
                        // another address is rejected before the address and CRC are stripped.
                        Byte addressReceived = ReceiveBuffer[0];
                        if (addressReceived != SendBuffer[0])
                        {
                            _lastError = ModbusError.WrongResponseAddress;
                            return;
                        }
                        ReceiveBuffer.RemoveRange(0, 1);
                        ReceiveBuffer.RemoveRange(ReceiveBuffer.Count - 2, 2);
                    }
                    break;
            }
            // ReceiveBuffer now starts with the function code; above 128 it marks an exception
            // reply whose second byte is the exception code. Example: 0x83 then 0x02 sets
            // ExceptionIllegalDataAddress; codes other than 1 to 3 all map to
            // ExceptionSlaveDeviceFailure.
            if (ReceiveBuffer[0] > 128)
            {
                switch (ReceiveBuffer[1])
                {
                    case 1:
                        _lastError = ModbusError.ExceptionIllegalFunction;
                        break;
                    case 2:
                        _lastError = ModbusError.ExceptionIllegalDataAddress;
                        break;
                    case 3:
                        _lastError = ModbusError.ExceptionIllegalDataValue;
                        break;
                    case 4:
                    default:
                        _lastError = ModbusError.ExceptionSlaveDeviceFailure;
                        break;
                }
            }
        }

        public Boolean[] ReadCoils(Byte slaveAdress, UInt16 startAddress, UInt16 numberOfRegisters)
        {
            // Accepted range is 1 to 2000 coils; other counts return null without touching the
            // port.
            if (numberOfRegisters < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            if (numberOfRegisters > 2000)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return null;
            }

            InitMasterMessage();
            SendBuffer.Add(0x01);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(numberOfRegisters));
            Query(slaveAdress);
            if (_lastError != 0)
                return null;
            // The reply PDU is function, byte count, then packed bits. Skipping the first two
            // bytes and expanding with BitArray gives eight booleans per byte, least significant
            // bit first, so the result is rounded up to whole bytes. Example: 10 coils come back
            // in 2 bytes and give 16 booleans, the last 6 padding.
            var bArray = new BitArray(ReceiveBuffer.GetRange(2, ReceiveBuffer.Count - 2).ToArray());
            Boolean[] result = new Boolean[bArray.Count];
            bArray.CopyTo(result, 0);
            return result;
        }

        public Boolean[] ReadDiscreteInputs(Byte slaveAdress, UInt16 startAddress, UInt16 numberOfRegisters)
        {
            if (numberOfRegisters < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            if (numberOfRegisters > 2000)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return null;
            }

            InitMasterMessage();
            SendBuffer.Add(0x02);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(numberOfRegisters));
            Query(slaveAdress);
            if (_lastError != 0)
                return null;
            // Same unpacking as ReadCoils: the result length is eight times the returned byte
            // count, not the requested count.
            var bArray = new BitArray(ReceiveBuffer.GetRange(2, ReceiveBuffer.Count - 2).ToArray());
            Boolean[] result = new Boolean[bArray.Count];
            bArray.CopyTo(result, 0);
            return result;
        }

        public UInt16[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters)
        {
            // 1 to 125 registers, so the reply's byte count of 2 per register stays within one
            // byte (250); other counts return null without sending.
            if (numberOfRegisters < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            if (numberOfRegisters > 125)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return null;
            }

            InitMasterMessage();
            SendBuffer.Add(0x03);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(numberOfRegisters));
            Query(slaveAddress);
            if (_lastError != 0)
                return null;

            // The byte count at ReceiveBuffer[1], plus the function and count bytes, must fit in
            // what was received, so the loop below never reads past the buffer.
            if (ReceiveBuffer[1] + 2 > ReceiveBuffer.Count)
            {
                _lastError = ModbusError.WrongMessageLen;
                return null;
            }

            List<UInt16> tempRef = new List<UInt16>();
            // Each byte pair from offset 2 becomes one value through ToUInt16. Example: byte count
            // 6 gives offsets 2, 4 and 6 and three registers; an odd trailing byte is ignored.
            for (int i = 0; i + 1 < ReceiveBuffer[1]; i += 2)
            {
                tempRef.Add(ToUInt16(ReceiveBuffer.ToArray(), i + 2));
            }
            return tempRef.ToArray();
        }

        public UInt16[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters)
        {
            if (numberOfRegisters < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            if (numberOfRegisters > 125)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return null;
            }

            InitMasterMessage();
            SendBuffer.Add(0x04);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(numberOfRegisters));
            Query(slaveAddress);
            if (_lastError != 0)
                return null;

            // Same length check and byte pairing as ReadHoldingRegisters, for function 0x04.
            if (ReceiveBuffer[1] + 2 > ReceiveBuffer.Count)
            {
                _lastError = ModbusError.WrongMessageLen;
                return null;
            }

            List<UInt16> tempRef = new List<UInt16>();
            for (int i = 0; i + 1 < ReceiveBuffer[1]; i += 2)
            {
                tempRef.Add(ToUInt16(ReceiveBuffer.ToArray(), i + 2));
            }
            return tempRef.ToArray();
        }

        public void WriteSingleCoil(byte slaveAddress, ushort startAddress, bool value)
        {
            InitMasterMessage();
            SendBuffer.Add(0x05);
            SendBuffer.AddRange(GetBytes(startAddress));
            // The request encodes on as 0xFF00 and off as 0x0000.
            SendBuffer.AddRange(GetBytes((UInt16)(value ? 0xFF00 : 0x0000)));
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            // A normal reply echoes the request, so the address sits at PDU offset 1 and the value
            // at offset 3.
            UInt16 responseAddress = ToUInt16(ReceiveBuffer.ToArray(), 1);
            UInt16 responseValue = ToUInt16(ReceiveBuffer.ToArray(), 3);

            if (responseAddress != startAddress)
            {
                _lastError = ModbusError.WrongResponseAddress;
                return;
            }

            // Only an ON echo for an OFF request is reported here; any other echoed value passes.
            if (responseValue == 0xFF00 && !value)
            {
                _lastError = ModbusError.WrongResponseValue;
                return;
            }
        }

        public void WriteSingleRegister(byte slaveAddress, ushort startAddress, ushort value)
        {
            InitMasterMessage();
            SendBuffer.Add(0x06);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(value));
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            // Only the echoed address is compared; the echoed value is not read.
            UInt16 responseAddress = ToUInt16(ReceiveBuffer.ToArray(), 1);

            if (responseAddress != startAddress)
            {
                _lastError = ModbusError.WrongResponseAddress;
                return;
            }
        }

        public void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] values)
        {
            // A null array is reported the same way as an empty one.
            if (values == null)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return ;
            }
            if (values.Length < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return ;
            }
            // 1968 coils pack into 246 bytes, which fits the one-byte count sent below.
            if (values.Length > 1968)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return ;
            }

            // Bytes needed is the coil count divided by 8, rounded up. Example: 10 coils give 1 +
            // 1 = 2 bytes.
            Byte nbBytes = (byte)((values.Length / 8) + (((values.Length % 8) == 0) ? 0 : 1));
            byte[] bytes = new byte[nbBytes];
            // BitArray copies the booleans into bytes least significant bit first, the coil order
            // this request carries.
            var bArray = new BitArray(values);
            bArray.CopyTo(bytes, 0);

            InitMasterMessage();
            SendBuffer.Add(0x0F);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes((ushort)values.Length));
            SendBuffer.Add(nbBytes);
            SendBuffer.AddRange(bytes);
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            // The reply carries the start address at offset 1 and the quantity written at offset
            // 3; both must match the request.
            UInt16 responseAddress = ToUInt16(ReceiveBuffer.ToArray(), 1);
            UInt16 responseRegisters = ToUInt16(ReceiveBuffer.ToArray(), 3);

            if (responseAddress != startAddress)
            {
                _lastError = ModbusError.WrongResponseAddress;
                return;
            }

            if (responseRegisters != values.Length)
            {
                _lastError = ModbusError.WrongResponseRegisters;
                return;
            }
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] values)
        {
            if (values == null)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return;
            }
            if (values.Length < 1)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return;
            }
            // At most 123 registers, so the byte count 2 × 123 = 246 fits in the single byte sent
            // below.
            if (values.Length > 123)
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return;
            }

            InitMasterMessage();
            SendBuffer.Add(0x10);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes((UInt16)values.Length));
            SendBuffer.Add((byte)(values.Length * 2));
            UInt16 idxMax;
            for (idxMax = 0; idxMax < values.Length; idxMax++)
                SendBuffer.AddRange(GetBytes(values[idxMax]));
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            UInt16 responseAddress = ToUInt16(ReceiveBuffer.ToArray(), 1);
            UInt16 responseRegisters = ToUInt16(ReceiveBuffer.ToArray(), 3);

            if (responseAddress != startAddress)
            {
                _lastError = ModbusError.WrongResponseAddress;
                return;
            }

            if (responseRegisters != values.Length)
            {
                _lastError = ModbusError.WrongResponseRegisters;
                return;
            }
        }

        public UInt16[] ReadEntireFile(Byte slaveAddress, UInt16 fileNumber, UInt16 numberOfRecordsInFile, UInt16 numberOfRecordsInOneRequest)
        {
            // Limits: file number at least 1, 1 to 122 records per request and at most 9999 in the
            // file. The per-request limit equals the one in ReadFileRecords, so no chunk is
            // rejected there for size.
            if (fileNumber < 1)
            {
                _lastError = ModbusError.BadFileNumberRequested;
                return null;
            }

            if ((numberOfRecordsInOneRequest < 1) || (numberOfRecordsInFile < 1))
            {
                _lastError = ModbusError.ZeroRecordRequested;
                return null;
            }

            if ((numberOfRecordsInOneRequest > 122) || (numberOfRecordsInFile > 9999))
            {
                _lastError = ModbusError.TooManyRecordsRequested;
                return null;
            }

            List<ushort> file = new List<ushort>();
            // Splits the file into requests of numberOfRecordsInOneRequest records plus a shorter
            // last one. Example: 250 records at 100 per request read (0,100), (100,100) and
            // (200,50). The ushort index cannot overflow, since 9999 plus 122 is far below 65535.
            for (ushort idxMax = 0; idxMax < numberOfRecordsInFile; idxMax += numberOfRecordsInOneRequest)
            {
                ushort cnt;
                if ((numberOfRecordsInFile - idxMax) >= numberOfRecordsInOneRequest)
                    cnt = numberOfRecordsInOneRequest;
                else
                    cnt = (ushort)(numberOfRecordsInFile - idxMax);

                var records = ReadFileRecords(slaveAddress, fileNumber, idxMax, cnt);
                // The first failing chunk aborts the whole read, and records already fetched are
                // discarded.
                if (LastError != 0)
                    return null;
                file.AddRange(records);
            }

            // Catches a slave that returns fewer records than asked, since ReadFileRecords sizes
            // its result from the reply's byte count.
            if (numberOfRecordsInFile != file.Count)
            {
                _lastError = ModbusError.WrongFileSize;
                return null;
            }

            return file.ToArray();
        }

        public void WriteEntireFile(Byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest)
        {
            if (fileNumber < 1)
            {
                _lastError = ModbusError.BadFileNumberRequested;
                return;
            }

            if ((records == null) || (records.Length < 1) || (numberOfRecordsInOneRequest < 1))
            {
                _lastError = ModbusError.ZeroRecordRequested;
                return;
            }

            if ((numberOfRecordsInOneRequest > 122) || (records.Length > 9999))
            {
                _lastError = ModbusError.TooManyRecordsRequested;
                return;
            }

            // Same chunking as ReadEntireFile; each chunk is copied out and written at its own
            // start record.
            for (ushort idxMax = 0; idxMax < records.Length; idxMax += numberOfRecordsInOneRequest)
            {
                ushort cnt;
                if ((records.Length - idxMax) >= numberOfRecordsInOneRequest)
                    cnt = numberOfRecordsInOneRequest;
                else
                    cnt = (ushort)(records.Length - idxMax);

                ushort[] subRecords = new ushort[cnt];
                Array.Copy(records, idxMax, subRecords, 0, cnt);

                WriteFileRecords(slaveAddress, fileNumber, idxMax, subRecords);
                // A failing chunk stops the loop, but chunks written before it stay written on the
                // slave.
                if (LastError != 0)
                    return;
            }
        }

        public void MaskWriteRegister(byte slaveAddress, ushort startAddress, ushort andMask, ushort orMask)
        {
            InitMasterMessage();
            // Mask write: the slave is expected to echo address, AND mask and OR mask at PDU
            // offsets 1, 3 and 5, and the first mismatch decides the error.
            SendBuffer.Add(0x16);
            SendBuffer.AddRange(GetBytes(startAddress));
            SendBuffer.AddRange(GetBytes(andMask));
            SendBuffer.AddRange(GetBytes(orMask));
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            UInt16 responseAddress = ToUInt16(ReceiveBuffer.ToArray(), 1);
            if (startAddress != responseAddress)
            {
                _lastError = ModbusError.WrongResponseAddress;
                return;
            }

            UInt16 responseAndMask = ToUInt16(ReceiveBuffer.ToArray(), 3);
            if (andMask != responseAndMask)
            {
                _lastError = ModbusError.WrongResponseAndMask;
                return;
            }

            UInt16 responseOrMask = ToUInt16(ReceiveBuffer.ToArray(), 5);
            if (orMask != responseOrMask)
            {
                _lastError = ModbusError.WrongResponseOrMask;
                return;
            }
        }

        public UInt16[] ReadWriteMultipleRegisters(byte slaveAddress, UInt16 readStartAddress, UInt16 readNumberOfRegisters, UInt16 writeStartAddress, UInt16[] values)
        {
            if (values == null)
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            if ((readNumberOfRegisters < 1) || (values.Length < 1))
            {
                _lastError = ModbusError.ZeroRegisterRequested;
                return null;
            }

            // Read count up to 125 and write count up to 121; the write byte count 2 × 121 = 242
            // goes out as one byte.
            if ((readNumberOfRegisters > 125) || (values.Length > 121))
            {
                _lastError = ModbusError.TooManyRegistersRequested;
                return null;
            }

            InitMasterMessage();
            SendBuffer.Add(0x17);
            SendBuffer.AddRange(GetBytes(readStartAddress));
            SendBuffer.AddRange(GetBytes(readNumberOfRegisters));
            SendBuffer.AddRange(GetBytes(writeStartAddress));
            SendBuffer.AddRange(GetBytes((UInt16)values.Length));
            SendBuffer.Add((byte)(values.Length * 2));
            foreach (UInt16 val in values)
                SendBuffer.AddRange(GetBytes(val));
            Query(slaveAddress);
            if (_lastError != 0)
                return null;

            // The reply is parsed like ReadHoldingRegisters: byte count at offset 1, register
            // pairs from offset 2.
            if (ReceiveBuffer[1] + 2 > ReceiveBuffer.Count)
            {
                _lastError = ModbusError.WrongMessageLen;
                return null;
            }

            List<UInt16> tempRef = new List<UInt16>();
            for (int i = 0; i + 1 < ReceiveBuffer[1]; i += 2)
            {
                tempRef.Add(ToUInt16(ReceiveBuffer.ToArray(), i + 2));
            }
            return tempRef.ToArray();
        }

        //private

        ushort[] ReadFileRecords(Byte slaveAddress, ushort fileNumber, ushort startRecord, ushort numberOfRecords)
        {
            if (fileNumber < 1)
            {
                _lastError = ModbusError.BadFileNumberRequested;
                return null;
            }

            // A start record above 9999 is refused before anything is sent.
            if (startRecord > 9999)
            {
                _lastError = ModbusError.TooHighStartRecordRequested;
                return null;
            }

            if (numberOfRecords < 1)
            {
                _lastError = ModbusError.ZeroRecordRequested;
                return null;
            }

            if (numberOfRecords > 122)
            {
                _lastError = ModbusError.TooManyRecordsRequested;
                return null;
            }

            InitMasterMessage();
            // Read-file-record request with one sub-request. Byte count 7 covers reference type 6,
            // file number, start record and record count (1 + 2 + 2 + 2).
            SendBuffer.Add(0x14);
            SendBuffer.Add(0x7);
            SendBuffer.Add(0x6);
            SendBuffer.AddRange(GetBytes(fileNumber));
            SendBuffer.AddRange(GetBytes(startRecord));
            SendBuffer.AddRange(GetBytes(numberOfRecords));
            Query(slaveAddress);
            if (_lastError != 0)
                return null;

            // The response length plus the function and length bytes must fit in what was
            // received, which keeps the loop below inside the buffer.
            if (ReceiveBuffer[1] + 2 > ReceiveBuffer.Count)
            {
                _lastError = ModbusError.WrongMessageLen;
                return null;
            }

            List<ushort> tempRef = new List<UInt16>();
            // The reply PDU is function, response length, sub-response length, reference type,
            // then data. Data therefore starts at offset 4, and the response length minus those
            // two sub-header bytes is its size. Example: 3 records give response length 8, loop
            // bound 6, offsets 4, 6 and 8.
            for (int idxMax = 0; idxMax + 1 < ReceiveBuffer[1] - 2; idxMax += 2)
                tempRef.Add(ToUInt16(ReceiveBuffer.ToArray(), idxMax + 4));
            return tempRef.ToArray();
        }

        void WriteFileRecords(Byte slaveAddress, ushort fileNumber, ushort startRecord, ushort[] records)
        {
            if (fileNumber < 1)
            {
                _lastError = ModbusError.BadFileNumberRequested;
                return;
            }

            if (startRecord > 9999)
            {
                _lastError = ModbusError.TooHighStartRecordRequested;
                return;
            }

            if (records == null || records.Length < 1)
            {
                _lastError = ModbusError.ZeroRecordRequested;
                return;
            }

            if (records.Length > 122)
            {
                _lastError = ModbusError.TooManyRecordsRequested;
                return;
            }

            InitMasterMessage();
            SendBuffer.Add(0x15);
            // Request length is 7 sub-request header bytes plus 2 per record. Example: 122 records
            // give 251, still within one byte.
            SendBuffer.Add((Byte)((records.Length * 2) + 7));
            SendBuffer.Add(0x6);
            SendBuffer.AddRange(GetBytes(fileNumber));
            SendBuffer.AddRange(GetBytes(startRecord));
            SendBuffer.AddRange(GetBytes((UInt16)records.Length));
            foreach (ushort record in records)
                SendBuffer.AddRange(GetBytes(record));
            Query(slaveAddress);
            if (_lastError != 0)
                return;

            // After Query, SendBuffer still holds the framed request. Dropping its first byte and
            // last two leaves, for an RTU frame, the function code and request body, which a
            // write-file-record reply echoes byte for byte.
            SendBuffer.RemoveRange(0, 1);
            SendBuffer.RemoveRange(SendBuffer.Count - 2, 2);
            if (!SendBuffer.SequenceEqual(ReceiveBuffer))
            {
                _lastError = ModbusError.WrongResponseRegisters;
                return;
            }
        }
    }
}
