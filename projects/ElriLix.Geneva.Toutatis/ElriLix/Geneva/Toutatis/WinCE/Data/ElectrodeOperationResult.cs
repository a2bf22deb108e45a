using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// One measurement of a calibration solution during an electrode calibration, and the solution's value.
    /// </summary>
    public class ElectrodeOperationResult : IAlarmContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectrodeOperationResult"/> class.
        /// </summary>
        public ElectrodeOperationResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectrodeOperationResult"/> class.
        /// </summary>
        /// <param name="measurementResult">The measurement of the solution.</param>
        /// <param name="date">When the solution was measured.</param>
        /// <param name="solutionValue">The solution's value, or null when it is set later.</param>
        public ElectrodeOperationResult(MeasurementResult measurementResult, DateTime date, MeasurementMagnitude solutionValue = null)
        {
            MeasurementResult = measurementResult;
            Date = date;
            SolutionValue = solutionValue;
        }

        /// <summary>
        /// Gets or sets the measurement of the solution.
        /// </summary>
        public MeasurementResult MeasurementResult { get; set; }

        /// <summary>
        /// Gets or sets when the solution was measured.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the name of the calibration solution (buffer or standard).
        /// </summary>
        public string SolutionName { get; set; }

        /// <summary>
        /// Gets or sets the value of the calibration solution at the measured temperature.
        /// </summary>
        public MeasurementMagnitude SolutionValue { get; set; }

        /// <summary>
        /// Gets or sets the alarms.
        /// </summary>
        public ResultAlarms Alarms { get; set; }
    }
}
