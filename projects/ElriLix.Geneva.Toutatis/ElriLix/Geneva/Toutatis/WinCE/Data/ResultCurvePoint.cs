namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents a result curve point.
    /// </summary>
    public class ResultCurvePoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCurvePoint"/> class.
        /// </summary>
        public ResultCurvePoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCurvePoint"/> class.
        /// </summary>
        /// <param name="ordinate">The ordinate.</param>
        /// <param name="potential">The potential.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="time">The time.</param>
        /// <param name="temperature">The temperature.</param>
        public ResultCurvePoint(double ordinate, double potential, double volume, double time, double temperature)
        {
            Ordinate = ordinate;
            Potential = potential;
            Volume = volume;
            Time = time;
            Temperature = temperature;
        }

        /// <summary>
        /// Gets or sets the ordinate.
        /// </summary>
        /// <value>The ordinate.</value>
        public double Ordinate { get; set; }

        /// <summary>
        /// Gets or sets the potential.
        /// </summary>
        /// <value>The potential.</value>
        public double Potential { get; set; }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        public double Volume { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public double Time { get; set; }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        public double Temperature { get; set; }
    }
}
