/*
 * Picks the single end point of a Karl Fischer titration once the run is asked to stop. DetectEQP
 * overrides the base detection worker and acts only when a terminate request is set and no point
 * has been found yet, so each run stores at most one point in FoundEQPCollection.
 * SetSpecificAlarms is checked first. If it flags excess of water or excess of titrant, the alarm
 * is ORed into the KF regulation data and a missed point is stored. Otherwise a normal point is
 * built from the regulation's titrant volume and duration and the latest point's potential and
 * temperature.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class KFDetectionWorker : DetectionWorker
    {
        #region Constructor

        /// <summary>
        /// Crée une instance de la classe <see cref="KFDetectionWorker"/>.
        /// </summary>
        /// <param name="detectionParameters">Détection parameters</param>
        /// <param name="titrationDebugger">Titration debugger</param>
        public KFDetectionWorker(DetectionParameters detectionParameters, TitrationDebugger titrationDebugger)
            : base(detectionParameters, titrationDebugger)
        { }

        #endregion Constructor

        #region Private methods

        internal override void DetectEQP(TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData)
        {
            if (titrationData.TerminateRequest == false)
                return;

            // A point already stored, whether missed or normal, makes every later call return at
            // once.
            if (FoundEQPCollection.Count != 0)
                return;

            // test if specific alarms must be raised
            if (SetSpecificAlarms(titrationCurve, titrationData))
            {
                // A missed point has no measured potential, so NaN is stored in its place.
                var missedPoint = new EquivalencePoint(new Voltage(double.NaN));
                missedPoint.Status = EquivalencePoint.States.NotDetected;

                FoundEQPCollection.Add(missedPoint);

                this.TitrationDebugger.Trace("KFDetectionWorker.DetectEQP: exit due specific alarm; alarm= {0}", EnumHelper.GetDescription(titrationData.KFRegulation.SpecificAlarms));
                return;
            }

            var kfInfo = titrationData.KFRegulation;

            // Volume and duration come from the KF regulation, while potential and temperature
            // come from the last acquired point.
            var volume = new Volume(kfInfo.TitrantVolume);
            var duration = new Duration(kfInfo.Duration, DurationUnit.s);
            var potential = new Voltage(titrationData.NewPoint.Potential);
            var temperature = new Celsius(titrationData.NewPoint.Temperature);

            var equivalencePoint = new EquivalencePoint(volume, potential, temperature, duration)
            {
                Status = EquivalencePoint.States.Accepted,
                EQPIndex = 0
            };

            // KF titrations for the moment only one EQP is found!
            FoundEQPCollection.Add(equivalencePoint);
        }

        private bool SetSpecificAlarms(TitrationCurve titrationCurve, TitrationData titrationData)
        {
            // Excess of water is only tested when the run stopped on the time limit or a user
            // skip.
            if (titrationData.StopCause == TitrationStopCause.MaxTimeReached || titrationData.StopCause == TitrationStopCause.UserSkip)
            {
                // test if 'excess of water' during KF titration
                if (titrationData.KFRegulation.ExcessOfWater)
                {
                    titrationData.KFRegulation.SpecificAlarms |= ResultAlarms.ExcessOfWater;
                    this.TitrationDebugger.Trace("KFDetectionWorker.SetSpecificAlarms: 'Excess of water' detected.");
                    return true;
                }
            }

            // Remove the 4 first points from the curve, they might be corrupted values in case of 'excess of titrant' detection
            var curve = titrationCurve.Curve;
            var nb = curve.LineBound;
            const int numberOfPointsToIgnore = 4;
            // Math.Min keeps the start inside the curve. For example, with 10 rows the loop checks
            // rows 4 to 9.
            var indexStart = Math.Min(nb, numberOfPointsToIgnore);

            var thresholdValue = titrationData.KFRegulation.ExcessOfTitrantThreshold;
            for (var i = indexStart; i < nb; i++)
            {
                var value = curve.GetArray(i, 2);
                // Written as !(value < threshold) so that a NaN value also ends the check with no
                // alarm.
                if (!(value < thresholdValue))
                    return false;
            }

            // The |= adds this alarm without clearing alarms that are already set.
            titrationData.KFRegulation.SpecificAlarms |= ResultAlarms.ExcessOfTitrant;
            this.TitrationDebugger.Trace("KFDetectionWorker.SetSpecificAlarms: 'Excess of titrant' detected.");
            return true;
        }

        #endregion Private methods
    }
}
