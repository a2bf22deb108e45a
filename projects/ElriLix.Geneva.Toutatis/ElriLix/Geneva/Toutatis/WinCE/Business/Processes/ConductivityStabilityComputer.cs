/*
 * Specialises the shared stability computation for conductivity readings: each reading is
 * temperature-scaled before it is stored, drift comes from ConductivityDriftEvaluation, and the
 * minimum stabilization time can grow in doubling steps while the drift stays large. The base
 * Compute calls these overrides for each reading.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class ConductivityStabilityComputer : StabilityComputer
    {
        private const double MinStabilizationTime = 6;
        private const double TpcNoise = 0.05;
        private const double Tech = 0.5;

        public ConductivityStabilityComputer(double stabCriteriaVariation, int stabCriteriaMaxTime)
            : base(stabCriteriaVariation, stabCriteriaMaxTime)
        {
        }

        protected override double CalculateStabilizationTime()
        {
            // Example: a variation criterion of 0.5 gives 6/0.5 = 12 s, while any criterion of 1
            // or more falls to the 6 s floor.
            return Math.Max((6d / StabilityCriteriaVariation), MinStabilizationTime);
        }

        protected override double CalculateEvaluationValue(double value, Celsius temperature)
        {
            // Scales the value by 1 + 0.02 × (T − 25 °C) and rounds to 6 decimals, so 100 at 30 °C
            // gives 100 × 1.1 = 110.
            return Math.Round(value * (1d + 0.02 * (temperature.ConvertTo(TemperatureUnit.Celsius) - 25d)), 6);
        }

        protected override void UpdateStabilizationTime()
        {
            // Nothing changes until the circular index passes a quarter of the current minimum
            // time; with 12 s the index must exceed 3.
            if (!(Index > (ActualMinimumStabilizationTime / 2d) * Tech))
                return;
            double drift = Math.Abs(Drift);
            // The checks run from the largest step down, so one call raises the time by at most
            // one doubling (basic, 2×, 4×, 8×), and each step needs a larger drift than the last.
            if (drift > 8d * StabilityCriteriaVariation
                && MathHelper.AlmostEqual(ActualMinimumStabilizationTime, 4d * BasicMinimumStabilizationTime))
            {
                ActualMinimumStabilizationTime = 8d * BasicMinimumStabilizationTime;
            }

            if (drift > 4d * StabilityCriteriaVariation
                && MathHelper.AlmostEqual(ActualMinimumStabilizationTime, 2d * BasicMinimumStabilizationTime))
            {
                ActualMinimumStabilizationTime = 4d * BasicMinimumStabilizationTime;
            }

            if (drift > 2d * StabilityCriteriaVariation
                && MathHelper.AlmostEqual(ActualMinimumStabilizationTime, BasicMinimumStabilizationTime))
            {
                ActualMinimumStabilizationTime = 2d * BasicMinimumStabilizationTime;
            }
        }

        protected override double CalculateInterpolatedMeasurement(Celsius temperature)
        {
            return Math.Round((7d - EvaluationValue) * temperature.ConvertTo(TemperatureUnit.Celsius) / 5d, 6);
        }

        internal override double CalculateDrift(StabilityMeasurePoint[] points, int iB, int iC)
        {
            // Stores the drift for the bar length and returns the interpolated value, which the
            // base class keeps as EvaluationValue.
            var driftEvaluation = new ConductivityDriftEvaluation(points, iB, iC);
            Drift = driftEvaluation.GetDrift();
            return driftEvaluation.InterpolatedValue();
        }
    }
}
