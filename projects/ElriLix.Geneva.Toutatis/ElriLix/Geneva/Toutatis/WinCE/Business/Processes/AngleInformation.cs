/*
 * Mutable record of what is known about one angle: its mode, detection state, ordinate window,
 * target point, alarms and a width coefficient. The constructor creates the target point once,
 * starts the coefficient at 1.0 and clears the alarms.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class AngleInformation
    {
        public AngleMode Mode { get; set; }

        public State EQPStatus { get; set; }

        public Range EQPOrdinateWindow;
        /// <summary>
        /// Readonly only fixes which object is referenced; its contents can still change.
        /// </summary>
        public readonly SampledPoint TargetSampledPoint;

        public ResultAlarms SpecificAlarms { get; set; }

        public double PicWidthCoefficient { get; set; }

        public AngleInformation()
        {
            TargetSampledPoint = new SampledPoint();
            PicWidthCoefficient = 1.0;
            SpecificAlarms = ResultAlarms.None;
        }

        /// <summary>
        /// Only the first member is numbered, so the rest follow as 1, 2 and 3.
        /// </summary>
        public enum AngleMode
        {
            DecreaseDirect = 0,
            DecreaseBack,
            IncreaseDirect,
            IncreaseBack
        }

        public enum State
        {
            NotDetected = 0,
            Detected = 1,
            Refined = 2
        }
    }
}
