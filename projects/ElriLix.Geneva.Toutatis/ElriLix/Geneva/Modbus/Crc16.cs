/*
 * Computes a 16-bit table-driven CRC over a byte range. CalcCrc16 starts from 0xFFFF and passes
 * each byte to UpdateCrc16, which XORs the byte into the low half and does one table lookup. An
 * empty range returns 0xFFFF.
 */
namespace ElriLix.Geneva.Modbus
{
    internal static class Crc16
    {
        const ushort Poly = 0xA001;
        private static ushort[] _crcTab16;
        /// <summary>
        /// The table is built once: later calls return early. Each entry is the register after
        /// shifting in its index's eight bits, least significant bit first, with Poly XORed in
        /// whenever the low bit of register XOR data is set.
        /// </summary>
        private static void InitCrc16Tab()
        {
            if (_crcTab16 != null)
            {
                return;
            }

            _crcTab16 = new ushort[256];

            for (int i = 0; i < 256; i++)
            {
                ushort crc16 = 0;
                ushort c = (ushort)i;

                for (int j = 0; j < 8; j++)
                {
                    if (((crc16 ^ c) & 0x0001) == 0x0001)
                    {
                        crc16 = (ushort)((crc16 >> 1) ^ Poly);
                    }
                    else
                    {
                        crc16 >>= 1;
                    }

                    c >>= 1;
                }

                _crcTab16[i] = crc16;
            }
        }

        private static ushort UpdateCrc16(ushort crc, byte bt)
        {
            ushort tmp = (ushort)(0xff & bt);
            InitCrc16Tab();
            ushort crc_value = (ushort)(crc ^ tmp);
            crc = (ushort)((crc >> 8) ^ _crcTab16[crc_value & 0xff]);
            return crc;
        }

        public static ushort CalcCrc16(byte[] buffer, int offset, int length)
        {
            ushort retval = 0xFFFF;

            for (int i = 0; i < length; i++)
            {
                retval = Crc16.UpdateCrc16(retval, buffer[offset + i]);
            }

            return retval;
        }
    }
}
