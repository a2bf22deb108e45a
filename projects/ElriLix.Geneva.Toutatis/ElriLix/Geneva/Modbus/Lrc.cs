/*
 * Returns a one-byte check whose sum with the data bytes is zero modulo 256: 0x01 and 0x02 give
 * 0xFD.
 */
namespace ElriLix.Geneva.Modbus
{
    internal static class Lrc
    {
        public static byte CalcLrc(byte[] buffer, int offset, int lenght)
        {
            byte retval = 0x00;

            for (int i = 0; i < lenght; i++)
            {
                retval += buffer[i + offset];
            }

            return (byte)-retval;
        }
    }
}
