using System;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents an operation result.
    /// </summary>
    [XmlInclude(typeof(EquationResult))]
    [XmlInclude(typeof(MeasurementResult))]
    [XmlInclude(typeof(EquivalencePointResult))]
    public abstract class OperationResult : IAlarmContainer, ICloneable
    {
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public abstract override string ToString();

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationResult"/> class.
        /// </summary>
        protected OperationResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationResult"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="temperature">The temperature.</param>
        /// <param name="duration">The duration.</param>
        protected OperationResult(string name, MeasurementMagnitude value, Celsius temperature, Duration duration) : this(name, value, null, temperature, duration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationResult"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="secondary">The secondary ordinate value.</param>
        /// <param name="temperature">The temperature.</param>
        /// <param name="duration">The duration.</param>
        protected OperationResult(string name, MeasurementMagnitude value, MeasurementMagnitude secondary, Celsius temperature, Duration duration)
        {
            this.Name = name;
            this.Result = value;
            this.Temperature = temperature;
            this.Duration = duration;
            this.SecondaryResult = secondary;
            this.Alarms = ResultAlarms.None;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [to hide].
        /// </summary>
        /// <value><c>true</c> if [to hide]; otherwise, <c>false</c>.</value>
        public bool Hide { get; set; }

        /// <summary>
        /// Gets or sets the database id.
        /// </summary>
        /// <value>The database id.</value>
        public int DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        [XmlIgnore]
        public MeasurementMagnitude Result { get; set; }

        /// <summary>
        /// Gets or sets the standard deviation.
        /// </summary>
        /// <value>The standard deviation.</value>
        public double? StandardDeviation { get; set; }

        /// <summary>
        /// Gets the relative standard deviation in % of the <see cref="Result"/>
        /// </summary>
        /// <value>The relative standard deviation.</value>
        public double? RelativeStandardDeviation
        {
            get
            {
                if (!StandardDeviation.HasValue)
                {
                    return StandardDeviation;
                }
                return (100.0 * StandardDeviation.Value / Result.Value);
            }
        }

        /// <summary>
        /// Gets or sets the secondary ordinate.
        /// </summary>
        public MeasurementMagnitude SecondaryResult { get; set; }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        public Celsius Temperature { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public Duration Duration { get; set; }

        /// <summary>
        /// Gets or sets the alarms.
        /// </summary>
        /// <value>The alarms.</value>
        public ResultAlarms Alarms { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public virtual object Clone()
        {
            OperationResult operationResult = (OperationResult)this.MemberwiseClone();
            operationResult.Result = Result != null ? (MeasurementMagnitude)Result.Clone() : null;
            operationResult.SecondaryResult = SecondaryResult != null ? (MeasurementMagnitude)SecondaryResult.Clone() : null;
            operationResult.Temperature = Temperature != null ? (Celsius)Temperature.Clone() : null;
            operationResult.Duration = Duration != null ? (Duration)Duration.Clone() : null;
            return operationResult;
        }
    }
}
