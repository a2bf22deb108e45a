/*
 * Extension methods that read typed values from arrays of 16-bit registers and write typed values
 * into them. Most ref overloads check that enough registers remain, convert the value and advance
 * the caller's offset, so consecutive calls walk through a register block. The overloads that take
 * offset by value forward to them and leave the caller's index unchanged. The Register float pair
 * keeps each register's low byte first, while the File pair, the words, the shorts and the longs
 * swap each register's bytes. Conversions that go through the shared four-byte buffer run under
 * one lock.
 */
using System;
using System.Text;

namespace ElriLix.Geneva.Measurement
{
    internal static class DataConverter
    {
        /// <summary>
        /// Guards _bytes, which is one static buffer shared by every conversion. Without the lock,
        /// two threads could interleave their bytes and each get the other's value.
        /// </summary>
        private static readonly object LockBytes=new object();
        private static byte[] _bytes=new byte[4];

        /// <summary>
        /// Reads two registers as a float in BitConverter's host byte order, taking the first
        /// register first and each register's low byte first. Example on a little-endian host:
        /// registers 0x0000 and 0x3F80 give the bytes 00 00 80 3F, which is 1.0f.
        /// </summary>
        public static float ToFloatRegister(this ushort[] value, ref int offset)
        {
            // The check counts registers, not bytes. An offset past the end gives a negative
            // Actual.
            if ((value.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = value.Length - offset };
            lock (LockBytes)
            {
                _bytes[0] = (byte) (value[offset]);
                _bytes[1] = (byte) (value[offset] >> 8);
                _bytes[2] = (byte)(value[offset + 1]);
                _bytes[3] = (byte)(value[offset + 1] >> 8); 
                offset += 4;
                return BitConverter.ToSingle(_bytes, 0);
            }
        }

        public static float ToFloatRegister(this ushort[] value, int offset)
        {
            return ToFloatRegister(value,ref offset);
        }

        /// <summary>
        /// Works like ToFloatRegister but takes each register's high byte first, so on a
        /// little-endian host 1.0f comes from registers 0x0000 and 0x803F.
        /// </summary>
        public static float ToFloatFile(this ushort[] value, ref int offset)
        {
            if ((value.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = value.Length - offset };
            lock (LockBytes)
            {
                _bytes[0] = (byte)(value[offset] >> 8);
                _bytes[1] = (byte)(value[offset]);
                _bytes[2] = (byte)(value[offset + 1] >> 8);
                _bytes[3] = (byte)(value[offset + 1]); 
                offset += 2;
                return BitConverter.ToSingle(_bytes, 0);
            }
        }

        public static float ToFloatFile(this ushort[] value, int offset)
        {
            return ToFloatFile(value,ref offset);
        }
        

        /// <summary>
        /// Splits one register into its two bytes, high byte first, in a new array, so this method
        /// needs no lock.
        /// </summary>
        public static byte[] ToBytes(this ushort[] value, int offset)
        {
            if ((value.Length - offset) < 1)
                throw new DataLengthException { Expected = 1, Actual = value.Length - offset };
            var bytes = new byte[2];
            bytes[1] = (byte)(value[offset]);
            bytes[0] = (byte)(value[offset] >> 8);
            return bytes;
        }
        
        /// <summary>
        /// Swaps the register's two bytes on a little-endian host, so 0x3412 reads as 0x1234.
        /// </summary>
        public static ushort ToWord(this ushort[] value, ref int offset)
        {
            if ((value.Length - offset) < 1)
                throw new DataLengthException { Expected = 1, Actual = value.Length - offset };
            lock (LockBytes)
            {
                _bytes[1] = (byte)(value[offset]);
                _bytes[0] = (byte)(value[offset] >> 8); 
                offset+=1;
                return BitConverter.ToUInt16(_bytes, 0);
            }
        }

        public static ushort ToWord(this ushort[] value, int offset)
        {
            return ToWord(value, ref offset);
        }

        /// <summary>
        /// Uses the same swap as ToWord but reads the result as signed, so 0xFEFF reads as -2.
        /// </summary>
        public static short ToShort(this ushort[] value, ref int offset)
        {
            if ((value.Length - offset) < 1)
                throw new DataLengthException { Expected = 1, Actual = value.Length - offset };
            lock (LockBytes)
            {
                _bytes[1] = (byte)(value[offset]);
                _bytes[0] = (byte)(value[offset] >> 8); 
                offset += 1;
                return BitConverter.ToInt16(_bytes, 0);
            }
        }

        public static short ToShort(this ushort[] value, int offset)
        {
            return ToShort(value, ref offset);
        }

        /// <summary>
        /// Reads two registers with their bytes swapped, as ToFloatFile does, and returns them as
        /// an unsigned 32-bit value. The result therefore always lies between 0 and 4294967295.
        /// </summary>
        public static long ToLong(this ushort[] value, ref int offset)
        {
            if ((value.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = value.Length - offset };
            lock (LockBytes)
            {
                _bytes[0] = (byte)(value[offset] >> 8);
                _bytes[1] = (byte)(value[offset]);
                _bytes[2] = (byte)(value[offset + 1] >> 8);
                _bytes[3] = (byte)(value[offset + 1]); 
                offset += 2;
                return BitConverter.ToUInt32(_bytes, 0);
            }
        }

        public static long ToLong(this ushort[] value, int offset)
        {
            return ToLong(value, ref offset);
        }

        /// <summary>
        /// Takes two ASCII characters per register, high byte first, and stops at the first zero
        /// byte. Example: registers 0x4142 and 0x4300 give "ABC". The offset still advances by
        /// numberOfRegisters, so a padded field is skipped whole. A register past the array end
        /// makes ToBytes throw DataLengthException, unless a zero byte has already ended the text.
        /// </summary>
        public static string ToString(this ushort[] value, ref int offset, int numberOfRegisters)
        {
            var text = new StringBuilder();
            for (var i = offset; i < offset + numberOfRegisters; i++)
            {
                var bytes = ToBytes(value, i);
                if (bytes[0] == 0)
                    break;
                text.Append((char)bytes[0]);
                if (bytes[1] == 0)
                    break;
                text.Append((char)bytes[1]);
            }
            offset += numberOfRegisters;
            return text.ToString();
        }

        public static string ToString(this ushort[] value, int offset, int numberOfRegisters)
        {
            return ToString(value, ref offset, numberOfRegisters);
        }

        /// <summary>
        /// Stores the value byte-swapped, the inverse of ToWord: 0x1234 is written as 0x3412,
        /// because the cast keeps only the low 16 bits of the shifted sum.
        /// </summary>
        public static void AddUshort(this ushort[] data, ushort value, ref int offset)
        {
            if ((data.Length - offset) < 1)
                throw new DataLengthException { Expected = 1, Actual = data.Length - offset };
            lock (LockBytes)
            {
                data[offset] = (ushort) ((value >> 8) + (value << 8));
            }
            offset += 1;
        }

        public static void AddUshort(this ushort[] data, ushort value, int offset)
        {
            AddUshort(data, value, ref offset);
        }

        public static void AddShort(this ushort[] data, short value, ref int offset)
        {
            if ((data.Length - offset) < 1)
                throw new DataLengthException { Expected = 1, Actual = data.Length - offset };
            lock (LockBytes)
            {
                data[offset] = (ushort)((value >> 8) + (value << 8));
            }
            offset += 1;
        }

        public static void AddShort(this ushort[] data, short value, int offset)
        {
            AddShort(data, value, ref offset);
        }

        /// <summary>
        /// Writes a float as two registers with each register's bytes swapped, the inverse of
        /// ToFloatFile. On a little-endian host, 1.0f becomes 0x0000 and 0x803F.
        /// </summary>
        public static void AddFloatFile(this ushort[] data, float value, ref int offset)
        {
            if ((data.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = data.Length - offset };
            lock (LockBytes)
            {
                _bytes = BitConverter.GetBytes(value);
                data[offset] = (ushort)((_bytes[0] << 8) + _bytes[1]);
                data[offset + 1] = (ushort)((_bytes[2] << 8) + _bytes[3]); 
            }
            offset += 2;
        }

        public static void AddFloatFile(this ushort[] data, float value, int offset)
        {
            AddFloatFile(data, value, ref offset);
        }
         
        /// <summary>
        /// Inverse of ToFloatRegister: each byte pair goes into a register low byte first, so 1.0f
        /// becomes 0x0000 and 0x3F80.
        /// </summary>
        public static void AddFloatRegister(this ushort[] data, float value, ref int offset)
        {
            if ((data.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = data.Length - offset };
            lock (LockBytes)
            {
                _bytes = BitConverter.GetBytes(value);
                data[offset] = (ushort)(_bytes[0] + (_bytes[1] << 8));
                data[offset + 1] = (ushort)(_bytes[2] + (_bytes[3] << 8)); 
            }
            offset += 2;

        }

        public static void AddFloatRegister(this ushort[] data, float value, int offset)
        {
            AddFloatRegister(data, value, ref offset);
        }

        /// <summary>
        /// Only the first four bytes from BitConverter are written, in the AddFloatFile layout. On
        /// a little-endian host these are the low 32 bits of the value, which is the range ToLong
        /// reads back.
        /// </summary>
        public static void AddLong(this ushort[] data, long value, ref int offset)
        {
            if ((data.Length - offset) < 2)
                throw new DataLengthException { Expected = 2, Actual = data.Length - offset };
            lock (LockBytes)
            {
                _bytes = BitConverter.GetBytes(value);
                data[offset] = (ushort)((_bytes[0] << 8) + (_bytes[1]));
                data[offset + 1] = (ushort)((_bytes[2] << 8) + (_bytes[3])); 
            }
            offset += 2;
        }

        public static void AddLong(this ushort[] data, long value, int offset)
        {
            AddLong(data, value, ref offset);
        }

        /// <summary>
        /// Writes at most 11 characters into six registers, two per register and high byte first.
        /// The text is padded with zero characters, so at least one zero ends it as ToString
        /// expects, and only the low byte of each char is kept. Example: "ABC" becomes 0x4142,
        /// 0x4300 and four zero registers. The offset is taken by value, so the caller must advance
        /// its own offset by six.
        /// </summary>
        public static void AddString(this ushort[] data, string value, int offset)
        {
            if (value == null)
                throw new ArgumentNullException("value", "is null");
            // Trim too long string to prevent overlap next data
            if (value.Length > 11)
                value = value.Substring(0, 11);
            // This check counts bytes, not registers, and six registers are needed whatever the
            // length of the text.
            if ((data.Length - offset) * 2 < 12)
                throw new DataLengthException { Expected = 12, Actual = (data.Length - offset) * 2 };

            // Copy in new array to perform padding (actually 12 is nullter character position)
            var chars = value.ToCharArray();
            var padded = new char[12];
            Array.Copy(chars, padded, value.Length);
            bool first = true;
            foreach (var ch in padded)
            {
                if (first)
                {
                    // Even positions start a new register, putting the char in the high byte and
                    // clearing the low byte. Odd positions fill the low byte and then move to the
                    // next register.
                    data[offset] = (ushort) (ch << 8);
                }
                else
                {
                    var word = (ushort) ((data[offset] & 0xFF00) + (ch & 0x00FF));
                    data[offset++] = word;
                }
                first = !first;

            }
        }

        #region DateTime

        /// <summary>
        /// Numbers the days from Wednesday as 0 to Tuesday as 6. Any value outside the seven enum
        /// members yields -1.
        /// </summary>
        public static int ToInt(this DayOfWeek value)
        {
            switch (value)
            {
                case DayOfWeek.Wednesday:
                    return 0;
                case DayOfWeek.Thursday:
                    return 1;
                case DayOfWeek.Friday:
                    return 2;
                case DayOfWeek.Saturday:
                    return 3;
                case DayOfWeek.Sunday:
                    return 4;
                case DayOfWeek.Monday:
                    return 5;
                case DayOfWeek.Tuesday:
                    return 6;
                default:
                    return -1;
            }

        }

        #endregion

    }

}
