using System;

namespace ElriLix.Geneva.Common.MathExtension
{
    /// <summary>
    /// Part of <see cref="Matrix"/>: sizing, copies of line ranges, noise, polynomial and exponential fits.
    /// </summary>
    public partial class Matrix
    {
        /// <summary>
        /// Changes the bounds of the matrix, keeping the values that stand inside both the old and the new bounds
        /// (new cells are zero).
        /// </summary>
        /// <param name="LBnd">New upper bound of the lines (-1: no line).</param>
        /// <param name="CBnd">New upper bound of the columns (-1: no column).</param>
        public void Resize(int LBnd, int CBnd)
        {
            LBnd = Math.Max(LBnd, -1);
            CBnd = Math.Max(CBnd, -1);
            var newArray = new double[LBnd + 1, CBnd + 1];
            for (int ILine = 0; ILine <= Math.Min(LBnd, _LineBound); ILine++)
            {
                for (int ICol = 0; ICol <= Math.Min(CBnd, _ColBound); ICol++)
                {
                    newArray[ILine, ICol] = _Array[ILine, ICol];
                }
            }
            _LineBound = LBnd;
            _ColBound = CBnd;
            _Array = newArray;
        }

        /// <summary>
        /// Gets the value at line I, column J (0 outside the bounds).
        /// </summary>
        public double GetArray(int I, int J)
        {
            return this[I, J];
        }

        /// <summary>
        /// Sets the value at line I, column J (nothing outside the bounds).
        /// </summary>
        public void SetArray(int I, int J, double Value)
        {
            this[I, J] = Value;
        }

        /// <summary>
        /// Makes this matrix a copy of the lines FirstLine to LastLine of MSrc.
        /// </summary>
        public void CopyFrom(Matrix MSrc, int FirstLine, int LastLine)
        {
            FirstLine = Math.Max(FirstLine, 0);
            LastLine = Math.Min(LastLine, MSrc.LineBound);
            Resize(LastLine - FirstLine, LastLine < FirstLine ? -1 : MSrc.ColBound);
            for (int ILine = FirstLine; ILine <= LastLine; ILine++)
            {
                for (int ICol = 0; ICol <= MSrc.ColBound; ICol++)
                {
                    _Array[ILine - FirstLine, ICol] = MSrc.Array[ILine, ICol];
                }
            }
        }

        /// <summary>
        /// Makes MDst a copy of the lines FirstLine to LastLine of this matrix.
        /// </summary>
        public void CopyTo(ref Matrix MDst, int FirstLine, int LastLine)
        {
            if (MDst == null)
            {
                MDst = new Matrix();
            }
            MDst.CopyFrom(this, FirstLine, LastLine);
        }

        /// <summary>
        /// Noise of YCol against XCol between two lines: the root mean square of the distances of each point
        /// to the line through its two neighbours.
        /// </summary>
        public double Col_Noise(int XCol, int YCol, int BegIdx, int EndIdx)
        {
            BegIdx = Math.Max(BegIdx, 0);
            EndIdx = Math.Min(EndIdx, _LineBound);
            if (IsNull || EndIdx - BegIdx < 2)
            {
                return 0;
            }
            double SumSqr = 0;
            for (int ILine = BegIdx + 1; ILine < EndIdx; ILine++)
            {
                SumSqr += Math.Pow(DistFromLine(XCol, YCol, ILine - 1, ILine, ILine + 1), 2);
            }
            return Math.Sqrt(SumSqr / (EndIdx - BegIdx - 1));
        }

