/*
 * Mutable record of one curve point. The constructor sets seven of the measured values to NaN to
 * mark them as not yet known. Potential, AnticipatedAngle, RestrictedAngle and IncrementSize keep
 * 0.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class CurvePoint
    {
        public CurvePoint()
        {
            Volume = double.NaN;
            Ordinate = double.NaN;
            Temperature = double.NaN;
            Time = double.NaN;
            Angle = double.NaN;
            Speed = double.NaN;
            Drift = double.NaN;

            Stable = false;
        }

        public CurvePoint DeepCopy()
        {
            // Every member is a double or a bool, so the memberwise clone is already a fully
            // independent copy.
            return (CurvePoint)MemberwiseClone();
        }

        public double Volume { get; set; }
        public double Potential { get; set; }
        public double Ordinate { get; set; }
        public double Temperature { get; set; }
        public double Time { get; set; }
        public double Angle { get; set; }
        public double AnticipatedAngle { get; set; }
        public double RestrictedAngle { get; set; }
        public double IncrementSize { get; set; }
        public double Speed { get; set; }
        public double Drift { get; set; }
        public bool Stable { get; set; }
    }
}
