/*
 * Scans a first-derivative curve one index per call, looking for local maxima whose height reaches
 * a threshold, and turns each into an inflection point. DetectEQP walks a three-state machine: it
 * fixes the initial slope, then alternates between waiting for the derivative to fall (a peak) and
 * waiting for it to rise again. RefineEQP snaps the peak to the curve's top index and reads
 * volume, reading, temperature and time from the titration curve. ProcessEQP assigns the point to
 * the first free expected reading range. BuildValidEQPCollection rebuilds the per-range result
 * list after every call.
 */
using System;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class IPDetectionWorker : DetectionWorker
    {
        /// <summary>
        /// SecondPoint only sets the direction from the first pair of samples; an equal pair counts
        /// as falling.
        /// </summary>
        private enum IPDetectionState
        {
            SecondPoint,
            LookForDerivativeMaximum,
            LookForDerivativeMinimum
        }

        private IPDetectionState _state;
        /// <summary>
        /// Index of the last derivative sample handled; it persists between calls so each call
        /// resumes where the previous one stopped.
        /// </summary>
        private double _lastProcessedIndex;

        public IPDetectionWorker(DetectionParameters parameters, TitrationDebugger titrationDebugger)
            : base(parameters, titrationDebugger)
        {
        }

        internal override void DetectEQP(TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData)
        {
            // LineBound is the last row index, so -1 means an empty curve and 0 means a single
            // sample.
            int maxXDerivative = ((Geneva.Common.MathExtension.Matrix)derivativeCurve.Curve).LineBound;
            if (maxXDerivative < 0)
            {
                _lastProcessedIndex = -1;
                BuildValidEQPCollection(titrationData);
                return;
            }

            if (maxXDerivative == 0)
            {
                // Starting at minus BaseOffset delays processing: with BaseOffset 2 the next calls
                // give processIndex -1 and 0, both skipped, and the third gives 1, comparing
                // samples 0 and 1.
                _lastProcessedIndex = maxXDerivative - derivativeCurve.BaseOffset;
                TitrationDebugger.DrawFirstDerivativeThreshold(Parameters.DerivativeThreshold);
                
                if (titrationData.TerminateRequest)
                    BuildValidEQPCollection(titrationData);

                _state = IPDetectionState.SecondPoint;
                return;
            }

            // Every sample comparison needs the previous sample, so the loop never starts below
            // index 1.
            double processIndex = ++_lastProcessedIndex;
            if (processIndex - 1 < 0)
            {
                if (titrationData.TerminateRequest)
                    BuildValidEQPCollection(titrationData);
                return;
            }
            // The derivative curve's own base settings must be applied before Point_ItoV reads
            // values from it.
            derivativeCurve.Curve.Base.BaseType = derivativeCurve.BaseType;
            derivativeCurve.Curve.Base.W_Coef = derivativeCurve.BaseWCoef;
            // Normally one new index is examined per call; on a terminate request the rest of the
            // curve is scanned in this same call.
            var nextProcessedIndex = titrationData.TerminateRequest ? maxXDerivative : processIndex;
            for (; processIndex <= nextProcessedIndex; processIndex++)
            {
                double v_temporaryPoint = 0, v_derivative = 0;
                derivativeCurve.Curve.Point_ItoV(1, processIndex - 1, ref v_temporaryPoint);
                derivativeCurve.Curve.Point_ItoV(1, processIndex, ref v_derivative);

                switch (_state)
                {
                    case IPDetectionState.SecondPoint:
                        _state = v_derivative > v_temporaryPoint ? IPDetectionState.LookForDerivativeMaximum : IPDetectionState.LookForDerivativeMinimum;
                        break;

                    case IPDetectionState.LookForDerivativeMaximum:
                        // A falling value means the previous sample was a local maximum, so the
                        // refinement starts there.
                        if (!(v_derivative < v_temporaryPoint))
                            break;

                        var derivativeIndex = (int)processIndex - 1;
                        var ordinate = TitrationTools.CreateDefaultOrdinate(titrationData.OrdinateUnit);
                        var pointFound = RefineEQP(titrationCurve, derivativeCurve, titrationData, derivativeIndex, ordinate);
                        if (pointFound)
                            ProcessEQP(titrationData, ordinate);

                        // The state switches even when refinement fails, so a rejected peak is not
                        // examined again.
                        _state = IPDetectionState.LookForDerivativeMinimum;
                        break;

                    case IPDetectionState.LookForDerivativeMinimum:
                        if (v_derivative > v_temporaryPoint)
                            _state = IPDetectionState.LookForDerivativeMaximum;
                        break;
                }
            }

            BuildValidEQPCollection(titrationData);
        }

        private void BuildValidEQPCollection(TitrationData titrationData)
        {
            // Slots are rebuilt from scratch each time: one NaN placeholder per expected range,
            // then Found points overwrite their range's slot.
            FoundEQPCollection.Clear();
            var ipsCount = Parameters.IPOrdinates.Count;
            for (int i = 0; i < ipsCount; i++)
                FoundEQPCollection.Add(new EquivalencePoint(TitrationTools.CreateOrdinate(Double.NaN, titrationData.OrdinateUnit)));

            foreach (var workingPoint in WorkingEQPCollection.Where(workingPoint => workingPoint.Status == EquivalencePoint.States.Accepted))
                FoundEQPCollection[workingPoint.EQPIndex] = workingPoint;

            // Overload status is only copied into the results when the run is ending.
            if (titrationData.TerminateRequest)
            {
                for (var ipIndex = 0; ipIndex < ipsCount; ipIndex++)
                {
                    // A range is overloaded when a later peak also fell into it after it was
                    // already filled.
                    var overloadedPoint = WorkingEQPCollection.Any(eqp => eqp.EQPIndex == ipIndex && eqp.Overloaded);
                    if (overloadedPoint)
                        FoundEQPCollection[ipIndex].Status = EquivalencePoint.States.TooMuchIP;
                }
                TitrationDebugger.LogAllValidIP(Parameters.IPOrdinates, FoundEQPCollection);
            }
        }

        /// <summary>
        /// Returns false without touching the point when the top index is more than 2 samples from
        /// the peak, or its derivative value is under the threshold.
        /// </summary>
        private bool RefineEQP(TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData, int derivativeIndex, EquivalencePoint equivalencePoint)
        {
            int topIndex = 0;
            double closestValidIndex = 0;
            var successful = derivativeCurve.Curve.Point_TopIndex(1, derivativeIndex, ref closestValidIndex, ref topIndex);
            if (!successful)
                return false;

            //  Check that the point is not too far from the current first derivative index
            if (Math.Abs(derivativeIndex - closestValidIndex) > 2)
                return false;

            double v_dp = 0;
            derivativeCurve.Curve.Point_ItoV(1, closestValidIndex, ref v_dp);
            if (v_dp < Parameters.DerivativeThreshold)
                return false;

            double v_titrationForEQP = 0, i_titrationIndex = 0, v_titration = 0;
            derivativeCurve.Curve.Point_ItoV(0, closestValidIndex, ref v_titrationForEQP);
            // Column 0 of the derivative curve is the volume; it is mapped back to a fractional
            // index on the titration curve so the reading and temperature are interpolated at that
            // volume.
            equivalencePoint.Volume = new Volume(v_titrationForEQP);

            // Interpolation settings are applied to the titration curve before the value-to-index
            // conversion.
            titrationCurve.Curve.Base.BaseType = titrationCurve.InterpolationBaseType;
            titrationCurve.Curve.Base.W_Coef = titrationCurve.InterpolationBaseWCoef;
            titrationCurve.Curve.Point_VtoI(0, v_titrationForEQP, ref i_titrationIndex, ref v_titration);
            titrationCurve.Curve.Point_ItoV(1, i_titrationIndex, ref v_titration);
            equivalencePoint.Ordinate = TitrationTools.CreateOrdinate(v_titration, titrationData.OrdinateUnit);
            titrationCurve.Curve.Point_ItoV(2, i_titrationIndex, ref v_titration);
            titrationCurve.Curve.Point_ItoV(3, i_titrationIndex, ref v_titration);
            equivalencePoint.Temperature = new Celsius(v_titration);
            // Time comes from column 4 of the latest row, not from the interpolated index, so it
            // records when the peak was detected.
            var maxIndex = ((Geneva.Common.MathExtension.Matrix)titrationCurve.Curve).LineBound;
            v_titration = ((Geneva.Common.MathExtension.Matrix)titrationCurve.Curve).GetArray(maxIndex, 4);
            equivalencePoint.Time = new Duration(v_titration, DurationUnit.s);
            titrationCurve.Curve.Point_ItoV(5, i_titrationIndex, ref v_titration);

            return true;
        }

        private void ProcessEQP(TitrationData titrationData, EquivalencePoint equivalencePoint)
        {
            var expectedEQPFound = false;
            var ordinateValue = equivalencePoint.Ordinate.Value;
            int expectedIndex = -1;
            bool overloaded = false;
            // Ranges are checked in order; the first matching range without a Found point takes
            // the point. If every matching range is already filled, the point is flagged
            // overloaded against the last such range and rejected.
            foreach (var ipOrdinate in Parameters.IPOrdinates)
            {
                expectedIndex++;
                if (!ordinateValue.IsInRange(ipOrdinate))
                    continue;

                // This is reassigned for each matching range, so a later free range clears the
                // flag set by an earlier full one.
                overloaded = WorkingEQPCollection.Any(workingPoint => workingPoint.Status == EquivalencePoint.States.Accepted && workingPoint.EQPIndex == expectedIndex);
                if (overloaded)
                {
                    equivalencePoint.EQPIndex = expectedIndex;
                }
                else
                {
                    expectedEQPFound = true;
                    break;
                }
            }

            if (overloaded)
                equivalencePoint.Overloaded = true;
            if (expectedEQPFound)
            {
                equivalencePoint.EQPIndex = expectedIndex;
                equivalencePoint.Status = EquivalencePoint.States.Accepted;
                // CanSkip is only set when a point is accepted.
                CanSkip = true;
            }
            else
            {
                equivalencePoint.Status = EquivalencePoint.States.Ignored;
            }

            WorkingEQPCollection.Add(equivalencePoint);

            // Stopping needs every expected range filled: with three ranges, the run ends once the
            // count of Found points reaches 3.
            if (expectedEQPFound && titrationData.StopAfterLastEQP)
            {
                var allValidEQPsFound = WorkingEQPCollection.Count(eqp => eqp.Status == EquivalencePoint.States.Accepted) == Parameters.IPOrdinates.Count;
                // The OR keeps a terminate request that is already set.
                titrationData.TerminateRequest |= allValidEQPsFound;
                if (allValidEQPsFound)
                {
                    titrationData.StopCause = TitrationStopCause.LastEQPReached;
                    TitrationDebugger.LogStopCause("IPDetectionWorker.Regulate", "EQP found", titrationData);
                }
            }
            TitrationDebugger.LogTitrationEQP(equivalencePoint);
            TitrationDebugger.DrawTitrationEQP(equivalencePoint);
        }

        /// <summary>
        /// The as cast yields null when the base parameters are of another type.
        /// </summary>
        private IPDetectionParameters Parameters
        {
            get { return DetectionParameters as IPDetectionParameters; }
        }
    }
}
