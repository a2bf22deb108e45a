using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Modbus
{
    /// <summary>
    /// Frame buffers, timing and outcome of a Modbus master, shared by the serial master: the request is
    /// built in <see cref="SendBuffer"/> (function code and data, big-endian), the answer is read into
    /// <see cref="ReceiveBuffer"/>, and the outcome of the latest request is kept in <see cref="LastError"/>.
    /// </summary>
    internal abstract class ModbusBase
    {
        /// <summary>Default time in milliseconds to wait for an answer.</summary>
        protected const int DefaultRxTimeout = 1000;

        /// <summary>Request being built; the transport adds address, checksum and framing.</summary>
        protected List<byte> SendBuffer = new List<byte>();

        /// <summary>Answer of the latest request.</summary>
        protected List<byte> ReceiveBuffer = new List<byte>();

        /// <summary>Time in milliseconds to wait for an answer.</summary>
        protected int RxTimeout = DefaultRxTimeout;

        /// <summary>Pause in milliseconds between two polls of the port.</summary>
        protected int InterFrameDelay;

        /// <summary>Outcome of the latest request.</summary>
        protected ModbusError _lastError;

        /// <summary>Gets the outcome of the latest request.</summary>
        public ModbusError LastError
        {
            get { return _lastError; }
        }

        /// <summary>Starts a new request.</summary>
        protected void InitMasterMessage()
        {
            SendBuffer = new List<byte>();
        }

        /// <summary>Gets the two bytes of a value, most significant first, as Modbus sends them.</summary>
        protected static byte[] GetBytes(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        /// <summary>Reads a value sent most significant byte first.</summary>
        protected static ushort ToUInt16(byte[] buffer, int index)
        {
            return (ushort)((buffer[index] << 8) | buffer[index + 1]);
        }

        /// <summary>Writes each byte as two upper-case hexadecimal ASCII characters (Modbus ASCII).</summary>
        protected static byte[] GetAsciiBytesFromBinaryBuffer(byte[] buffer)
        {
            var ascii = new byte[buffer.Length * 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                string hex = buffer[i].ToString("X2");
                ascii[2 * i] = (byte)hex[0];
                ascii[2 * i + 1] = (byte)hex[1];
            }
            return ascii;
        }

        /// <summary>Reads pairs of hexadecimal ASCII characters back into bytes (Modbus ASCII).</summary>
        protected static byte[] GetBinaryBufferFromAsciiBytes(byte[] ascii)
        {
            var buffer = new byte[ascii.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = Convert.ToByte(new string(new[] { (char)ascii[2 * i], (char)ascii[2 * i + 1] }), 16);
            }
            return buffer;
        }
    }
}
