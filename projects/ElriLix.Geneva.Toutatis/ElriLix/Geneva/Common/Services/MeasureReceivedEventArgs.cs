using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Measurement event argument data structure.
    /// </summary>
    public class MeasureReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the main magnitude.
        /// </summary>
        public MeasurementMagnitude MainMagnitude { get; set; }
        /// <summary>
        /// Gets or sets the secondary magnitude.
        /// </summary>
        public MeasurementMagnitude SecondaryMagnitude { get; set; }
        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        public Celsius Temperature { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether measure is out of range or not.
        /// </summary>
        public bool MeasureOutOfRange { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether temperature is out of range or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [temperature out of range]; otherwise, <c>false</c>.
        /// </value>
        public bool TemperatureOutOfRange { get; set; }

        /// <summary>
        /// Gets or sets the tick count.
        /// Only used for Range and Limit testing.
        /// </summary>
        /// <value>The tick count.</value>
        public int TickCount { get; set; }

        /// <summary>
        /// Gets the period.
        /// </summary>
        /// <value>The period.</value>
        public int Period { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureReceivedEventArgs"/> class.
        /// </summary>
        public MeasureReceivedEventArgs()
        {
            Temperature = new Celsius(double.NaN);
            SecondaryMagnitude = new Voltage(double.NaN);
        }
    }
}
