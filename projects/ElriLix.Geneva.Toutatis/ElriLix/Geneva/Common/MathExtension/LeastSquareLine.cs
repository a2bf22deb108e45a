/*
 * Fits a straight line y = A0 + A1·x to a growing list of points by ordinary least squares and
 * reports the coefficients, their standard errors, the residual standard deviation and the
 * correlation coefficient. Points live in an N×2 array, X in column 0 and Y in column 1, which
 * AddPoint grows one row at a time and Clear empties. Fit must be called after the points are
 * added; the Fit_* values keep whatever the last successful step stored, while the mean, min and
 * max properties rescan the array on every read.
 */
using System;
using ElriLix.Geneva.Common;

namespace ElriLix.Geneva.Common.MathExtension
{
    public class LeastSquareLine
    {
        private const int XCol = 0;
        private const int YCol = 1;
        /// <summary>
        /// Starting value for the min and max scans.
        /// </summary>
        private const double MaxDouble = 1.7E+300;
        private const int ColBnd = 1;
        private double[,] _Array;
        private double _Fit_A0;
        private double _Fit_A1;
        private double _Fit_std;
        private double _Fit_stdX;
        private double _Fit_stdY;
        private double _Fit_stdA0;
        private double _Fit_stdA1;
        private double _Fit_r;


        public double[,] Points { get { return _Array; } set { _Array = value; } }
        /// <summary>
        /// A zero-row array gives GetUpperBound(0) = -1, so LineBound is -1 when empty and n - 1
        /// for n points.
        /// </summary>
        public int LineBound { get { return _Array.GetUpperBound(0); } }
        public int ColBound { get { return _Array.GetUpperBound(1); } }
        /// <summary>
        /// Only an index above LineBound is mapped to 0.
        /// </summary>
        private double PointX(int Idx) { if ((Idx > LineBound)) { return 0; } return _Array[Idx, XCol]; }
        private double PointY(int Idx) { if ((Idx > LineBound)) { return 0; } return _Array[Idx, YCol]; }

