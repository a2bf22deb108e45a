using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// The results of the operations (methods) run on one sample, with the electrode, the titrant and the curves they gave.
    /// </summary>
    public class SampleOperationResults : List<OperationResult>, IDatabaseStorable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SampleOperationResults"/> class.
        /// </summary>
        public SampleOperationResults()
        {
            ElectrodeName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the database identifier.
        /// </summary>
        public int DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets when the operations ran.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the name of the electrode used.
        /// </summary>
        public string ElectrodeName { get; set; }

        /// <summary>
        /// Gets or sets the titrant used, or null.
        /// </summary>
        public Titrant Titrant { get; set; }

        /// <summary>
        /// Gets or sets the titration curve.
        /// </summary>
        public ResultCurve Curve { get; set; }

        /// <summary>
        /// Gets or sets the second curve (derivative or cell current), or null.
        /// </summary>
        public ResultCurve SecondaryCurve { get; set; }

        /// <summary>
        /// Gets how long the operation lasted: each of its results holds the whole operation's duration.
        /// </summary>
        public Duration Duration
        {
            get { return new Duration(this.Where(result => result.Duration != null).Select(result => result.Duration.ToSeconds()).DefaultIfEmpty().Max(), DurationUnit.s); }
        }

        /// <summary>
        /// Gets the temperature of the operations: that of the first result that measured one, else unknown (NaN).
        /// </summary>
        public Celsius Temperature
        {
            get
            {
                var measured = this.FirstOrDefault(result => result.Temperature != null && !double.IsNaN(result.Temperature.Value));
                return measured != null ? measured.Temperature : new Celsius(double.NaN);
            }
        }
    }
}
