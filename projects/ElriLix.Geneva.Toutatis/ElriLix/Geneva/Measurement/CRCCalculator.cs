namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    ///   Calculator for the 16-bit CRC field of the ModBus protocol.
    /// </summary>
    public static class CRCCalculator
    {
        #region Constants and Fields

        private const ushort CRC16 = 0xA001;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   Calculates the 16-bit CRC field of the ModBus protocol
        /// </summary>
        /// <param name="data"> Array of ushorts holding data </param>
        /// <param name="offset"> Index of first ushort in array to use </param>
        /// <returns> The 16-bit CRC for a modbus protocol. </returns>
        public static ushort Calculate(ushort[] data, int offset)
        {
            ushort crc = 0xffff;

            for (int i = offset; i < data.Length; i++)
            {
                AddByte(ref crc, (byte)(data[i] >> 8));
                AddByte(ref crc, (byte)(data[i] & 0xff));
            }

            return crc;
        }

        #endregion

        #region Methods

        private static void AddByte(ref ushort crc, byte data)
        {
            crc = (ushort)(crc ^ data);
            for (int j = 0; j < 8; j++)
            {
                bool isLsb = (crc & 0x01) == 0x01;
                crc = (ushort)(crc >> 1);
                if (isLsb)
                {
                    crc = (ushort)(crc ^ CRC16);
                }
            }
        }

        #endregion
    }
}
