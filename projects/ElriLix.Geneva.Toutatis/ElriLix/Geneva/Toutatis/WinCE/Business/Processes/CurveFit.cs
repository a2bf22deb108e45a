/*
 * Fits a cubic y = c0 + c1 x + c2 x^2 + c3 x^3 by least squares. Add accumulates the
 * normal-equation sums, Compute solves them, and ComputeY, Slope and GetCoeficient read the
 * coefficients. To measure fit quality, the points go through AddR2 again after Compute, and then
 * ComputeR2 sets R2 and Variance.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;

    /// <summary>
    /// Linear regression curve fitting to 3 polynomial of order
    /// </summary>
    internal class CurveFit
    {
        private const int Coefs = 4;

        private readonly double[] _coefs = new double[Coefs];
        /// <summary>
        /// _sumXY[i] sums y * x^i and _sumX[i, j] sums x^(i+j), which are the right and left sides
        /// of the normal equations.
        /// </summary>
        private readonly double[] _sumXY = new double[Coefs];
        private readonly double[,] _sumX = new double[Coefs, Coefs];
        /// <summary>
        /// Elimination stage i holds Coefs - i rows, each normalized to a leading 1; that 1 is
        /// dropped and the right-hand side is stored last.
        /// </summary>
        private readonly double[, ,] _matrix = new double[Coefs, Coefs, Coefs];
        private readonly double[] _matrixQ = new double[Coefs];

        private int _index = 0;
        private double _sumY;

        private double _sumErrorsSquared;
        private double _sumMeanSquared;

        public void Add(double x, double y)
        {
            double[] xArray = new double[] { 1, x, x * x, x * x * x };
    
            for (int i = 0; i < Coefs; i++)
            {
                _sumXY[i] += y * xArray[i];
                for (int j = i; j < Coefs; j++)
                {
                    _sumX[i, j] += xArray[i] * xArray[j];
                    _sumX[j, i] = _sumX[i, j];
                }
            }

            _sumY += y;
            _index++;
        }

        public bool Compute()
        {
            if (_index == 0)
            {
                return false;
            }

            // From here _sumY is the mean of y, which AddR2 relies on, so Compute must run before
            // AddR2.
            _sumY /= _index;

            for (int i = 0; i < Coefs; i++)
            {
                double val = _sumX[i, 0];
                // A zero pivot, for example x values that sum to 0, returns false before any
                // coefficient is written.
                if (val == 0.0)
                {
                    return false;
                }

                _matrix[0, i, Coefs - 1] = _sumXY[i] / val;

                for (int j = 1; j < Coefs; j++)
                {
                    _matrix[0, i, j - 1] = _sumX[i, j] / val;
                }
            }

            // Subtracting neighbouring rows, which all lead with 1, removes the next unknown, and
            // each resulting row is then renormalized.
            for (int i = 1; i < Coefs; i++)
            {
                for (int j = 0; j < Coefs - i; j++)
                {
                    double val = _matrix[i - 1, j, 0] - _matrix[i - 1, j + 1, 0];
                    if (val == 0.0)
                    {
                        return false;
                    }

                    _matrix[i, j, Coefs - i - 1] = (_matrix[i - 1, j, Coefs - i] - _matrix[i - 1, j + 1, Coefs - i]) / val;
                    for (int k = 1; k < Coefs - i; k++)
                    {
                        _matrix[i, j, k - 1] = (_matrix[i - 1, j, k] - _matrix[i - 1, j + 1, k]) / val;
                    }
                }
            }

            // Back substitution runs from c3 down: the rows of stage i are summed, the known
            // higher coefficients are removed, and the result is divided by the row count because
            // each row leads with 1.
            for (int i = Coefs - 1; i >= 0; i--)
            {
                for (int j = 0; j < Coefs - i; j++)
                {
                    _matrixQ[j] = 0.0;
                    for (int k = 0; k < Coefs - i; k++)
                    {
                        _matrixQ[j] += _matrix[i, k, j];
                    }
                }

                double sum = 0.0;
                for (int j = 0; j < Coefs - i - 1; j++)
                {
                    sum += _coefs[i + j + 1] * _matrixQ[j];
                }

                _coefs[i] = (_matrixQ[Coefs - i - 1] - sum) / (Coefs - i);
            }

            return true;
        }

        /// <summary>
        /// Horner's rule, so x = 2 gives c0 + 2 c1 + 4 c2 + 8 c3.
        /// </summary>
        public double ComputeY(double x)
        {
            double val = _coefs[2] + _coefs[3] * x;
            val = _coefs[1] + val * x;
            val = _coefs[0] + val * x;
            return val;
        }

        /// <summary>
        /// The fitted curve's derivative at x = 0.
        /// </summary>
        public double Slope
        {
            get 
            {
                return _coefs[1];
            }
        }

        public void AddR2(double x, double y)
        {
            double diff = ComputeY(x) - y;
            _sumErrorsSquared += diff * diff;
            diff = y - _sumY;
            _sumMeanSquared += diff * diff;
        }

        public void ComputeR2()
        {
            // A total sum of squares below 1e-6 reports R2 as 0 rather than dividing by it.
            if (Math.Abs(_sumMeanSquared) < 1.0e-6)
            {
                R2 = 0.0;
            }
            else
            {
                R2 = 1.0 - (_sumErrorsSquared / _sumMeanSquared);
            }

            // For example, 5 points with a residual sum of 2 and a total of 10 give R2 = 0.8 and
            // Variance = 2 / 3.
            if (_index <= 2)
            {
                Variance = 0.0;
            }
            else
            {
                Variance = _sumErrorsSquared / (_index - 2);
            }
        }

        public double R2 { get; private set; }

        public double Variance { get; private set; }

        public double GetCoeficient(int index)
        {
            return _coefs[index];
        }
    }
}
