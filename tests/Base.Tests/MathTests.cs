/*
 * Checks the Matrix and Curve numeric routines on data with known answers: polynomial and
 * straight-line least-squares fits, the derivative and value lookup of a curve, and an exponential
 * fit of a clean decaying series.
 */
using ElriLix.Geneva.Common.MathExtension;
using Xunit;

namespace Base.Tests
{
    public class MathTests
    {
        /// <summary>
        /// Builds a two-column matrix of (x, y) rows from pairs; the sizes given to Matrix here and
        /// below are used as last row and column indexes, so six pairs give Matrix(5, 1) and the
        /// loops run to that bound inclusive.
        /// </summary>
        private static Matrix Points(params double[] xy)
        {
            var m = new Matrix(xy.Length / 2 - 1, 1);
            for (int i = 0; i < xy.Length / 2; i++)
            {
                m.Array[i, 0] = xy[2 * i];
                m.Array[i, 1] = xy[2 * i + 1];
            }
            return m;
        }

        [Fact]
        public void LeastSquaresFitsRecoverPolynomialsAndTheirCorrelation()
        {
            // y = 1 + 2x + 3x^2
            var parabola = Points(-2, 9, -1, 2, 0, 1, 1, 6, 2, 17, 3, 34);
            Matrix coefs = null;
            double r2 = 0;
            // The six points lie exactly on the parabola (x = 3 gives 1 + 6 + 27 = 34), so the fit
            // must give 1, 2, 3 in rows 0 to 2 and an r2 of 1.
            Assert.True(parabola.FitPara(ref coefs, 0, 1, ref r2));
            Assert.Equal(1, coefs.Array[0, 0], 6);
            Assert.Equal(2, coefs.Array[1, 0], 6);
            Assert.Equal(3, coefs.Array[2, 0], 6);
            Assert.Equal(1, r2, 6);
            Assert.Equal(34, coefs.CalcPoly(3), 6);

            // A line through noisy points: the fit passes between them.
            var line = Points(0, 0.1, 1, 0.9, 2, 2.1, 3, 2.9);
            Assert.True(line.FitLine(ref coefs, 0, 1));
            // Mean x and mean y are both 1.5, the sum of cross products is 4.8 and of squared x
            // deviations 5, so the slope in row 1 is 0.96 and the intercept 0.06.
            Assert.Equal(0.96, coefs.Array[1, 0], 6);
            // A single point cannot determine a line, and FitLine is expected to report false for
            // it.
            Assert.False(Points(1, 1).FitLine(ref coefs, 0, 1));
        }

        [Fact]
        public void CurveDerivativeOfALineIsItsSlopeAndResizeKeepsValues()
        {
            var curve = new Curve();
            // Five rows, x from 0 to 2 in steps of 0.5 and y = 3x + 1, so the derivative is 3
            // everywhere.
            curve.Resize(4, 1);
            for (int i = 0; i <= 4; i++)
            {
                curve.Array[i, 0] = i * 0.5;
                curve.Array[i, 1] = 3 * i * 0.5 + 1;
            }

            // The derivative goes into column 2, which widens the curve to ColBound 2; column 1 is
            // checked after to show the widening kept the old values.
            Assert.True(curve.Curve_Deriv_Pts(0, 1, 2));
            Assert.Equal(2, curve.ColBound);
            for (int i = 0; i <= 4; i++)
            {
                Assert.Equal(3, curve.Array[i, 2], 6);
                Assert.Equal(3 * i * 0.5 + 1, curve.Array[i, 1], 6);
            }
        }

        [Fact]
        public void CurveValueToIndexTellsWhetherTheValueWasLocated()
        {
            var curve = new Curve();
            curve.Resize(4, 1);
            for (int i = 0; i <= 4; i++)
            {
                curve.Array[i, 0] = i;
                curve.Array[i, 1] = 10 * i;
            }

            double index = 0, value = 0;
            // 2.5 falls halfway between rows 2 and 3 of column 0, which hold 2 and 3, so the index
            // found is 2.5.
            Assert.True(curve.Point_VtoI(0, 2.5, ref index, ref value));
            Assert.Equal(2.5, index, 2);

            // Beyond the column: no index, not index 0 as if it were the one found.
            Assert.False(curve.Point_VtoI(0, 5, ref index, ref value));
        }

        [Fact]
        public void ExponentialBestFitFindsTheDecayOfCleanData()
        {
            // Twenty rows, x from 0 to 4.75 in steps of 0.25 and y = 2 + 5e^(-0.8x) exactly, so
            // the three coefficients should come back as 2, 5 and -0.8.
            var m = new Matrix(19, 1);
            for (int i = 0; i < 20; i++)
            {
                m.Array[i, 0] = i * 0.25;
                m.Array[i, 1] = 2 + 5 * System.Math.Exp(-0.8 * i * 0.25);
            }

            Assert.True(m.Exp_BestFit(0, 19, 0, 1));
            Assert.Equal(2, m.Exp_a0, 2);
            Assert.Equal(5, m.Exp_a1, 2);
            Assert.Equal(-0.8, m.Exp_a2, 2);
            // Exp_Fit with 0, 1 as its first two arguments is expected to report false, where
            // Exp_BestFit with 0, 19 succeeded.
            Assert.False(m.Exp_Fit(0, 1, 0, 1));
        }
    }
}
