/*
 * Holds the outcome of a titration: an equivalence-point result that also records the final volume
 * and narrows Result to a ResultConcentration. Clone deep-copies the equivalence point so that the
 * copy can be changed on its own.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class TitrationResult : EquivalencePointResult
    {
        public TitrationResult()
        {
        }

        public TitrationResult(string name, MeasurementMagnitude result, EquivalencePoint point, Celsius temperature, Duration duration, Volume finalVolume)
            : base(name, result, temperature, duration, point)
        {
            FinalVolume = finalVolume;
        }

        public Volume FinalVolume { get; set; }

        public new ResultConcentration Result
        {
            get
            {
                // The "as" cast returns null when the base Result holds some other kind of
                // magnitude.
                return base.Result as ResultConcentration;
            }
            set
            {
                base.Result = value;
            }
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}= {1}", Name, Result);
        }

        public override object Clone()
        {
            TitrationResult clone = (TitrationResult)base.Clone();
            // Replaces the reference copied by the base clone with its own copy, so the clone and
            // the original do not share one equivalence point.
            clone.EquivalencePoint = (EquivalencePoint)EquivalencePoint.Clone();
            return clone;
        }
    }
}
