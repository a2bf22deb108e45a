using System;
using System.Globalization;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Thrown when a register array is too short for the value read from or written to it.
    /// </summary>
    public class DataLengthException : Exception
    {
        /// <summary>Gets or sets the number of registers needed.</summary>
        public int Expected { get; set; }

        /// <summary>Gets or sets the number of registers available.</summary>
        public int Actual { get; set; }

        /// <summary>Gets the message that describes the exception.</summary>
        public override string Message
        {
            get { return string.Format(CultureInfo.InvariantCulture, "Data length: {0} expected, {1} available", Expected, Actual); }
        }
    }
}
