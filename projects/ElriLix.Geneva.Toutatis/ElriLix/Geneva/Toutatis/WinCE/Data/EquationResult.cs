using System.Globalization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents the result of an equation.
    /// </summary>
    public class EquationResult : OperationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EquationResult"/> class.
        /// </summary> 
        public EquationResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EquationResult"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="temperature">The temperature.</param>
        /// <param name="duration">The duration.</param>
        public EquationResult(string name, EquationMagnitude value, Celsius temperature, Duration duration) : base(name, value, temperature, duration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EquationResult"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="secondary">The secondary ordinate value.</param>
        /// <param name="temperature">The temperature.</param>
        /// <param name="duration">The duration.</param>
        public EquationResult(string name, EquationMagnitude value, MeasurementMagnitude secondary, Celsius temperature, Duration duration)
            : base(name, value, secondary, temperature, duration)
        {
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public new EquationMagnitude Result
        {
            get { return base.Result as EquationMagnitude; }
            set { base.Result = value; }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}= {1}", Name, Result);
        }
    }
}
