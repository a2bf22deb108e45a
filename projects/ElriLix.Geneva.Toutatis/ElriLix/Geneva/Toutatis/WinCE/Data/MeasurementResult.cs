/*
 * Specializes OperationResult so that its primary and secondary results are exposed as
 * MeasurementMagnitude values. Each constructor forwards its arguments unchanged to the matching
 * base constructor, and ToString renders the result as a culture-independent label.
 */
using System.Globalization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class MeasurementResult : OperationResult
    {
        #region Constructors

        public MeasurementResult()
        {
        }

        public MeasurementResult(
            string name,
            MeasurementMagnitude measure,
            Celsius temperature,
            Duration duration)
            : base(name, measure, temperature, duration)
        {
        }

        public MeasurementResult(
            string name,
            MeasurementMagnitude measure,
            MeasurementMagnitude secondary,
            Celsius temperature,
            Duration duration)
            : base(name, measure, secondary, temperature, duration)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base Result. Reading and writing go straight to base.Result, so the base class
        /// and this class always see the same stored value.
        /// </summary>
        public new MeasurementMagnitude Result
        {
            get { return base.Result; }
            set { base.Result = value; }
        }

        public new MeasurementMagnitude SecondaryResult
        {
            get { return base.SecondaryResult; }
            set { base.SecondaryResult = value; }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // InvariantCulture keeps the text the same on every device locale; a result named "pH"
            // gives "pH= " followed by the result's own string.
            return string.Format(CultureInfo.InvariantCulture, "{0}= {1}", Name, Result);
        }

        #endregion
    }
}
