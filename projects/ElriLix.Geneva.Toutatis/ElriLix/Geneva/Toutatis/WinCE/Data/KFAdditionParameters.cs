using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Karl Fischer addition: the titrant flow is regulated (PID) around an end point potential.
    /// </summary>
    public class KFAdditionParameters : AdditionParameters
    {
        public KFAdditionParameters()
        {
            TitrationDuration = new Range();
        }

        /// <summary>Potential regulated, in mV.</summary>
        public double EndPoint { get; set; }

        /// <summary>Potential band of the proportional action, in mV.</summary>
        public double ProportionalBand { get; set; }

        /// <summary>Weight of the proportional action.</summary>
        public double ProportionnalAction { get; set; }

        /// <summary>Weight of the integral action.</summary>
        public double IntegralAction { get; set; }

        /// <summary>Weight of the derivative action.</summary>
        public double DerivativeAction { get; set; }

        /// <summary>Cell drift under which the titration ends, in µg/min.</summary>
        public double DriftThreshold { get; set; }

        /// <summary>Largest addition speed, in mL/min.</summary>
        public double MaximumSpeedAddition { get; set; }

        /// <summary>Shortest and longest titration time, in seconds.</summary>
        public Range TitrationDuration { get; set; }

        /// <summary>Whether the titration starts by itself when the sample injection is detected.</summary>
        public bool AutomaticStartOnSampleInjection { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as KFAdditionParameters;
            return theOther != null && base.Equals(obj)
                && EqualityHelper.AreEquals(EndPoint, theOther.EndPoint)
                && EqualityHelper.AreEquals(ProportionalBand, theOther.ProportionalBand)
                && EqualityHelper.AreEquals(ProportionnalAction, theOther.ProportionnalAction)
                && EqualityHelper.AreEquals(IntegralAction, theOther.IntegralAction)
                && EqualityHelper.AreEquals(DerivativeAction, theOther.DerivativeAction)
                && EqualityHelper.AreEquals(DriftThreshold, theOther.DriftThreshold)
                && EqualityHelper.AreEquals(MaximumSpeedAddition, theOther.MaximumSpeedAddition)
                && EqualityHelper.AreEquals(TitrationDuration, theOther.TitrationDuration)
                && EqualityHelper.AreEquals(AutomaticStartOnSampleInjection, theOther.AutomaticStartOnSampleInjection);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode().AddToHashCode(EndPoint).AddToHashCode(ProportionalBand).AddToHashCode(ProportionnalAction)
                .AddToHashCode(IntegralAction).AddToHashCode(DerivativeAction).AddToHashCode(DriftThreshold)
                .AddToHashCode(MaximumSpeedAddition).AddToHashCode(TitrationDuration).AddToHashCode(AutomaticStartOnSampleInjection);
        }
    }
}
