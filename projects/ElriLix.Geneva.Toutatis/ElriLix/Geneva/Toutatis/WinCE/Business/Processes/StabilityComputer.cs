/*
 * Decides when a measured signal has settled. Each reading is converted to an evaluation value and
 * stored with its time in a circular buffer of 500 points. From the second reading on, a drift is
 * computed over the current time window, and a bar length built from the drift ratio and the
 * window's elapsed time gives Stable, Unstable (maximum time reached) or Measuring. Subclasses
 * supply the conversion, the drift calculation, the stabilization-time rule and the conversion
 * back to a measurement.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal abstract class StabilityComputer
    {
        public const int MaximumPoints = 500;
        /// <summary>
        /// Tolerance used when deciding whether the time window origin has moved.
        /// </summary>
        private const double Epsilon = 1e-6;

        private const int maxBuffer = 100;

        protected readonly MathHelper.DoubleDifference _epsilonDifference = new MathHelper.DoubleDifference(Epsilon);
        protected readonly double _stabilityCriteriaMaxTime;
        protected readonly StabilityMeasurePoint[] _measurePoints;
        protected int _beginningIndex;
        protected int _index;
        protected double _timeWindowBeginning;
        protected double _precedingBarLength;
        protected bool time0;
        protected int _i;
        protected double[,] _b1;
        protected double[,] _b0;

        protected StabilityComputer(double stabCriteriaVariation, int stabCriteriaMaxTime)
        {
            _measurePoints = new StabilityMeasurePoint[MaximumPoints];
            BarLength = 0;
            _index = 0;
            _beginningIndex = -1;
            _precedingBarLength = 0.0;
            StabilityCriteriaVariation = stabCriteriaVariation;
            _stabilityCriteriaMaxTime = stabCriteriaMaxTime;

            // The base constructor calls the subclass override here, so the override may rely only
            // on StabilityCriteriaVariation, which is set just above.
            BasicMinimumStabilizationTime = CalculateStabilizationTime();
            ActualMinimumStabilizationTime = BasicMinimumStabilizationTime;
            _b1 = new double[100, 100];
            _b0 = new double[100, 100];
            MeasureStatus = MeasureStatus.Measuring;
        }

        internal abstract double CalculateDrift(StabilityMeasurePoint[] points, int iB, int iC);
        protected abstract double CalculateStabilizationTime();
        protected abstract double CalculateEvaluationValue(double value, Celsius temperature);
        protected abstract void UpdateStabilizationTime();
        protected abstract double CalculateInterpolatedMeasurement(Celsius temperature);

        public virtual void Compute(double value, Celsius temperature, Duration elapsedTime)
        {
            if (temperature == null) throw new ArgumentNullException("temperature", "temperature is null");
            if (elapsedTime == null) throw new ArgumentNullException("elapsedTime", "elapsedTime is null");
            // Times are stored in seconds, rounded to 6 decimals.
            double measureTime = elapsedTime.Toms() / 1000d;
            _measurePoints[_index].Time = Math.Round(measureTime, 6);
            _measurePoints[_index].Measure = CalculateEvaluationValue(value, temperature);

            // The first reading only opens the window: no drift is computed and the status stays
            // Measuring.
            if (_beginningIndex < 0)
            {
                _beginningIndex = 0;
                _timeWindowBeginning = measureTime;
            }
            else
            {
                EvaluationValue = CalculateDrift(_measurePoints, _beginningIndex, _index);

                UpdateStabilizationTime();

                // Ratio of the criterion to the drift, capped at 1: a criterion of 0.01 with a
                // drift of 0.04 gives 0.25, and any drift within the criterion gives 1.
                double varBarLength = Math.Round(StabilityCriteriaVariation / Math.Max(Math.Abs(Drift), StabilityCriteriaVariation), 6);
                // A falling ratio is taken at once. Otherwise the bar is also limited by the
                // window length over the minimum time: 6 s into a window with a 12 s minimum gives
                // min(1, 0.5) = 0.5.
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

                // A maximum time of zero or less disables the Unstable outcome.
                if (BarLength >= 1)
                    MeasureStatus = Processes.MeasureStatus.Stable;
                else if (_stabilityCriteriaMaxTime > 0 && measureTime >= _stabilityCriteriaMaxTime)
                    MeasureStatus = Processes.MeasureStatus.Unstable;
                else
                    MeasureStatus = Processes.MeasureStatus.Measuring;

                InterpolatedValue = CalculateInterpolatedMeasurement(temperature);
            }
            // Advances the circular index, wrapping from 499 back to 0.
            _index = (_index = ++_index % MaximumPoints);
        }

        public MeasureStatus MeasureStatus { get; set; }
        public double BarLength { get; set; }
        public double InterpolatedValue { get; set; }
        public double StabilityCriteriaVariation { get; set; }

        public int MaximumTimeStabilityCriteria
        {
            get { return (int)_stabilityCriteriaMaxTime; }
        }

        protected double BasicMinimumStabilizationTime { get; private set; }
        protected double ActualMinimumStabilizationTime { get; set; }
        protected double Drift { get; set; }
        protected double Index { get { return _index; } }
        protected double EvaluationValue { get; set; }

        /// <summary>
        /// Moves the window origin back from the newest point by BarLength × minimum time: at 6 s
        /// with a bar of 0.25 and a 12 s minimum, the origin becomes 3 s and the beginning index
        /// skips past points older than that. When the new origin is almost equal to the current
        /// one within the epsilon tolerance, the index stays put.
        /// </summary>
        protected virtual double UpdateTimeOrigin()
        {
            var newBegin = Math.Round(_measurePoints[_index].Time - (BarLength * ActualMinimumStabilizationTime), 6);
            if (MathHelper.AlmostNotEqual(newBegin, _timeWindowBeginning, _epsilonDifference))
            {
                while (_measurePoints[_beginningIndex].Time < newBegin)
                {
                    _beginningIndex = ++_beginningIndex % MaximumPoints;
                }
            }
            return newBegin;
        }
    }
}
