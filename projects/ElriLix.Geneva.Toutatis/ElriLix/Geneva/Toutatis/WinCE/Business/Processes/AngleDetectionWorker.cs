/*
 * Finds one angle-type equivalence point during a titration by chaining three stages: each
 * titration point is resampled into a smoothed curve, the resampled rows extend a curvature curve,
 * and a CurvatureProcessor scans that curvature for a qualifying peak. DetectEQP must receive the
 * first point (LineBound 0) first, because that call configures all three stages and clears
 * per-run state. Once a candidate is Detected, RefineEQP fits straight lines to raw titration
 * points on both sides of the peak and takes their intersection. The processor and this worker
 * share state through titrationData.AngleInformation. On termination, either the first refined
 * point or a NaN placeholder is published, and alarms may be set.
 */
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class AngleDetectionWorker : DetectionWorker
    {
        /// <summary>
        /// Smoothed resampling of the titration curve; CheckCandidate and RefineEQP use
        /// singular-point CurveIndex values as rows of this curve.
        /// </summary>
        private readonly SampledCurve _sampledCurve;
        /// <summary>
        /// Curvature derived from _sampledCurve; each new row is fed to _curvatureProcessor in
        /// order.
        /// </summary>
        private readonly CurvatureCurve _curvatureCurve;
        /// <summary>
        /// Holds the singular curvature points and the accepted candidate that RefineEQP reads.
        /// </summary>
        private readonly CurvatureProcessor _curvatureProcessor;
        /// <summary>
        /// Number of consecutive derivative values inside the low-derivative window; reset on the
        /// first point and whenever a value falls outside the window.
        /// </summary>
        private int _lowDerivativeCounter;

        /// <summary>
        /// Resets the shared angle state so a previous run's status or target point does not carry
        /// over, then derives the angle mode from titration type and direction.
        /// </summary>
        internal AngleDetectionWorker(DetectionParameters detectionParameters, TitrationData titrationData, TitrationDebugger titrationDebugger)
           : base(detectionParameters, titrationDebugger)
        {
            _sampledCurve = new SampledCurve(titrationDebugger);
            _curvatureCurve = new CurvatureCurve(titrationDebugger);
            _curvatureProcessor = new CurvatureProcessor(titrationDebugger);

            titrationData.AngleInformation.EQPStatus = AngleInformation.State.NotDetected;
            titrationData.AngleInformation.TargetSampledPoint.Reset();

            // Back titrations invert the direction: increasing gives DecreaseBack and decreasing
            // gives IncreaseBack, while direct titrations map to IncreaseDirect or DecreaseDirect.
            // Only the two decreasing modes allow flat-signal stops and the ImpracticalCurve
            // alarm.
            titrationData.AngleInformation.Mode = titrationData.IsBackTitration?
                                                       (titrationData.Direction == TitrationDirection.Increasing ? 
                                                           AngleInformation.AngleMode.DecreaseBack : AngleInformation.AngleMode.IncreaseBack) :
                                                       (titrationData.Direction == TitrationDirection.Increasing ?
                                                           AngleInformation.AngleMode.IncreaseDirect : AngleInformation.AngleMode.DecreaseDirect);

            CanSkip = true;
        }

        /// <summary>
        /// Called once per titration point. The order matters: the flat check may set
        /// TerminateRequest before the new point is resampled, so that same call passes the end
        /// flag to curvature processing and then publishes the result.
        /// </summary>
        internal override void DetectEQP(TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData)
        {
            int lastTitrationCurveIndex = titrationCurve.Curve.LineBound;

            // First point of the run: configure both curves over abscissa 0 to MaxAbscissa and the
            // ordinate scale, pass the thresholds to the processor, and clear state left from any
            // earlier run.
            if (lastTitrationCurveIndex == 0)
            {
                // Initialize sampling curve
                _sampledCurve.Xmin = 0;
                _sampledCurve.Xmax = Parameters.MaxAbscissa;
                _sampledCurve.Ymin = titrationData.OrdinateScale.Minimum;
                _sampledCurve.Ymax = titrationData.OrdinateScale.Maximum;
                _sampledCurve.BaseType = SplineBase.BaseTypes.Gauss_1;
                _sampledCurve.BaseExpense = Parameters.CurveFilter;

                // Initialize curvature curve
                _curvatureCurve.Xmin = 0;
                _curvatureCurve.Xmax = Parameters.MaxAbscissa;
                _curvatureCurve.Ymin = titrationData.OrdinateScale.Minimum;
                _curvatureCurve.Ymax = titrationData.OrdinateScale.Maximum;
                _curvatureCurve.BaseType = SplineBase.BaseTypes.BSpline_3;
                _curvatureCurve.BaseExpense = Parameters.CurvatureFilter;
                // This is the only place the curvature curve's sign is set; a Negative parameter
                // maps to +1 and any other value to -1.
                _curvatureCurve.EQPCurvatureSign = Parameters.CurvatureSign == CurvatureSign.Negative ? 1 : -1;

                _curvatureProcessor.XColumn = 0;
                _curvatureProcessor.YColumn = 1;
                _curvatureProcessor.DetectionThreshold = Parameters.DetectionThreshold;
                _curvatureProcessor.LinearityThreshold = Parameters.LinearityThreshold;

                // CheckCandidate rejects any candidate whose sampled ordinate lies outside this
                // window.
                titrationData.AngleInformation.EQPOrdinateWindow = new Common.Data.Range { Minimum = Parameters.EQPOrdinate.Minimum, Maximum = Parameters.EQPOrdinate.Maximum };
                titrationData.AngleInformation.EQPStatus = AngleInformation.State.NotDetected;
                // Clearing here keeps EQPIndex 0 meaning the first point refined in this run,
                // which BuildValidEQPCollection relies on.
                WorkingEQPCollection.Clear(); // reset all refined EQP found
                _lowDerivativeCounter = 0;
            }
            else
            {
                CheckFlatSignal(titrationCurve, derivativeCurve, titrationData);
            }

            // Returns how many resampled rows the new titration point produced; zero skips
            // curvature work for this call.
            int newPointsCount = _sampledCurve.AddPoint(titrationCurve, titrationData);

            if (newPointsCount > 0)
            {
                ProcessCurvatures(titrationCurve, titrationData, newPointsCount);
            }

            // Whatever set TerminateRequest, exactly one entry is added to FoundEQPCollection
            // here.
            if (titrationData.TerminateRequest)
            {
                BuildValidEQPCollection(titrationData);

                //In case of AD we allow MaxVolumeReached; re-compute EndMark
                if (titrationData.StopCause == TitrationStopCause.MaxVolumeReached ||
                    titrationData.StopCause == TitrationStopCause.MaxOrdinateReached)
                {
                    // A flat-signal stop has already set its alarms inside CheckFlatSignal, so
                    // only the two limit stops need them here.
                    SetSpecificAlarms(titrationCurve, titrationData);
                }
            }
        }

        /// <summary>
        /// Ends a decreasing titration once the latest first-derivative value has stayed inside the
        /// low-derivative window for more than LowDerivativeNumber consecutive points.
        /// </summary>
        private void CheckFlatSignal(TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData)
        {
            if (Parameters.FlatDetection.Active == false || titrationData.TerminateRequest)
                return;

            // Increasing modes are never stopped by a flat signal.
            if (titrationData.AngleInformation.Mode != AngleInformation.AngleMode.DecreaseDirect &&
                titrationData.AngleInformation.Mode != AngleInformation.AngleMode.DecreaseBack)
            {
                return;
            }

            int lastIndex = derivativeCurve.Curve.LineBound;
            
            // A negative last index means the derivative curve has no rows yet.
            if (lastIndex < 0)
            {
                return;
            }

            double derivativeValue = derivativeCurve.Curve.GetArray(lastIndex, 1);

            // Both bounds are exclusive, so a value equal to either limit counts as not flat and
            // resets the counter.
            if (derivativeValue > Parameters.FlatDetection.LowDerivativeThreshold.Minimum &&
                derivativeValue < Parameters.FlatDetection.LowDerivativeThreshold.Maximum)
            {
                TitrationDebugger.Trace("AngleDetection.CheckFlatSignal: low derivative y[{0}]= {1:0.000}", _lowDerivativeCounter, derivativeValue);
                _lowDerivativeCounter++;

                // Example: with LowDerivativeNumber 3, the first three consecutive low values only
                // trace, and the fourth triggers the stop. After the stop, TerminateRequest makes
                // later calls return early, so the counter stops growing.
                if (_lowDerivativeCounter <= Parameters.FlatDetection.LowDerivativeNumber)
                    return;

                TitrationDebugger.Trace("AngleDetection.CheckFlatSignal: LOW DERIVATIVE DETECTED");
                titrationData.TerminateRequest = true;
                titrationData.StopCause = TitrationStopCause.FlatSignalDetected;
                SetSpecificAlarms(titrationCurve, titrationData);

                TitrationDebugger.LogStopCause("AngleDetection.CheckFlatSignal", "Flat signal detected", titrationData);
            }
            else
            {
                // Any single point outside the window restarts the count.
                _lowDerivativeCounter = 0;
            }
        }

        /// <summary>
        /// Chooses the result alarm after a limit or flat-signal stop. Increasing modes and a
        /// max-ordinate stop get EquivalencePointNotFound. For decreasing modes, the alarm depends
        /// on flat detection, the stop cause, and whether the early curve points lie below the EQP
        /// ordinate maximum.
        /// </summary>
        private void SetSpecificAlarms(TitrationCurve titrationCurve, TitrationData titrationData)
        {
            if (titrationData.AngleInformation.Mode ==  AngleInformation.AngleMode.IncreaseDirect ||
                titrationData.AngleInformation.Mode == AngleInformation.AngleMode.IncreaseBack)
            {
                titrationData.AngleInformation.SpecificAlarms = ResultAlarms.EquivalencePointNotFound;
                return;
            }

            if (titrationData.StopCause == TitrationStopCause.MaxOrdinateReached)
            {
                titrationData.AngleInformation.SpecificAlarms = ResultAlarms.EquivalencePointNotFound;
                return;
            }

            //We search whether in the first 2 points, there is one that has an ordinate >= to highOrdinateBound
            var curveToUse = titrationData.PredoseCurve != null
                && titrationData.PredoseCurve.Curve != null
                && titrationData.PredoseCurve.Curve.LineBound > 0
                ? titrationData.PredoseCurve.Curve //Using Predose Curve
                : titrationCurve.Curve; //Using Titration Curve

            // Rows 1 and 2 of the predose curve are checked when it has more than one row;
            // otherwise rows 1 and 2 of the titration curve are checked. Row 0 is never examined.
            // isAngleForward stays true only if every checked row is below EQPOrdinate.Maximum,
            // and also when the curve has no row 1.
            bool isAngleForward = true;
            for (int i = 1; i < 3; i++)
            {
                //Check if we're not outside of matrix titration
                if (i > curveToUse.LineBound)
                {
                    break;
                }

                double ordinate = curveToUse.GetArray(i, 1);

                // Written as a negation so that a NaN ordinate also clears isAngleForward.
                if (!(ordinate < Parameters.EQPOrdinate.Maximum))
                {
                    isAngleForward = false;
                    break;
                }
            }

            // None is kept when the mode matches neither case below.
            ResultAlarms resultAlarm = ResultAlarms.None;

            switch (titrationData.AngleInformation.Mode)
            {
                case AngleInformation.AngleMode.DecreaseDirect:
                    //EndMark alarm need to be set last
                    if (Parameters.FlatDetection.Active)
                    {
                        // With flat detection on, a max-volume stop yields
                        // EquivalencePointNotFound whatever isAngleForward is. Any other stop
                        // cause, such as FlatSignalDetected, yields ImpracticalCurve when the
                        // early points were below the maximum, and EquivalencePointNotFound
                        // otherwise. Example: a flat stop with rows 1 and 2 both below
                        // EQPOrdinate.Maximum gives ImpracticalCurve.
                        resultAlarm = (titrationData.StopCause == TitrationStopCause.MaxVolumeReached ||
                                       titrationData.StopCause == TitrationStopCause.MaxOrdinateReached ?
                            //Indeterminate FlatDetection=Yes and maxVolmReach || maxOrdReach
                            (isAngleForward ? ResultAlarms.EquivalencePointNotFound : ResultAlarms.EquivalencePointNotFound) :
                            //Determinate AD FlatDetection=Yes and ignoreTerm
                            (isAngleForward ? ResultAlarms.ImpracticalCurve : ResultAlarms.EquivalencePointNotFound));
                    }
                    else
                    {
                        //Determinate - default no flat detection activated - can set the "Angle was not detected" alarm
                        resultAlarm = ResultAlarms.EquivalencePointNotFound;
                    }
                    break;

                case AngleInformation.AngleMode.DecreaseBack:
                    //EndMark alarm need to be set last
                    if (Parameters.FlatDetection.Active)
                    {
                        // Same rules as the DecreaseDirect case.
                        resultAlarm = (titrationData.StopCause == TitrationStopCause.MaxVolumeReached ||
                                       titrationData.StopCause == TitrationStopCause.MaxOrdinateReached ?
                            //Indeterminate FlatDetection=Yes and maxVolmReach || maxOrdReach
                            (isAngleForward ? ResultAlarms.EquivalencePointNotFound : ResultAlarms.EquivalencePointNotFound) :
                            //Determinate BackAD FlatDetection=Yes and ignoreTerm
                            (isAngleForward ? ResultAlarms.ImpracticalCurve : ResultAlarms.EquivalencePointNotFound));
                    }
                    else
                    {
                        //Determinate - default no flat detection activated - can set the "Angle was not detected" alarm
                        resultAlarm = ResultAlarms.EquivalencePointNotFound;
                    }
                    break;
            }

            titrationData.AngleInformation.SpecificAlarms = resultAlarm;
        }

        /// <summary>
        /// Feeds each newly resampled row to the curvature stage in order. It stops early once a
        /// refined point has requested termination, so rows after that one are not processed.
        /// </summary>
        private void ProcessCurvatures(TitrationCurve titrationCurve, TitrationData titrationData, int newPointsCnt)
        {
            int lastCurveIndex = _sampledCurve.Curve.LineBound;
            // Example: LineBound 9 with 3 new points gives indices 7, 8 and 9.
            int firstPointIndex = lastCurveIndex - newPointsCnt + 1;

            for (int i = firstPointIndex; i <= lastCurveIndex; i++)
            {
                var x = _sampledCurve.Curve.GetArray(i, 0);
                var y = _sampledCurve.Curve.GetArray(i, 1);
                TitrationDebugger.DrawPoint("A3", x, y);

                // Only the very last resampled row of a terminating run carries the end flag; the
                // processor uses it to close a pending minimum at the final point.
                bool isLastCurvePoint = titrationData.TerminateRequest && i == lastCurveIndex;
                if (isLastCurvePoint)
                {
                    TitrationDebugger.Trace("AngleDetection.ProcessCurvatures: set 'end' flag (Terminate requested, cur. re-sampled idx= last= {0})", lastCurveIndex);
                }

                bool processResult = ProcessCurvature(titrationCurve, isLastCurvePoint, titrationData);

                // True only when StopAfterLastEQP turned a refined point into a termination.
                if (processResult)
                    break;
            }
        }

        /// <summary>
        /// Extends the curvature curve from the sampled curve and runs the processor over every new
        /// curvature row. Refinement is attempted only when a candidate is Detected and either its
        /// target sampled point has been Found or the run is ending. Returns true only when
        /// refinement succeeded and termination was requested.
        /// </summary>
        private bool ProcessCurvature(TitrationCurve titrationCurve, bool endFlag, TitrationData titrationData)
        {
            // Zero new curvature rows leaves nothing to scan on this call.
            int newPointsCnt = _curvatureCurve.AddPoint(_sampledCurve, endFlag);
            if (newPointsCnt == 0)
                return false;

            int firstPointIndex = _curvatureCurve.Curve.LineBound - newPointsCnt + 1;
            int lastIndex = _curvatureCurve.Curve.LineBound;
            TitrationDebugger.DrawTitrationCurvatureCurvePoints(_curvatureCurve, firstPointIndex, lastIndex);

            for (int i = firstPointIndex; i <= lastIndex; i++)
            {
                // The end flag reaches the processor only for the last new curvature row, and only
                // if the caller passed it.
                bool newCurvatureEndFlag = (i == lastIndex && endFlag);
                _curvatureProcessor.ProcessPoint(_sampledCurve, _curvatureCurve, newCurvatureEndFlag, titrationData);
            }

            // Without the end flag, refinement waits for the target point. RefineEQP's right zone
            // ends at that same offset past the point after the peak, clamped to the last sampled
            // row.
            if (titrationData.AngleInformation.TargetSampledPoint.SearchStatus != SampledPoint.SearchState.Found
                && endFlag == false)
            {
                return false;
            }

            // After RefineEQP marks a candidate Refined, it is not refined again; only a newly
            // Detected candidate gets past this check.
            if (titrationData.AngleInformation.EQPStatus != AngleInformation.State.Detected)
            {
                return false;
            }

            TitrationDebugger.Trace("AngleDetection.ProcessCurvature: End flag={0}, candidate={2}, target point={1} -> Try to refine EQP",
                endFlag, titrationData.AngleInformation.TargetSampledPoint.SearchStatus, titrationData.AngleInformation.EQPStatus);

            var equivalencePoint = TitrationTools.CreateDefaultOrdinate(titrationData.OrdinateUnit);
            bool refineResult = RefineEQP(titrationCurve, titrationData, equivalencePoint);

            if (!refineResult)
            {
                TitrationDebugger.Trace("AngleDetection.ProcessCurvature: Refine candidate EQP fails. StopCause= {0}, TerminateRequest={1}",
                    titrationData.StopCause, titrationData.TerminateRequest);

                // Idle stops the wait on this target. A candidate that failed before being marked
                // Refined keeps Detected, and is retried only on a call with the end flag or after
                // a new candidate restarts the search.
                titrationData.AngleInformation.TargetSampledPoint.SearchStatus = SampledPoint.SearchState.Idle;
                return false;
            }

            // EQPIndex equals the point's position in WorkingEQPCollection, so the first refined
            // point gets 0.
            equivalencePoint.EQPIndex = WorkingEQPCollection.Count;
            WorkingEQPCollection.Add(equivalencePoint);
            TitrationDebugger.LogTitrationEQP(equivalencePoint);

            // Without StopAfterLastEQP the titration continues and later candidates may add more
            // points, but only index 0 is published at the end.
            if (titrationData.StopAfterLastEQP)
            {
                titrationData.TerminateRequest = true;
                titrationData.StopCause = TitrationStopCause.LastEQPReached;

                TitrationDebugger.LogStopCause("AngleDetection.ProcessCurvature",
                    "Candidate EQP refined. Titration terminate requested", titrationData);
                return true;
            }

            TitrationDebugger.LogStopCause("AngleDetection.ProcessCurvature",
                "Candidate EQP refined. NO titration terminate request: Stop after last EQP=no", titrationData);
            return false;
        }
       
        /// <summary>
        /// Fits straight lines to raw titration rows on each side of the curvature peak and
        /// intersects them. The singular points just before and after the candidate bound the peak.
        /// Each zone runs outward from a peak edge by PicWidthCoefficient times the peak width,
        /// with sampled-curve volumes mapped to titration-curve rows. Any failure returns false and
        /// leaves equivalencePoint unfilled.
        /// </summary>
        private bool RefineEQP(TitrationCurve titrationCurve, TitrationData titrationData, EquivalencePoint equivalencePoint)
        {
            double volume;
            int lastTitrationCurveIndex = titrationCurve.Curve.LineBound;
            int lastSampledCurveIndex = _sampledCurve.Curve.LineBound;
            // At acceptance, the candidate has a singular point before it and the downward
            // crossing after it, so both neighbour lookups have entries.
            int candidateSingularIndex = _curvatureProcessor.CurvatureEQP.SingularIndex;
            var pointBeforeEQP = _curvatureProcessor.SingularCurvaturePoints[candidateSingularIndex - 1];
            var pointAfterEQP = _curvatureProcessor.SingularCurvaturePoints[candidateSingularIndex + 1];
            // Peak width in rows, both ends included; for example, before at row 10 and after at
            // row 16 gives 7.
            int curveIndexEQPInterval = pointAfterEQP.CurveIndex - pointBeforeEQP.CurveIndex + 1;

            int selectedIndex;
            int i;
            int firstSamplingIndex = pointBeforeEQP.CurveIndex;
            double firstSamplingVolume = _sampledCurve.Curve.GetArray(firstSamplingIndex, 0);
            bool found = false;

            // i becomes the first titration row whose volume exceeds that of the point before the
            // peak; this row closes the left zone.
            for (i = 0; i <= lastTitrationCurveIndex; i++)
            {
                volume = titrationCurve.Curve.GetArray(i, 0);
                if (volume > firstSamplingVolume)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: linear left zone NOT found. Vol. at zone start= {0:0.000}mL", firstSamplingVolume);
                return false;
            }

            double linearLeftMax = titrationCurve.Curve.GetArray(i, 0);

            selectedIndex = pointBeforeEQP.CurveIndex;
            // Example: a width of 7 and PicWidthCoefficient 0.5 move the left start back (int)3.5
            // = 3 rows, from 10 to 7, clamped at row 0.
            selectedIndex -= (int)(curveIndexEQPInterval * titrationData.AngleInformation.PicWidthCoefficient);
            if (selectedIndex < 0) selectedIndex = 0;
            firstSamplingVolume = _sampledCurve.Curve.GetArray(selectedIndex, 0);
            int linearLeftMin;
            // Finds the highest titration row whose volume is below that start volume. If there is
            // none, the loop ends at -1, which is clamped to 0.
            for (linearLeftMin = lastTitrationCurveIndex; linearLeftMin >= 0; linearLeftMin--)
            {
                volume = titrationCurve.Curve.GetArray(linearLeftMin, 0);
                if (volume < firstSamplingVolume)
                {
                    break;
                }
            }
            if (linearLeftMin < 0) linearLeftMin = 0;

            volume = titrationCurve.Curve.GetArray(linearLeftMin, 0);
            // Moves the start up one row when it lies before the predose volume, keeping that
            // predose point out of the fit; only one row is skipped.
            if (titrationData.Predose.Type == Common.Data.PredoseType.Volume && volume < titrationData.Predose.Volume)
                linearLeftMin++;

            // A line needs at least two rows, counting both i and linearLeftMin.
            if (i - linearLeftMin < 1)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: not enough points ({0} to {1}) to fit in linear left zone", linearLeftMin, i);
                return false;
            }

            //Minimum of linear zone : subtract 'dV1'
            double linearLeftMinVolume = titrationCurve.Curve.GetArray(linearLeftMin, 0);

            selectedIndex = pointAfterEQP.CurveIndex;
            firstSamplingVolume = _sampledCurve.Curve.GetArray(selectedIndex, 0);

            found = false;
            int linearRightMax;
            // linearRightMax is the right zone's first row: the highest titration row whose volume
            // is below that of the point after the peak.
            for (linearRightMax = lastTitrationCurveIndex; linearRightMax >= 0; linearRightMax--)
            {
                volume = titrationCurve.Curve.GetArray(linearRightMax, 0);
                if (volume < firstSamplingVolume)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: linear right zone NOT found. Vol. at zone start= {0:0.000}mL", firstSamplingVolume);
                return false;
            }

            double linearRightMaxVolume = titrationCurve.Curve.GetArray(linearRightMax, 0);

            selectedIndex = pointAfterEQP.CurveIndex;
            // Same offset as on the left, here pushed past the point after the peak and clamped to
            // the last sampled row; with the example numbers, 16 + 3 = 19.
            selectedIndex += (int)(curveIndexEQPInterval * titrationData.AngleInformation.PicWidthCoefficient);
            if (selectedIndex > lastSampledCurveIndex)
                selectedIndex = lastSampledCurveIndex;

            firstSamplingVolume = _sampledCurve.Curve.GetArray(selectedIndex, 0);

            int linearRightMin;
            // linearRightMin is the right zone's last row: the first titration row beyond that end
            // volume, or the last row when there is none.
            for (linearRightMin = 0; linearRightMin <= lastTitrationCurveIndex; linearRightMin++)
            {
                volume = titrationCurve.Curve.GetArray(linearRightMin, 0);
                if (volume > firstSamplingVolume)
                {
                    break;
                }
            }

            if (linearRightMin > lastTitrationCurveIndex) linearRightMin = lastTitrationCurveIndex;

            // Same two-row minimum as the left zone.
            if (linearRightMin - linearRightMax < 1)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: not enough points ({0} to {1}) to fit in linear right zone", linearRightMax, linearRightMin);
                return false;
            }
            //Maximum of linear zone : add 'dV2'
            double linearRightMinVolume = titrationCurve.Curve.GetArray(linearRightMin, 0);

            //Fit left and right lines
            double yLeft1, xLeft1;
            // The outputs are intercept then slope, which is how the intersection and drawing code
            // below use them.
            found = FitLine(titrationCurve, linearLeftMin, i, out yLeft1, out xLeft1);
            if (!found)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: Fitting of left linear zone fails");
                return false;
            }

            double yRight1, xRight1;
            found = FitLine(titrationCurve, linearRightMax, linearRightMin, out yRight1, out xRight1);

            if (!found)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: Fitting of right linear zone fails");
                return false;
            }

            //Calculate cross point
            var nume = yLeft1 - yRight1;
            // Solving a0L + a1L*v = a0R + a1R*v gives v = (a0L - a0R) / (a1R - a1L); parallel
            // lines have no crossing. Example: left y = 2 + v and right y = 8 - v give nume -6 and
            // deno -2, so v = 3 and y = 5.
            var deno = xRight1 - xLeft1;
            if (MathHelper.AlmostZero(deno))
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: Calcul of intersect point fails, denominator=0");
                return false;
            }

            double volumeConsumed1 = nume / deno;
            double yConsumed1 = yLeft1 + xLeft1 * volumeConsumed1;

            // The crossing must lie between the left zone's first volume and the right zone's last
            // volume; the inner zone edges are not checked.
            if (volumeConsumed1 < linearLeftMinVolume || volumeConsumed1 > linearRightMinVolume)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: Vol. out of linear zone. vol={0:0.000}mL, left={1:0.000}mL, right={2:0.000}mL", volumeConsumed1, linearLeftMinVolume, linearRightMinVolume);
                return false;
            }

            // Drawing
            TitrationDebugger.DrawVerticalLine("A0", "Orange;40", linearLeftMinVolume);
            TitrationDebugger.DrawVerticalLine("A0", "Orange;60", linearLeftMax);

            TitrationDebugger.DrawVerticalLine("B0", "Orange;40", linearLeftMinVolume);
            TitrationDebugger.DrawVerticalLine("B0", "Orange;60", linearLeftMax);

            TitrationDebugger.DrawVerticalLine("A0", "Orange;40", linearRightMaxVolume);
            TitrationDebugger.DrawVerticalLine("A0", "Orange;60", linearRightMinVolume);
            TitrationDebugger.DrawVerticalLine("B0", "Orange;40", linearRightMaxVolume);
            TitrationDebugger.DrawVerticalLine("B0", "Orange;60", linearRightMinVolume);
            // The left line is drawn from the left zone start to the right zone start, and the
            // right line from the left zone end to the right zone end, so both extend across the
            // peak.
            volume = titrationCurve.Curve.GetArray(linearLeftMin, 0);
            double yLeftStart = yLeft1 + xLeft1 * volume;

            double volume1 = titrationCurve.Curve.GetArray(linearRightMax, 0);
            double yLeft2 = yLeft1 + xLeft1 * volume1;
            TitrationDebugger.DrawLine("A0", "Gray;100", volume, yLeftStart, volume1, yLeft2);

            volume = titrationCurve.Curve.GetArray(i, 0);
            double yRightStart = yRight1 + xRight1 * volume;

            volume1 = titrationCurve.Curve.GetArray(linearRightMin, 0);
            double yRight2 = yRight1 + xRight1 * volume1;
            TitrationDebugger.DrawLine("A0", volume, yRightStart, volume1, yRight2);

            TitrationDebugger.DrawSingularPoint("A0", "Gray;100", volumeConsumed1, yConsumed1);
            TitrationDebugger.DrawRectangle("A0", "Orange;50", volumeConsumed1, yConsumed1, 1.5, 2);

            // The status becomes Refined before the temperature lookup, so a failure below returns
            // false with that status already set. The titration curve's interpolation base is also
            // changed here, which affects later interpolation on that curve.
            titrationData.AngleInformation.EQPStatus = AngleInformation.State.Refined;
            titrationCurve.Curve.Base.BaseType = titrationCurve.InterpolationBaseType;
            titrationCurve.Curve.Base.W_Coef = titrationCurve.InterpolationBaseWCoef;

            double UQV_X = 0, UQV_Y = 0;
            // The intersection volume is mapped through column 0 into UQV_X, and columns 3 and 4
            // are read there as temperature and time; only the temperature read's result is
            // checked.
            titrationCurve.Curve.Point_VtoI(0, volumeConsumed1, ref UQV_X, ref UQV_Y);

            double uqvTemperature = 0;
            found = titrationCurve.Curve.Point_ItoV(3, UQV_X, ref uqvTemperature);

            if (!found)
            {
                TitrationDebugger.Trace("AngleDetection.RefineEQP: Calcul of temperature fails");
                return false;
            }

            double uqvTime = 0;
            titrationCurve.Curve.Point_ItoV(4, UQV_X, ref uqvTime);

            equivalencePoint.Volume = new Common.Data.Volume(volumeConsumed1);
            equivalencePoint.Ordinate = TitrationTools.CreateOrdinate(yConsumed1, titrationData.OrdinateUnit);
            equivalencePoint.Temperature.Value = uqvTemperature;
            equivalencePoint.Time.Value = uqvTime;
            equivalencePoint.Status = EquivalencePoint.States.Accepted;

            TitrationDebugger.Trace("AngleDetection.RefineEQP: Accepted point=({0}, {1}, {2})",
                equivalencePoint.Volume, equivalencePoint.Ordinate, equivalencePoint.Time);

            return true;
        }

        /// <summary>
        /// Copies rows ib to ie inclusive (volume and ordinate) into a two-column matrix and fits a
        /// line. a0 comes from pol row 0 and a1 from row 1; both are read even when the fit reports
        /// failure, so callers must check the return value.
        /// </summary>
        private static bool FitLine(TitrationCurve titrationCurve, int ib, int ie, out double a0, out double a1)
        {
            int i;
            var xy = new Matrix();
            var pol = new Matrix();

            xy.Resize(-1, 1);

            for (i = ib; i <= ie; i++)
            {
                int k = xy.Line_New();

                double volume = titrationCurve.Curve.GetArray(i, 0);
                double value = titrationCurve.Curve.GetArray(i, 1);
                xy.SetArray(k, 0, volume);
                xy.SetArray(k, 1, value);
            }

            bool isFitted = xy.FitLine(ref pol, 0, 1);
            a0 = pol.GetArray(0, 0);
            a1 = pol.GetArray(1, 0);

            return isFitted;
        }

        /// <summary>
        /// Publishes exactly one point: the working point with EQPIndex 0 (the first refined since
        /// the last clear), or a placeholder with a NaN ordinate when nothing was refined.
        /// </summary>
        private void BuildValidEQPCollection(TitrationData titrationData)
        {
            if (WorkingEQPCollection.Count != 0)
                FoundEQPCollection.Add(WorkingEQPCollection.First(eqp => eqp.EQPIndex == 0));
            else
                FoundEQPCollection.Add(new EquivalencePoint(TitrationTools.CreateOrdinate(double.NaN, titrationData.OrdinateUnit)));

            TitrationDebugger.LogAllValidEP(FoundEQPCollection);
        }

        /// <summary>
        /// Uses an 'as' cast, so if DetectionParameters has another type this yields null and every
        /// Parameters access throws.
        /// </summary>
        private AngleDetectionParameters Parameters { get { return DetectionParameters as AngleDetectionParameters; } }
    }
}
