/*
 * Keeps a sliding window of up to 25 (mV, time) points and judges stability from a cubic fit over
 * them. Add appends points and drops the oldest once the window is full. Test fits the window,
 * stores the fit's slope at the first kept point as Slope and the RMS residual as Noise, and
 * reports stable when the absolute value of Slope is below 1. GetStablityTime turns the Noise from
 * the last Test into a stabilization time.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;

    /// <summary>
    /// Handling time adjustment
    /// </summary>
    internal class StabilityAdjustTime
    {
        private const double SlopeTestLimit = 1.0;
        private const double MinimumStabilizationTime = 4.0; // s
        private const double MaximumStabilizationTime = 180.0; // s
        private const double Epsilon = 1.0e-6;
        private const int MaximumPoints = 25;

        private readonly StabilityMeasurePoint[] _points;
        private int _indexPoints;

        public StabilityAdjustTime()
        {
            _points = new StabilityMeasurePoint[MaximumPoints];
        }

        private void CalculateStandardDeviation()
        {
            // With fewer than 5 points, Slope 100 makes Test fail, and Noise 0 makes
            // GetStablityTime return the 4 s minimum for a positive criterion.
            this.Slope = 100.0;
            this.Noise = 0.0;

            if (_indexPoints >= 5)
            {
                CurveFit curveFit = new CurveFit();
                int i;
                for (i = 0; i < _indexPoints; i++)
                {
                    // Time is measured from the oldest kept point, so Slope is the rate at that
                    // point.
                    curveFit.Add(_points[i].Time - _points[0].Time, (double)_points[i].Measure);
                }

                curveFit.Compute();

                double sum_xx = 0.0;

                for (i = 0; i < _indexPoints; i++)
                {
                    double time = _points[i].Time - _points[0].Time;
                    double fit = curveFit.ComputeY(time);
                    sum_xx += Math.Pow((_points[i].Measure - fit), 2.0);
                }

                // This is the mean squared residual, and its root is taken next: residuals 1, -1,
                // 1, -1, 0 give 0.8 and a noise of about 0.894.
                sum_xx /= _indexPoints;

                if (sum_xx > 0.0)
                {
                    sum_xx = Math.Pow(sum_xx, 0.5);
                }
                else
                {
                    sum_xx = 0.0;
                }

                this.Slope = curveFit.Slope;
                this.Noise = sum_xx;
            }
        }

        /// <summary>
        /// Gets the last slope value
        /// </summary>
        public double Slope { get; private set; }

        /// <summary>
        /// Gets the last noise value
        /// </summary>
        public double Noise { get; private set; }

        public void Add(double mV, double time)
        {
            // A point whose time is within 1e-6 of the previous one is dropped, so stored times
            // stay distinct.
            if (_indexPoints > 0 && !(Math.Abs(time - _points[_indexPoints - 1].Time) > Epsilon))
            {
                return;
            }

            // When the window is full, every point shifts down one slot and the newest takes the
            // last slot.
            if (_indexPoints >= MaximumPoints)
            {
                for (int i = 0; i < MaximumPoints - 1; i++)
                {
                    _points[i].Measure = _points[i + 1].Measure;
                    _points[i].Time = _points[i + 1].Time;
                }

                _points[MaximumPoints - 1].Measure = mV;
                _points[MaximumPoints - 1].Time = time;
            }
            else
            {
                _points[_indexPoints].Measure = mV;
                _points[_indexPoints].Time = time;
                _indexPoints += 1;
            }
        }

        public bool Test()
        {
            this.CalculateStandardDeviation();
            return Math.Abs(this.Slope) < SlopeTestLimit;
        }

        public double GetStablityTime(double stabCritMvPerSec, double stabTimeMin)
        {
            // For example, Noise 2 with a criterion of 0.5 gives c = 10 s. That lies inside 4 to
            // 180 s and within 1% of a stabTimeMin of 10.05, so 10.05 is returned instead.
            double c = (this.Noise * 2.5) / stabCritMvPerSec;
            if (c < MinimumStabilizationTime)
            {
                return MinimumStabilizationTime;
            }

            if (c > MaximumStabilizationTime)
            {
                return MaximumStabilizationTime;
            }

            if (c > stabTimeMin * 1.01 || c < stabTimeMin * 0.99)
            {
                return c;
            }
            else
            {
                return stabTimeMin;
            }
        }
    }
}
