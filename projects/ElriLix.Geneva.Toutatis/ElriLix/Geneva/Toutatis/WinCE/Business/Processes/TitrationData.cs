/*
 * Holds the mutable state shared during a titration: stop and termination flags, the new-point
 * notice, curve scaling and direction, predose data with its curve, angle information and KF
 * regulation information. The constructor creates the predose curve and the KF regulation object
 * once. Reset then clears them in place, so both keep their identity across runs, while
 * AngleInformation is replaced by a new instance.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class TitrationData
    {
        public CurvePoint NewPoint;

        public TitrationData()
        {
            // The drift fields start as NaN, not zero.
            KFRegulation = new KFRegulationInformation {DriftThreshold = double.NaN, CellDrift = double.NaN, StabilityIndicator = 0.0, Time = 0.0};
            PredoseCurve = new TitrationCurve();
            Reset();
        }

        /// <summary>
        /// Only run outcome flags, the predose curve, angle and regulation data are cleared. Scale,
        /// direction, predose, StopAfterLastEQP, syringe limits and NewPoint keep their values.
        /// </summary>
        public void Reset()
        {
            TerminateRequest = false;
            HasNewPoint = false;
            StopCause = TitrationStopCause.NotYetStopped;
            StopCauseDescription = string.Empty;
            IsBackTitration = false;

            PredoseCurve.Curve.Reset();
            AngleInformation = new AngleInformation();
            KFRegulation.Reset();
        }

        public bool TerminateRequest { get; set; }
        public TitrationStopCause StopCause { get; set; }
        public string StopCauseDescription { get; set; }
        public bool HasNewPoint { get; set; }

        public TitrationMeasurementType OrdinateUnit { get; set; }
        public Range OrdinateScale { get; set; }
        public TitrationDirection Direction { get; set; }

        public Predose Predose { get; set; }
        public TitrationCurve PredoseCurve { get; private set; }

        public bool StopAfterLastEQP { get; set; }
        public AngleInformation AngleInformation { get; private set; }
        public KFRegulationInformation KFRegulation { get; private set; }

        public Range SyringeSpeedLimit { get; set; }
        public bool IsBackTitration { get; set; }
    }
}