        public double MeanX
        {
            get
            {
                double dResult = 0;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = dResult + _Array[i, XCol];
                }
                return dResult / (LineBound + 1);
            }
        }
        public double MeanY
        {
            get
            {
                double dResult = 0;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = dResult + _Array[i, YCol];
                }
                return dResult / (LineBound + 1);
            }
        }

        /// <summary>
        /// Each scan returns 0 when there are no points rather than the starting value.
        /// </summary>
        public double Xmin
        {
            get
            {
                double dResult = MaxDouble;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = System.Math.Min(dResult, _Array[i, XCol]);
                }
                return dResult;
            }
        }

        public double Xmax
        {
            get
            {
                double dResult = -MaxDouble;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = System.Math.Max(dResult, _Array[i, XCol]);
                }
                return dResult;
            }
        }

        public double Ymin
        {
            get
            {
                double dResult = MaxDouble;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = System.Math.Min(dResult, _Array[i, YCol]);
                }
                return dResult;
            }
        }

        public double Ymax
        {
            get
            {
                double dResult = -MaxDouble;
                if ((LineBound < 0)) { return 0; }
                for (int i = 0; i <= LineBound; i++)
                {
                    dResult = System.Math.Max(dResult, _Array[i, YCol]);
                }
                return dResult;
            }
        }

        public double Fit_A0 { get { return _Fit_A0; } }
        public double Fit_A1 { get { return _Fit_A1; } }
        /// <summary>
        /// Inverse of the line; returns 0 when the slope is 0, since no X is then defined.
        /// </summary>
        private double Fit_X(double Y) { if ((_Fit_A1 == 0)) { return 0; } return (Y - _Fit_A0) / _Fit_A1; }
        private double Fit_Y(double X) { return _Fit_A0 + _Fit_A1 * X; }
        public double Fit_std { get { return _Fit_std; } }
        public double Fit_stdX { get { return _Fit_stdX; } }
        public double Fit_stdY { get { return _Fit_stdY; } }
        public double Fit_stdA0 { get { return _Fit_stdA0; } }
        public double Fit_stdA1 { get { return _Fit_stdA1; } }
        public double Fit_r { get { return _Fit_r; } }

        public LeastSquareLine()
        {
            _Array = new double[0, ColBnd + 1];
            Clear();
        }

        public void Dispose()
        {
        }

        public void Clear()
        {
            _Array = new double[0, ColBnd + 1];
        }

        /// <summary>
        /// Copies the rows out, reallocates with one more row, copies them back and writes the new
        /// point last; after reallocation LineBound already counts the new row, which is why the
        /// copy stops at LineBound - 1. Each call copies the whole array twice.
        /// </summary>
        public void AddPoint(double X, double Y)
        {
            double[,] dArray;
            dArray = new double[LineBound + 1, ColBnd + 1];

            if ((LineBound >= 0))
            {
                for (int i = 0; i <= LineBound; i++)
                {
                    dArray[i, XCol] = _Array[i, XCol];
                    dArray[i, YCol] = _Array[i, YCol];
                }
            }
            _Array = new double[LineBound + 1 + 1, ColBnd + 1];

            for (int i = 0; i <= LineBound - 1; i++)
            {
                _Array[i, XCol] = dArray[i, XCol];
                _Array[i, YCol] = dArray[i, YCol];
            }

            _Array[LineBound, XCol] = X;
            _Array[LineBound, YCol] = Y;
        }

        public bool Fit()
        {
            // At least two points are needed.
            if ((LineBound < 1)) { return false; }

            int i;
            double MnX, MnY, NmX, DmX, NmY, X, Y;

            MnX = MeanX;
            MnY = MeanY;

            NmX = 0;
            DmX = 0;
            NmY = 0;

            // Sums about the means: NmX = Sxy, DmX = Sxx, NmY = Syy.
            for (i = 0; i <= LineBound; i++)
            {
                X = _Array[i, XCol];
                Y = _Array[i, YCol];

                NmX = NmX + (X - MnX) * (Y - MnY);
                DmX = DmX + Math.Pow((X - MnX), 2d);
                NmY = NmY + Math.Pow((Y - MnY), 2d);
            }



            // LineBound equals n - 1, so these are sample standard deviations of X and Y; they are
            // stored even when the fit then fails.
            _Fit_stdX = Math.Pow(DmX / LineBound, 0.5);
            _Fit_stdY = Math.Pow(NmY / LineBound, 0.5);

            // All X equal gives Sxx = 0 and no slope; A0, A1, r and the error values keep their
            // earlier contents.
            if ((DmX == 0)) { return false; }
            // Example: (0,1), (1,3), (2,5) give means 1 and 3, Sxy = 4 and Sxx = 2, so A1 = 2 and
            // A0 = 1; Syy = 8 gives r = 4 / √16 = 1.
            _Fit_A1 = NmX / DmX;
            _Fit_A0 = MnY - _Fit_A1 * MnX;

            _Fit_r = NmX / Math.Pow(DmX * NmY, 0.5);

            // Two points are fitted exactly and the n - 2 divisor below would be zero, so the
            // error terms are set to 0.
            if ((LineBound == 1))
            {
                _Fit_std = 0;
                _Fit_stdA1 = 0;
                _Fit_stdA0 = 0;
            }
            else
            {
                // Syy - A1·Sxy is the residual sum of squares; dividing by n - 2 and taking the
                // root gives the residual deviation s, 0 for the example above, then stdA1 = s /
                // √Sxx and stdA0 = s·√(1/n + mean(x)² / Sxx).
                _Fit_std = (NmY - _Fit_A1 * NmX) / (LineBound - 1);
                _Fit_std = Math.Pow(_Fit_std, 0.5);
                _Fit_stdA1 = _Fit_std / Math.Pow(DmX, 0.5);
                _Fit_stdA0 = _Fit_std * Math.Pow(1d / (LineBound + 1) + Math.Pow(MnX, 2d) / DmX, 0.5);
            }

            return true;
        }

        public double GetPointY(int Idx) { return PointY(Idx); }
        public double GetFit_X(double Y) { return Fit_X(Y); }
        public double GetFit_Y(double X) { return Fit_Y(X); }

    }
}
