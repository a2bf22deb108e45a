using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Detection of the equivalence points at the inflection points of the curve (peaks of the first derivative).
    /// </summary>
    public class IPDetectionParameters : DetectionParameters
    {
        public IPDetectionParameters()
        {
            IPOrdinates = new List<Range>();
        }

        /// <summary>First derivative value over which a peak is an inflection point.</summary>
        public double DerivativeThreshold { get; set; }

        /// <summary>Ordinate windows in which the inflection points are accepted.</summary>
        public List<Range> IPOrdinates { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as IPDetectionParameters;
            return theOther != null && base.Equals(obj)
                && EqualityHelper.AreEquals(DerivativeThreshold, theOther.DerivativeThreshold)
                && EqualityHelper.AreEquals(IPOrdinates, theOther.IPOrdinates);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode().AddToHashCode(DerivativeThreshold).AddToHashCode(IPOrdinates);
        }
    }
}
