using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Addition of the titrant by increments, each measured once the signal is stable.
    /// </summary>
    public class IncrementalAdditionParameters : AdditionParameters
    {
        public IncrementalAdditionParameters()
        {
            IncrementLimit = new Range();
            RegulationSlopeAngle = new Range();
            StabilizationDelay = new Range();
        }

        /// <summary>Fixed (monotonic) or dynamic increments.</summary>
        public IncrementalAdditionMode AdditionMode { get; set; }

        /// <summary>Size of a fixed increment, in mL.</summary>
        public double IncrementSize { get; set; }

        /// <summary>Smallest and largest dynamic increment, in mL.</summary>
        public Range IncrementLimit { get; set; }

        /// <summary>Slope angles (degrees) between which the dynamic increment goes from the largest to the smallest.</summary>
        public Range RegulationSlopeAngle { get; set; }

        /// <summary>Shortest and longest wait for a stable signal after an increment, in seconds.</summary>
        public Range StabilizationDelay { get; set; }

        /// <summary>Drift under which the signal is stable, in mV/min (or mpH/min).</summary>
        public double StabilityCriteria { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as IncrementalAdditionParameters;
            return theOther != null && base.Equals(obj)
                && EqualityHelper.AreEquals(AdditionMode, theOther.AdditionMode)
                && EqualityHelper.AreEquals(IncrementSize, theOther.IncrementSize)
                && EqualityHelper.AreEquals(IncrementLimit, theOther.IncrementLimit)
                && EqualityHelper.AreEquals(RegulationSlopeAngle, theOther.RegulationSlopeAngle)
                && EqualityHelper.AreEquals(StabilizationDelay, theOther.StabilizationDelay)
                && EqualityHelper.AreEquals(StabilityCriteria, theOther.StabilityCriteria);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode().AddToHashCode(AdditionMode).AddToHashCode(IncrementSize).AddToHashCode(IncrementLimit)
                .AddToHashCode(RegulationSlopeAngle).AddToHashCode(StabilizationDelay).AddToHashCode(StabilityCriteria);
        }
    }
}