        /// <summary>
        /// Least squares polynomial of YColIdx against XColIdx: ResultCoefs gets the coefficients a0..aDegree
        /// in its column 0 (see <see cref="CalcPoly"/>).
        /// </summary>
        /// <returns>False when the columns are out of bounds, the points too few or the system singular.</returns>
        public bool FitPoly(ref Matrix ResultCoefs, int XColIdx, int YColIdx, int Degree)
        {
            if (IsNull || Degree < 0 || Tools.IOutOf(XColIdx, 0, _ColBound) || Tools.IOutOf(YColIdx, 0, _ColBound) || _LineBound < Degree)
            {
                return false;
            }
            var Normal = new Matrix(Degree, Degree);
            var Second = new double[Degree + 1];
            for (int A = 0; A <= _LineBound; A++)
            {
                double X = _Array[A, XColIdx];
                double Y = _Array[A, YColIdx];
                for (int I = 0; I <= Degree; I++)
                {
                    Second[I] += Y * Math.Pow(X, I);
                    for (int J = 0; J <= Degree; J++)
                    {
                        Normal._Array[I, J] += Math.Pow(X, I + J);
                    }
                }
            }
            if (!Normal.Invert())
            {
                return false;
            }
            if (ResultCoefs == null)
            {
                ResultCoefs = new Matrix();
            }
            ResultCoefs.Resize(Degree, 0);
            for (int I = 0; I <= Degree; I++)
            {
                double Coef = 0;
                for (int J = 0; J <= Degree; J++)
                {
                    Coef += Normal._Array[I, J] * Second[J];
                }
                ResultCoefs._Array[I, 0] = Coef;
            }
            return true;
        }

        /// <summary>
        /// Line through the points I0 and I1 of YCol against XCol: Lm gets the intercept in [0, 0] and the slope in [1, 0].
        /// </summary>
        /// <returns>False when the two points have the same x.</returns>
        public bool TwoPointsLine(ref Matrix Lm, int XCol, int YCol, int I0, int I1)
        {
            double X0 = get_xArray(I0, XCol), X1 = get_xArray(I1, XCol);
            if (X0 == X1)
            {
                return false;
            }
            double Slope = (get_xArray(I1, YCol) - get_xArray(I0, YCol)) / (X1 - X0);
            Lm.Resize(1, 0);
            Lm._Array[0, 0] = get_xArray(I0, YCol) - Slope * X0;
            Lm._Array[1, 0] = Slope;
            return true;
        }

        /// <summary>
        /// Puts the points BegIdx..EndIdx of the columns XColIdx, YColIdx into MPts (column 0: x, column 1: y).
        /// </summary>
        /// <returns>False when fewer than three points are given.</returns>
        private bool Exp_GetPoints(int BegIdx, int EndIdx, int XColIdx, int YColIdx, Matrix MPts)
        {
            Exp_ClearResults();
            Exp_Cnt = 0;
            BegIdx = Math.Max(BegIdx, 0);
            EndIdx = Math.Min(EndIdx, _LineBound);
            if (IsNull || Tools.IOutOf(XColIdx, 0, _ColBound) || Tools.IOutOf(YColIdx, 0, _ColBound) || EndIdx - BegIdx < 2)
            {
                Report = "Error, not enough points";
                return false;
            }
            MPts.Resize(EndIdx - BegIdx, 1);
            for (int I = BegIdx; I <= EndIdx; I++)
            {
                MPts._Array[I - BegIdx, 0] = _Array[I, XColIdx];
                MPts._Array[I - BegIdx, 1] = _Array[I, YColIdx];
            }
            Exp_Cnt = MPts.LineBound + 1;
            return true;
        }

        /// <summary>
        /// Direct evaluation of y = a0 + a1.exp(a2.x) through the points of MPts (sorted by x), without iteration:
        /// linear least squares of y against x and the running integral of y, which gives a2, then of y against
        /// exp(a2.x), which gives a0 and a1.
        /// </summary>
        private bool Exp_Eval(Matrix MPts)
        {
            int Last = MPts.LineBound;
            var Work = new Matrix(Last, 2);
            double Integral = 0;
            for (int I = 0; I <= Last; I++)
            {
                if (I > 0)
                {
                    Integral += 0.5 * (MPts._Array[I, 1] + MPts._Array[I - 1, 1]) * (MPts._Array[I, 0] - MPts._Array[I - 1, 0]);
                }
                Work._Array[I, 0] = MPts._Array[I, 0] - MPts._Array[0, 0];
                Work._Array[I, 1] = Integral;
                Work._Array[I, 2] = MPts._Array[I, 1] - MPts._Array[0, 1];
            }
            // y - y0 = A.(x - x0) + a2.S(x): two-variable least squares without constant.
            double Sxx = 0, Sxs = 0, Sss = 0, Sxy = 0, Ssy = 0;
            for (int I = 0; I <= Last; I++)
            {
                double X = Work._Array[I, 0], S = Work._Array[I, 1], Y = Work._Array[I, 2];
                Sxx += X * X; Sxs += X * S; Sss += S * S; Sxy += X * Y; Ssy += S * Y;
            }
            double Det = Sxx * Sss - Sxs * Sxs;
            if (Det == 0)
            {
                Report = "Error, singular system";
                return false;
            }
            double a2 = (Sxx * Ssy - Sxs * Sxy) / Det;
            return Exp_LinearPart(MPts, a2);
        }

