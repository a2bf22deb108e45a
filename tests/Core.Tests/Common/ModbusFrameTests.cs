using System;
using System.Reflection;
using ElriLix.Geneva.Measurement;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// Checksums that close the Modbus frames sent to the smart probes (RTU: CRC16, ASCII: LRC), against the reference
    /// frame "read 10 holding registers from 0 on slave 1" of the Modbus specification.
    /// </summary>
    public class ModbusFrameTests
    {
        private static readonly byte[] Request = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A };

        private static object Call(string type, string method, params object[] args)
        {
            var t = typeof(ModbusChannelFactory).Assembly.GetType("ElriLix.Geneva.Modbus." + type, true);
            return t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
        }

        [Fact]
        public void RtuFrameEndsWithTheCrc16LowByteFirst()
        {
            var crc = (ushort)Call("Crc16", "CalcCrc16", Request, 0, Request.Length);
            Assert.Equal(new byte[] { 0xC5, 0xCD }, BitConverter.GetBytes(crc));

            // Only the given range of the buffer counts.
            var buffer = new byte[] { 0xFF, 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD };
            Assert.Equal(crc, (ushort)Call("Crc16", "CalcCrc16", buffer, 1, Request.Length));
        }

        [Fact]
        public void AsciiFrameEndsWithTheTwosComplementLrc()
        {
            Assert.Equal((byte)0xF2, (byte)Call("Lrc", "CalcLrc", Request, 0, Request.Length));
            Assert.Equal((byte)0xF2, (byte)Call("Lrc", "CalcLrc", new byte[] { 0x55, 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }, 1, Request.Length));
        }
    }
}
