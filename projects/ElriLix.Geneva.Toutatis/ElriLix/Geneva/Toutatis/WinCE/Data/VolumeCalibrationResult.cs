/*
 * Holds the outcome of a volume calibration: an equivalence-point result that narrows Result to a
 * ResultVolume and also records the solution type. Clone deep-copies the equivalence point and
 * carries the solution type over to the copy.
 */
using System.Globalization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class VolumeCalibrationResult : EquivalencePointResult
    {
        public VolumeCalibrationResult()
        {
        }

        public VolumeCalibrationResult(string name, ResultVolume result, EquivalencePoint point, Celsius temperature, Duration duration)
            : base(name, result, temperature, duration, point)
        {
        }

        public SolutionType SolutionType { get; set; }

        public new ResultVolume Result
        {
            get
            {
                // The "as" cast returns null when the base Result holds some other kind of
                // magnitude.
                return base.Result as ResultVolume;
            }
            set
            {
                base.Result = value;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}= {1}", Name, Result);
        }

        public override object Clone()
        {
            VolumeCalibrationResult clone = (VolumeCalibrationResult)base.Clone();
            // Gives the clone its own equivalence point instead of the reference the base clone
            // shares with the original.
            clone.EquivalencePoint = (EquivalencePoint)EquivalencePoint.Clone();
            clone.SolutionType = SolutionType;
            return clone;
        }
    }
}
