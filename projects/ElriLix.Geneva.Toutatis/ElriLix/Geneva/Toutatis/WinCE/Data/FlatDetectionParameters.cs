using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Stops an angle titration when its signal stays flat.
    /// </summary>
    public class FlatDetectionParameters
    {
        public FlatDetectionParameters()
        {
            LowDerivativeThreshold = new Range();
        }

        /// <summary>Whether the flat signal is detected.</summary>
        public bool Active { get; set; }

        /// <summary>First derivative window of a flat signal.</summary>
        public Range LowDerivativeThreshold { get; set; }

        /// <summary>Number of successive flat points that stop the titration.</summary>
        public int LowDerivativeNumber { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as FlatDetectionParameters;
            return theOther != null
                && EqualityHelper.AreEquals(Active, theOther.Active)
                && EqualityHelper.AreEquals(LowDerivativeThreshold, theOther.LowDerivativeThreshold)
                && EqualityHelper.AreEquals(LowDerivativeNumber, theOther.LowDerivativeNumber);
        }

        public override int GetHashCode()
        {
            return 17.AddToHashCode(Active).AddToHashCode(LowDerivativeThreshold).AddToHashCode(LowDerivativeNumber);
        }
    }
}
