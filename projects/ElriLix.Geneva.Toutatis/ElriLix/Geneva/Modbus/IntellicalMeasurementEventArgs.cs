using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Modbus
{
    /// <summary>
    /// Measurement EventArgs.
    /// </summary>
    public class IntellicalMeasurementEventArgs : EventArgs
    {
        public IntellicalMeasurementEventArgs()
        {
            Temperature = new Celsius(Double.NaN);
            MeasureOutOfRange = false;
            TemperatureOutOfRange = false;
        }

        /// <summary>
        /// Gets and sets the main magnitude.
        /// </summary>
        public MeasurementMagnitude MainMagnitude { get; internal set; }

        public MeasurementMagnitude SecondaryMagnitude { get; internal set; }

        /// <summary>
        /// Gets and sets the temperature.
        /// </summary>
        public Celsius Temperature { get; internal set; }

        /// <summary>
        /// Gets the measure out of range.
        /// </summary>
        public bool MeasureOutOfRange { get; internal set; }

        /// <summary>
        /// Gets the temperature out of range.
        /// </summary>
        public bool TemperatureOutOfRange { get; internal set; }

        /// <summary>
        /// Gets and sets the period.
        /// </summary>
        public int Period { get; internal set; }

        /// <summary>
        /// Gets and sets the tick count.
        /// </summary>
        public int TickCount { get; internal set; }

        internal int IntellicalClockTickCount { get; set; }


        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", TickCount, MainMagnitude, Temperature);
        }
    }
}