        /// <summary>
        /// Least squares fit of y = a0 + a1.exp(a2.x) through the points of MPts: Newton steps on a2 (a0 and a1
        /// follow by linear least squares) from the direct evaluation, keeping the smallest standard deviation.
        /// </summary>
        private bool Exp_Fit(Matrix MPts)
        {
            if (!Exp_Eval(MPts))
            {
                return false;
            }
            double Best = Exp_sd;
            double a2 = Exp_a2;
            double Step = Math.Max(Math.Abs(a2) * 1e-3, 1e-9);
            for (int Iter = 0; Iter < 50; Iter++)
            {
                double Sd0 = Exp_Sd(MPts, a2), SdP = Exp_Sd(MPts, a2 + Step), SdM = Exp_Sd(MPts, a2 - Step);
                double Curvature = (SdP - 2 * Sd0 + SdM) / (Step * Step);
                double Next = Curvature > 0 ? a2 - (SdP - SdM) / (2 * Step) / Curvature : (SdP < SdM ? a2 + Step : a2 - Step);
                if (double.IsNaN(Next) || Exp_Sd(MPts, Next) >= Sd0)
                {
                    break;
                }
                a2 = Next;
            }
            if (!Exp_LinearPart(MPts, a2) || Exp_sd > Best)
            {
                return Exp_Eval(MPts);
            }
            return true;
        }

        /// <summary>Standard deviation of the fit for a given a2, or +infinity when it can't be computed.</summary>
        private double Exp_Sd(Matrix MPts, double a2)
        {
            double a0 = Exp_a0, a1 = Exp_a1, Sd = Exp_sd, QF = Exp_QF, Oa2 = Exp_a2;
            double Result = Exp_LinearPart(MPts, a2) ? Exp_sd : double.PositiveInfinity;
            Exp_a0 = a0; Exp_a1 = a1; Exp_sd = Sd; Exp_QF = QF; Exp_a2 = Oa2;
            return Result;
        }

        /// <summary>
        /// Given a2, sets a0 and a1 by linear least squares of y against exp(a2.x), then the standard deviation
        /// Exp_sd and the quality factor Exp_QF (coefficient of determination).
        /// </summary>
        private bool Exp_LinearPart(Matrix MPts, double a2)
        {
            int N = MPts.LineBound + 1;
            double Se = 0, See = 0, Sy = 0, Sey = 0, Syy = 0;
            for (int I = 0; I < N; I++)
            {
                double E = Math.Exp(Math.Min(a2 * MPts._Array[I, 0], Math.Log(double.MaxValue) - 10));
                double Y = MPts._Array[I, 1];
                Se += E; See += E * E; Sy += Y; Sey += E * Y; Syy += Y * Y;
            }
            double Det = N * See - Se * Se;
            if (Det == 0 || double.IsNaN(Det) || double.IsInfinity(Det))
            {
                Report = "Error, singular system";
                return false;
            }
            Exp_a2 = a2;
            Exp_a1 = (N * Sey - Se * Sy) / Det;
            Exp_a0 = (Sy - Exp_a1 * Se) / N;
            double SumSqr = 0;
            for (int I = 0; I < N; I++)
            {
                SumSqr += Math.Pow(MPts._Array[I, 1] - Exp_Func(MPts._Array[I, 0]), 2);
            }
            double Total = Syy - Sy * Sy / N;
            Exp_sd = Math.Sqrt(SumSqr / Math.Max(N - 3, 1));
            Exp_QF = Total > 0 ? 1 - SumSqr / Total : 1;
            Exp_Cnt = N;
            Report = "No error";
            return true;
        }
    }
}
