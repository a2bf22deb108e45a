using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Detection of the equivalence point at the angle of the curve (peak of its curvature).
    /// </summary>
    public class AngleDetectionParameters : DetectionParameters
    {
        public AngleDetectionParameters()
        {
            EQPOrdinate = new Range();
            FlatDetection = new FlatDetectionParameters();
        }

        /// <summary>Largest abscissa (volume) of the sampled curve.</summary>
        public double MaxAbscissa { get; set; }

        /// <summary>Filter (points) of the sampled titration curve.</summary>
        public double CurveFilter { get; set; }

        /// <summary>Filter (points) of the curvature curve.</summary>
        public double CurvatureFilter { get; set; }

        /// <summary>Sign of the curvature at the equivalence point.</summary>
        public CurvatureSign CurvatureSign { get; set; }

        /// <summary>Curvature over which an angle is detected.</summary>
        public double DetectionThreshold { get; set; }

        /// <summary>Curvature under which the curve is linear.</summary>
        public double LinearityThreshold { get; set; }

        /// <summary>Ordinate window of the equivalence point.</summary>
        public Range EQPOrdinate { get; set; }

        /// <summary>Detection of a flat signal.</summary>
        public FlatDetectionParameters FlatDetection { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as AngleDetectionParameters;
            return theOther != null && base.Equals(obj)
                && EqualityHelper.AreEquals(MaxAbscissa, theOther.MaxAbscissa)
                && EqualityHelper.AreEquals(CurveFilter, theOther.CurveFilter)
                && EqualityHelper.AreEquals(CurvatureFilter, theOther.CurvatureFilter)
                && EqualityHelper.AreEquals(CurvatureSign, theOther.CurvatureSign)
                && EqualityHelper.AreEquals(DetectionThreshold, theOther.DetectionThreshold)
                && EqualityHelper.AreEquals(LinearityThreshold, theOther.LinearityThreshold)
                && EqualityHelper.AreEquals(EQPOrdinate, theOther.EQPOrdinate)
                && EqualityHelper.AreEquals(FlatDetection, theOther.FlatDetection);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode().AddToHashCode(MaxAbscissa).AddToHashCode(CurveFilter).AddToHashCode(CurvatureFilter)
                .AddToHashCode(CurvatureSign).AddToHashCode(DetectionThreshold).AddToHashCode(LinearityThreshold)
                .AddToHashCode(EQPOrdinate).AddToHashCode(FlatDetection);
        }
    }
}
