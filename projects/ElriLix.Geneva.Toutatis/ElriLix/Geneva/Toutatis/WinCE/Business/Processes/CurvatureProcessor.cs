/*
 * Scans a curvature curve one point at a time with a five-state machine. It records local minima,
 * maxima, and the points where curvature crosses LinearityThreshold upward or downward, as an
 * ordered list of singular points. A maximum above DetectionThreshold is held as pending; when
 * curvature next falls below LinearityThreshold, that maximum is checked against the predose
 * volume and the EQP ordinate window. An accepted maximum becomes CurvatureEQP, marks the angle
 * Detected, and starts the search for a target sampled row beyond the peak, which
 * AngleDetectionWorker waits on before refining.
 */
using ElriLix.Geneva.Toutatis.WinCE.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class CurvatureProcessor 
    {
        private State _status;
       
       /// <summary>
       /// Every singular point added since the last reset, in order; SingularIndex equals the list
       /// position.
       /// </summary>
       public readonly IList<CurvaturePoint> SingularCurvaturePoints;
       /// <summary>
       /// Latest accepted candidate, replaced on each later acceptance; RefineEQP reads it together
       /// with its neighbours in the list.
       /// </summary>
       public CurvaturePoint CurvatureEQP;
        /// <summary>
        /// Set by a maximum above DetectionThreshold and consumed at the next downward crossing; a
        /// rise back into LookForMax keeps it set.
        /// </summary>
        private bool _candidateFlag;
        /// <summary>
        /// Index of the earlier row of the pair compared on each call. It advances one step per
        /// call, so ProcessPoint must be called exactly once per new curvature row, in order.
        /// </summary>
        private int _newPointIndex;
        
        private readonly TitrationDebugger _titrationDebugger;

        public CurvatureProcessor(TitrationDebugger titrationDebugger)
        {
            _titrationDebugger = titrationDebugger;
            SingularCurvaturePoints = new List<CurvaturePoint>();
            XColumn = 0;
            YColumn = 1;

            // Defaults only; AngleDetectionWorker overwrites both on the first titration point.
            DetectionThreshold = 2;
            LinearityThreshold = 1.8; 
        }

        public void ProcessPoint(SampledCurve sampledCurve, CurvatureCurve curvatureCurve, bool endFlag, TitrationData titrationData)
        {
            // The first curvature row restarts the scan, since no comparison is possible yet.
            if (curvatureCurve.Curve.LineBound == 0)
            {
                _candidateFlag = false;
                SingularCurvaturePoints.Clear();
                _newPointIndex = 0;
                titrationData.AngleInformation.TargetSampledPoint.SearchStatus = SampledPoint.SearchState.Idle;
                Status = State.SecondPoint;
                return;
            }

            // Compares rows n and n+1, then leaves n+1 as the start of the next pair;
            // AddSingularPoint records the earlier row.
            double x1 = curvatureCurve.Curve.GetArray(_newPointIndex, XColumn);
            double y1 = curvatureCurve.Curve.GetArray(_newPointIndex, YColumn);
            _newPointIndex += 1;
            double x2 = curvatureCurve.Curve.GetArray(_newPointIndex, XColumn);
            double y2 = curvatureCurve.Curve.GetArray(_newPointIndex, YColumn);

            switch (Status)
            {
                // Example with LinearityThreshold 1.8: curvatures 1.0 then 1.5 record a minimum at
                // row 0 and move to LookForCrossUp, because 1.5 is not above 1.8.
                case State.SecondPoint:
                    if (y2 > y1)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.Minimum);
                        Status = (y2 > LinearityThreshold) ? State.LookForMax : State.LookForCrossUp;
                    }
                    else
                    {
                        Status = State.LookForMin;
                    }
                    break;

                // A new rise before dropping below the threshold records a minimum and starts
                // looking for another maximum.
                case State.LookForCrossDown:
                    if (y2 > y1)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.Minimum);
                        Status = State.LookForMax;
                    }
                    else if (y2 < LinearityThreshold)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.CrossingDown);
                        Status = State.LookForMin;
                        if (_candidateFlag)
                        {
                            CheckCandidate(sampledCurve, titrationData);
                            _candidateFlag = false;
                        }
                    }
                    break;

                case State.LookForMin:
                    // -1 means no minimum at this step; with the end flag, the final row itself is
                    // taken as the minimum.
                    int minIndex = -1;

                    if (y2 > y1)
                        minIndex = _newPointIndex - 1;

                    else if (endFlag)
                    {
                        minIndex = _newPointIndex;
                        x1 = x2;
                        y1 = y2;
                    }

                    if (minIndex > 0)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.Minimum);
                        Status = (y1 > LinearityThreshold) ? State.LookForMax : State.LookForCrossUp;
                    }
                    break;

                case State.LookForCrossUp:
                    if (y2 < y1)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.Maximum);
                        Status = State.LookForMin;
                    }
                    else if (y2 > LinearityThreshold)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.CrossingUp);
                        Status = State.LookForMax;
                    }

                    break;

                case State.LookForMax:
                    if (y2 < y1)
                    {
                        AddSingularPoint(x1, y1, CurvaturePoint.State.Maximum);

                        // Only maxima above DetectionThreshold become candidates, and they are
                        // checked only once curvature later drops below LinearityThreshold.
                        if (y1 > DetectionThreshold)
                            _candidateFlag = true;

                        Status = (y1 > LinearityThreshold) ? State.LookForCrossDown : State.LookForMin;
                    }
                    break;
            }
        }

        private void AddSingularPoint(double x, double y, CurvaturePoint.State status)
        {
            var singularPoint = new CurvaturePoint
                                    {
                                        SingularIndex = SingularCurvaturePoints.Count,
                                        CurveIndex = _newPointIndex - 1,
                                        Volume = x,
                                        Curvature = y,
                                        Status = status,
                                    };

            SingularCurvaturePoints.Add(singularPoint);
            _titrationDebugger.Trace("CurvatureProc.AddSingularPoint[{0}]: sts={1}, vol.={2:0.000}mL, curvature={3:0.000}", singularPoint.SingularIndex, status, x, y);
        }

        /// <summary>
        /// Runs right after a CrossingDown is added, so the candidate maximum sits at Count - 2
        /// with the crossing after it. Every entry into LookForMax follows an added point, so a
        /// point also sits before it.
        /// </summary>
        private void CheckCandidate(SampledCurve sampledCurve, TitrationData titrationData)
        {
            int candidateIndex = SingularCurvaturePoints.Count - 2;
            CurvaturePoint candidatePoint = SingularCurvaturePoints[candidateIndex];
            int curveIndex = candidatePoint.CurveIndex;

			if (titrationData.Predose.Type == Common.Data.PredoseType.Volume && candidatePoint.Volume < titrationData.Predose.Volume)
			{
                _titrationDebugger.Trace("CurvatureProc.CheckCandidate: Rejected. Vol.={0:0.0000}mL is < to predose volume", candidatePoint.Volume);
				return;
			}

            // The candidate's row is read in the sampled curve, and its column 1 value must lie
            // inside the EQP ordinate window, bounds included.
            double yDerivative = sampledCurve.Curve.GetArray(curveIndex, 1);
            double lowEQPOrdinate = titrationData.AngleInformation.EQPOrdinateWindow.Minimum;
            double highEQPOrdinate = titrationData.AngleInformation.EQPOrdinateWindow.Maximum;
            
            if (yDerivative < lowEQPOrdinate || yDerivative > highEQPOrdinate)
            {
                _titrationDebugger.Trace("CurvatureProc.CheckCandidate: Rejected. Vol.={3:0.0000}mL, dy/dV={0:0.000} is outside of expected ordinates window ({1:0.000} to {2:0.000})", yDerivative, lowEQPOrdinate, highEQPOrdinate, candidatePoint.Volume);
                return;
            }

            CurvatureEQP = candidatePoint;
            titrationData.AngleInformation.EQPStatus = AngleInformation.State.Detected;
            _titrationDebugger.Trace("CurvatureProc.CheckCandidate: Accepted. Vol.={0:0.0000} mL, dy/dV={1:0.000}", CurvatureEQP.Volume, yDerivative);

            // Example: neighbours at rows 10 and 16 give 7 points; with PicWidthCoefficient 0.5
            // the offset is (int)3.5 = 3, so the target row is 19.
            int lastIndex = SingularCurvaturePoints[candidateIndex + 1].CurveIndex;
            int firstIndex = SingularCurvaturePoints[candidateIndex - 1].CurveIndex;
            int nbPoints = lastIndex- firstIndex + 1;
            int picPointCount = (int)(nbPoints*titrationData.AngleInformation.PicWidthCoefficient);
            int targetIndex = lastIndex + picPointCount;

            _titrationDebugger.Trace("CurvatureProc.CheckCandidate: Start searching target point at re-sampled idx={0}", targetIndex);
            titrationData.AngleInformation.TargetSampledPoint.CurveIndex = targetIndex;
            titrationData.AngleInformation.TargetSampledPoint.SearchStatus = SampledPoint.SearchState.Searching; //switch to status 'Searching'
 
        }

        public int XColumn { get; set; }
        public int YColumn { get; set; }
        public double DetectionThreshold { get; set; }
        public double LinearityThreshold { get; set; }

        private State Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private enum State
        {
            SecondPoint,
            LookForCrossDown,
            LookForMin,
            LookForCrossUp,
            LookForMax
        }
    }
}
