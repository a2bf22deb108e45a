/*
 * Specialises stability detection for pH: readings are stored as 7 − 5·pH/T(K) and drift comes
 * from DriftEvaluation. In place of the base rule for stretching the minimum stabilization time,
 * it asks a StabilityAdjustTime helper fed with the raw values. Its Compute repeats the base
 * sequence with that replacement, so changes to the base Compute do not reach this class.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class pHStabilityComputer : StabilityComputer
    {
        /// <summary>
        /// Receives every raw value and time, including the first reading, for the
        /// stabilization-time adjustment.
        /// </summary>
        private readonly StabilityAdjustTime _stabilityAdjustTime = new StabilityAdjustTime();
        private const double MinStabilizationTime = 3;
        private const double Resolution = 0.0008;

        public pHStabilityComputer(double stabCriteriaVariation, int stabCriteriaMaxTime)
            : base(stabCriteriaVariation, stabCriteriaMaxTime)
        {
        }

        protected override double CalculateStabilizationTime()
        {
            //t=96mpH/criteria
            return Math.Max((0.096 / StabilityCriteriaVariation), MinStabilizationTime);
        }

        protected override double CalculateEvaluationValue(double value, Celsius temperature)
        {
            //  7 - (5 * pH / T)
            return Math.Round((7d - (5d * value / temperature.ConvertTo(TemperatureUnit.Kelvin))), 6);
        }

        protected override void UpdateStabilizationTime()
        {
        }

        protected override double CalculateInterpolatedMeasurement(Celsius temperature)
        {
            // (7 - EvaluationValue) * T / 5
            return Math.Round(((7d - EvaluationValue) * temperature.ConvertTo(TemperatureUnit.Kelvin) / 5d), 6);
        }

        public override void Compute(double value, Celsius temperature, Duration elapsedTime)
        {
            if (temperature == null) throw new ArgumentNullException("temperature", "temperature is null");
            if (elapsedTime == null) throw new ArgumentNullException("elapsedTime", "elapsedTime is null");

            double measureTime = elapsedTime.Toms() / 1000d;
            _measurePoints[_index].Time = Math.Round(measureTime, 6);
            _measurePoints[_index].Measure = CalculateEvaluationValue(value, temperature);

            _stabilityAdjustTime.Add(value, _measurePoints[_index].Time);

            if (_beginningIndex < 0)
            {
                _beginningIndex = 0;
                _timeWindowBeginning = measureTime;
            }
            else
            {
                EvaluationValue = CalculateDrift(_measurePoints, _beginningIndex, _index);

                // The minimum time is replaced only when the helper's test passes, using the
                // criterion scaled by 59.16/60 and the current minimum.
                if (_stabilityAdjustTime.Test())
                    ActualMinimumStabilizationTime
                        = _stabilityAdjustTime.GetStablityTime(StabilityCriteriaVariation * 59.16 / 60d,
                                                               ActualMinimumStabilizationTime);

                double varBarLength = Math.Round(StabilityCriteriaVariation / Math.Max(Math.Abs(Drift), StabilityCriteriaVariation), 6);
                if (varBarLength < _precedingBarLength)
                {
                    BarLength = varBarLength;
                }
                else
                {
                    var pointsBarLength = Math.Round((_measurePoints[_index].Time - _timeWindowBeginning) / ActualMinimumStabilizationTime, 6);
                    BarLength = Math.Min(varBarLength, pointsBarLength);
                }

                //calculate new beginning for next time
                _precedingBarLength = BarLength;
                _timeWindowBeginning = UpdateTimeOrigin();

                if (BarLength >= 1)
                    MeasureStatus = Processes.MeasureStatus.Stable;
                else if (_stabilityCriteriaMaxTime > 0 && measureTime >= _stabilityCriteriaMaxTime)
                    MeasureStatus = Processes.MeasureStatus.Unstable;
                else
                    MeasureStatus = Processes.MeasureStatus.Measuring;

                InterpolatedValue = CalculateInterpolatedMeasurement(temperature);
            }
            // Same circular wrap at 500 points as in the base class.
            _index = (_index = ++_index % MaximumPoints);
        }

        internal override double CalculateDrift(StabilityMeasurePoint[] points, int iB, int iC)
        {
            // Stores the drift for the bar length and returns the interpolated value, which
            // Compute keeps as EvaluationValue.
            var driftEvaluation = new DriftEvaluation(points, iB, iC);
            Drift = driftEvaluation.GetDrift();
            return driftEvaluation.InterpolatedValue();
        }
    }
}
