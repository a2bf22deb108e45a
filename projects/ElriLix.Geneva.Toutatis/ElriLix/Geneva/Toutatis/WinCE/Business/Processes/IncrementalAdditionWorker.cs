/*
 * Runs an incremental titrant addition as a state machine that advances once per call to Regulate,
 * each call taking one measurement set. Each call turns the elapsed time into seconds and reads
 * the ordinate (currents in µA through TouA), then acts on _state. Initialize picks the first
 * increment and opens a stabilization window. Stabilization gathers (time, ordinate) pairs until
 * the drift meets the criteria after the minimum delay, or the maximum delay runs out, then takes
 * a curve point. That point ends the titration, starts a syringe fill or delivers the next
 * increment, while Filling and Delivering wait on the syringe before moving on.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Incremental titrant addition: delivers an increment, waits until the signal is stable (or the longest
    /// stabilization delay), takes the point, then chooses the next increment: fixed, or dynamic from the slope
    /// angle of the last two points. Ends the titration at the maximum volume or at the stop point.
    /// </summary>
    internal class IncrementalAdditionWorker : AdditionWorker
    {
        private const string ClassName = "IncrementalAdditionWorker";

        /// <summary>Number of measures over which the drift is computed.</summary>
        private const int DriftWindow = 5;

        /// <summary>
        /// Pairs of (time in seconds, ordinate) gathered since the current stabilization window
        /// opened; ComputeDrift reads only the last DriftWindow of them.
        /// </summary>
        private readonly List<KeyValuePair<double, double>> _stabilizationMeasures = new List<KeyValuePair<double, double>>();
        /// <summary>
        /// Reused buffer that Syringe.GetTimeStampedTotalVolume fills in TakePoint.
        /// </summary>
        private readonly TimeStampedVolume _volume = new TimeStampedVolume();
        private AdditionState _state;
        /// <summary>
        /// Time, in seconds, at which the current window opened; the elapsed time is checked
        /// against StabilizationDelay.Minimum and Maximum.
        /// </summary>
        private double _stabilizationStart;
        /// <summary>
        /// Increment for the next delivery, set in Initialize and recomputed at each point; a
        /// point's IncrementSize records the value held before that recomputation.
        /// </summary>
        private double _nextIncrement;
        /// <summary>
        /// Null until the first point, so the first point gets no Angle from here.
        /// </summary>
        private CurvePoint _lastPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="IncrementalAdditionWorker"/> class.
        /// </summary>
        public IncrementalAdditionWorker(TitrationMeasurementType measurementType,
                                         IncrementalAdditionParameters additionParameters,
                                         TitrationData titrationData,
                                         TitrationSyringe syringe,
                                         TitrationDebugger titrationDebugger)
            : base(measurementType, additionParameters, titrationData, syringe, titrationDebugger)
        {
            _state = AdditionState.Initialize;
        }

        private IncrementalAdditionParameters Parameters
        {
            get { return (IncrementalAdditionParameters)AdditionParameters; }
        }

        internal override void Regulate(MeasurementSet measure, TitrationData titrationData, ILogger logger)
        {
            double time = measure.ElapsedTime.Toms() / 1000.0;
            MeasurementMagnitude ordinateMagnitude = measure.GetMeasure(MeasurementType);
            var current = ordinateMagnitude as Current;
            // Current magnitudes go through TouA; any other magnitude's Value is used as it
            // stands.
            double ordinate = current != null ? current.TouA() : ordinateMagnitude.Value;

            switch (_state)
            {
                case AdditionState.Initialize:
                    TitrationDebugger.LogIncrementalAdditionParameters(MeasurementType, Parameters, Syringe.Size);
                    // Initialize delivers nothing, so the first point is taken after a
                    // stabilization with no titrant added; dynamic mode starts from the smallest
                    // increment.
                    _nextIncrement = Parameters.AdditionMode == IncrementalAdditionMode.Monotonic
                                         ? Parameters.IncrementSize
                                         : Parameters.IncrementLimit.Minimum;
                    StartStabilization(time);
                    _state = AdditionState.Stabilization;
                    break;

                case AdditionState.Stabilization:
                    // Checked before the measure is stored, so a terminate request ends the state
                    // without taking a point.
                    if (titrationData.TerminateRequest)
                    {
                        _state = AdditionState.Terminated;
                        break;
                    }
                    _stabilizationMeasures.Add(new KeyValuePair<double, double>(time, ordinate));
                    double elapsed = time - _stabilizationStart;
                    double drift = ComputeDrift();
                    // Example with StabilizationDelay 5..30 s: at 3 s even a zero drift does not
                    // count, and at 30 s a point is taken anyway, marked not stable.
                    bool stable = elapsed >= Parameters.StabilizationDelay.Minimum && !double.IsNaN(drift) &&
                                  Math.Abs(drift) <= Parameters.StabilityCriteria;
                    if (stable || elapsed >= Parameters.StabilizationDelay.Maximum)
                    {
                        TakePoint(measure, titrationData, time, ordinate, drift, stable, logger);
                    }
                    break;

                case AdditionState.Filling:
                    // The increment kept in _nextIncrement is delivered only once the fill has
                    // completed and the syringe is idle.
                    if (Syringe.OperationCompleted && Syringe.State == BuretteState.Idle)
                    {
                        DeliverIncrement(titrationData, time, logger);
                    }
                    break;

                case AdditionState.Delivering:
                    // The new window opens at the time of the first measure that sees the delivery
                    // completed.
                    if (Syringe.OperationCompleted)
                    {
                        StartStabilization(time);
                        _state = AdditionState.Stabilization;
                    }
                    break;

                case AdditionState.Terminated:
                    break;
            }
        }

        private void StartStabilization(double time)
        {
            _stabilizationStart = time;
            // Clearing keeps measures from before the last delivery out of the drift.
            _stabilizationMeasures.Clear();
        }

        /// <summary>
        /// Drift of the ordinate over the last measures, in units a minute (milli-units for pH).
        /// </summary>
        private double ComputeDrift()
        {
            int count = _stabilizationMeasures.Count;
            if (count < 2)
            {
                return double.NaN;
            }
            // Uses up to the last five measures; with three stored, first is index 0. Example: (10
            // s, 200) to (14 s, 202) gives 60 × 2 / 4 = 30 units a minute.
            var first = _stabilizationMeasures[Math.Max(0, count - DriftWindow)];
            var last = _stabilizationMeasures[count - 1];
            double duration = last.Key - first.Key;
            // Equal timestamps give NaN, which keeps stable false.
            if (duration <= 0)
            {
                return double.NaN;
            }
            double drift = 60.0 * (last.Value - first.Value) / duration;
            return MeasurementType == TitrationMeasurementType.pH ? drift * 1000.0 : drift;
        }

        private void TakePoint(MeasurementSet measure, TitrationData titrationData, double time, double ordinate, double drift, bool stable, ILogger logger)
        {
            // The volume is read when the point is taken, after stabilization.
            Syringe.GetTimeStampedTotalVolume(_volume);
            var point = new CurvePoint
            {
                Volume = _volume.Volume,
                Ordinate = ordinate,
                Potential = measure.GetMeasure(TitrationMeasurementType.mV).Value,
                Temperature = measure.Temperature == null ? double.NaN : measure.Temperature.Value,
                Time = time,
                Drift = drift,
                Stable = stable,
                IncrementSize = _nextIncrement
            };
            if (_lastPoint != null)
            {
                point.Angle = TitrationTools.TwoPointsAngle(_lastPoint, point, GetScale(), titrationData.Direction);
            }
            // Computed before the point is published because ComputeNextIncrement also writes
            // AnticipatedAngle and RestrictedAngle on it.
            _nextIncrement = ComputeNextIncrement(point);
            _lastPoint = point;

            titrationData.NewPoint = point;
            titrationData.HasNewPoint = true;
            TitrationDebugger.LogIncrementalSamplePoint(MeasurementType, point, _nextIncrement);
            TitrationDebugger.DrawMeasurementPoint(MeasurementType, point);

            // Checks run in this order: terminate request, stop point, maximum volume, then fill
            // or delivery.
            if (titrationData.TerminateRequest)
            {
                _state = AdditionState.Terminated;
                return;
            }
            if (IsStopPointReached(ordinate, titrationData.Direction))
            {
                Terminate(titrationData, TitrationStopCause.MaxOrdinateReached, "Stop point reached", logger);
                return;
            }
            // Stops before overshooting: with a maximum of 10, a volume of 9.8 and a next
            // increment of 0.3, 10.1 exceeds 10 and the titration ends.
            if (point.Volume + _nextIncrement > Parameters.StopMode.MaximumVolume)
            {
                Terminate(titrationData, TitrationStopCause.MaxVolumeReached, "Maximum volume reached", logger);
                return;
            }
            // When a fill is needed, the pending increment is delivered later from the Filling
            // state.
            if (Syringe.IsFillRequiredToDeliver(_nextIncrement))
            {
                if (!Syringe.Fill())
                {
                    Terminate(titrationData, TitrationStopCause.SystemError, "Syringe fill fails", logger);
                    return;
                }
                TitrationDebugger.LogBuretteFilling();
                _state = AdditionState.Filling;
                return;
            }
            DeliverIncrement(titrationData, time, logger);
        }

        private void DeliverIncrement(TitrationData titrationData, double time, ILogger logger)
        {
            // A refused delivery ends the titration with SystemError.
            if (!Syringe.Deliver(_nextIncrement))
            {
                Terminate(titrationData, TitrationStopCause.SystemError, "Syringe deliver fails", logger);
                return;
            }
            TitrationDebugger.DrawVolumeIncrementStart();
            // The Delivering state waits for Syringe.OperationCompleted before opening the next
            // window.
            _state = AdditionState.Delivering;
        }

        private void Terminate(TitrationData titrationData, TitrationStopCause cause, string description, ILogger logger)
        {
            logger.Log(LoggerSeverity.Information, "RUN", "{0}.Regulate: {1}", ClassName, description);
            titrationData.StopCause = cause;
            // Setting TerminateRequest lets the code reading titrationData see the end; the
            // Terminated state makes later Regulate calls do nothing.
            titrationData.TerminateRequest = true;
            TitrationDebugger.LogStopCause(ClassName + ".Regulate", description, titrationData);
            _state = AdditionState.Terminated;
        }

        /// <summary>
        /// Whether the ordinate went past the stop point in the direction of the titration.
        /// </summary>
        private bool IsStopPointReached(double ordinate, TitrationDirection direction)
        {
            double stopPoint = Parameters.StopMode.StopPoint;
            // Increasing titrations stop once the ordinate is at or above the stop point, and
            // others once it is at or below it.
            return direction == TitrationDirection.Increasing ? ordinate >= stopPoint : ordinate <= stopPoint;
        }

        /// <summary>
        /// Scale of the plane in which angles are measured: the maximum volume and the ordinate scale span one unit each.
        /// </summary>
        private XYPoint GetScale()
        {
            // Example: a maximum volume of 20 and an ordinate scale spanning 400 give X 0.05 and Y
            // 0.0025; a non-positive volume or span falls back to 1.
            double span = Parameters.OrdinateScale.Maximum - Parameters.OrdinateScale.Minimum;
            return new XYPoint
            {
                X = Parameters.StopMode.MaximumVolume > 0 ? 1.0 / Parameters.StopMode.MaximumVolume : 1.0,
                Y = span > 0 ? 1.0 / span : 1.0
            };
        }

        /// <summary>
        /// Next increment: the fixed size, or, in dynamic mode, from the largest increment where the curve is flat
        /// to the smallest where it is steep.
        /// </summary>
        private double ComputeNextIncrement(CurvePoint point)
        {
            if (Parameters.AdditionMode == IncrementalAdditionMode.Monotonic)
            {
                return Parameters.IncrementSize;
            }
            // A NaN angle falls back to the smallest increment.
            if (double.IsNaN(point.Angle))
            {
                return Parameters.IncrementLimit.Minimum;
            }
            var angles = Parameters.RegulationSlopeAngle;
            var limits = Parameters.IncrementLimit;
            double angle = Math.Abs(point.Angle);
            point.AnticipatedAngle = angle;
            // Example with angles 10..60 and increments 0.05..0.5: angle 35 gives ratio 0.5 and
            // increment 0.275; angle 70 is clamped to 60 and gives 0.05.
            point.RestrictedAngle = Math.Max(angles.Minimum, Math.Min(angles.Maximum, angle));
            if (angles.Maximum <= angles.Minimum)
            {
                // With an empty or inverted angle range, the increment jumps between the two
                // limits instead of interpolating.
                return angle >= angles.Maximum ? limits.Minimum : limits.Maximum;
            }
            double ratio = (point.RestrictedAngle - angles.Minimum) / (angles.Maximum - angles.Minimum);
            return limits.Maximum - ratio * (limits.Maximum - limits.Minimum);
        }

        private enum AdditionState
        {
            Initialize,
            Stabilization,
            Filling,
            Delivering,
            Terminated
        }
    }
}
