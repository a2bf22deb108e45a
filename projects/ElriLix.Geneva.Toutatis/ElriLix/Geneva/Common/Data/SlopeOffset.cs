namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Slope: value expressed in percent relative to the theoretical slope
    /// Offset: value expressed in mV
    /// </summary>
    public struct SlopeOffset
    {
        #region Props

        /// <summary>
        /// pH Slope
        /// </summary>
        public double Slope { get; set; }

        /// <summary>
        /// pH Offset
        /// </summary>
        public double Offset { get; set; }

        #endregion

        #region Object Membrs

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture, "pH Slope={0:0.000}, offset={1:0.000}", Slope, Offset);
        }

        #endregion
    }

    /// <summary>
    /// Object representing a Standard Buffer measured (used in cal steps)
    /// </summary>
    public class pHStandardBuffer
    {
        #region Props

        /// <summary>
        /// Buffer index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// pH at the standard temperature
        /// </summary>
        public double pHAtStandardTemperature { get; set; }

        /// <summary>
        /// Measured voltage
        /// </summary>
        public Voltage Measure { get; set; }

        /// <summary>
        /// Measurement temperature
        /// </summary>
        public Celsius Temperature { get; set; }

        #endregion

        #region Object Membrs

        public override string ToString()
        {
            string details = string.Format(
                CultureInfo.CurrentCulture,
                "Buffer[{2}]: {0:0.000}pH @ {1}",
                pHAtStandardTemperature,
                Temperature,
                Index);

            return details;
        }

        #endregion
    }

}
