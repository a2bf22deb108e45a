/*
 * Treats the inherited curve as a template placed on the plot through an affine map, X' = W_Coef·x
 * + X_Offset and Y' = H_Coef·y + Y_Offset, and scores how well it matches another curve. ItoX/ItoY
 * and XtoY/YtoX go between raw and mapped coordinates, and the bounds properties report the mapped
 * extent. Point_Correlate pairs each template point with the other curve's Y at the same mapped X,
 * fits a line through those pairs and multiplies together the scores selected in Compare.
 * Curve_Correlate slides the template along the other curve by moving X_Offset to each of its X
 * values and stores one score per row.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace ElriLix.Geneva.Common.MathExtension
{
    public class Gauge : Curve
    {

        /// <summary>
        /// Flags that can be combined in Compare; each set flag multiplies its score into the
        /// result, and with none set Point_Correlate returns 1.
        /// </summary>
        public enum Modes
        {
            r2 = 0x1,
            Slope = 0x2,
            Integral = 0x4
        }

        public Modes Compare;
        public int XCol;
        public int YCol;
        /// <summary>
        /// Offsets and scale factors of the affine map; a W_Coef or H_Coef of zero makes the
        /// inverse lookups return 0.
        /// </summary>
        public double X_Offset;
        public double W_Coef;
        public double Y_Offset;
        public double H_Coef;

        /// <summary>
        /// Both min and max are computed because a negative W_Coef reverses the order of the mapped
        /// ends.
        /// </summary>
        public double Xmin
        {
            get
            {
                double v1, v2;

                v1 = W_Coef * GetCol_MinVal(XCol) + X_Offset;
                v2 = W_Coef * GetCol_MaxVal(XCol) + X_Offset;
                return System.Math.Min(v1, v2);
            }
        }

        public double Xmax
        {
            get
            {
                double v1, v2;

                v1 = W_Coef * GetCol_MinVal(XCol) + X_Offset;
                v2 = W_Coef * GetCol_MaxVal(XCol) + X_Offset;
                return System.Math.Max(v1, v2);
            }
        }

        /// <summary>
        /// Same as Xmin/Xmax, applied to the Y column with H_Coef and Y_Offset.
        /// </summary>
        public double Ymin
        {
            get
            {
                double v1, v2;

                v1 = H_Coef * GetCol_MinVal(YCol) + Y_Offset;
                v2 = H_Coef * GetCol_MaxVal(YCol) + Y_Offset;
                return System.Math.Min(v1, v2);
            }
        }

        public double Ymax
        {
            get
            {
                double v1, v2;

                v1 = H_Coef * GetCol_MinVal(YCol) + Y_Offset;
                v2 = H_Coef * GetCol_MaxVal(YCol) + Y_Offset;
                return System.Math.Max(v1, v2);
            }
        }

        public Gauge()
        {
            Compare = Modes.r2;
            XCol = 0;
            YCol = 1;
            X_Offset = 0;
            W_Coef = 1;
            Y_Offset = 0;
            H_Coef = 1;
        }

        public double ItoX(int I)
        {
            return GetxArray(I, XCol) * W_Coef + X_Offset;
        }

        public double ItoY(int I)
        {
            return GetxArray(I, YCol) * H_Coef + Y_Offset;
        }

        /// <summary>
        /// Undoes the X map, interpolates on the raw curve through Point_XtoY and maps the result
        /// to Y. Returns 0 when W_Coef is 0 or the lookup fails, which cannot be told apart from a
        /// real 0. Example: W_Coef 2, X_Offset 1 and X 5 look up raw x 2.
        /// </summary>
        public double XtoY(double X)
        {
            bool Rst;
            double dResult;
            double dX;

            dResult = 0d;
            if ((W_Coef == 0))
            {
                return 0;
            }

            dX = (X - X_Offset) / W_Coef;
            Rst = Point_XtoY(XCol, YCol, dX, ref dResult);
            if ((Rst == false))
            {
                return 0;
            }
            else
            {
                return H_Coef * dResult + Y_Offset;
            }
        }

        /// <summary>
        /// Mirror of XtoY: undoes the Y map, looks up raw X through Point_YtoX and maps it back,
        /// returning 0 when H_Coef is 0 or the lookup fails.
        /// </summary>
        public double YtoX(double Y)
        {
            bool Rst;
            double dResult;
            double dY;

            dResult = 0d;
            if ((H_Coef == 0))
            {
                return 0;
            }

            dY = (Y - Y_Offset) / H_Coef;

            Rst = Point_YtoX(XCol, YCol, dY, ref dResult);
            if ((Rst == false))
            {
                return 0;
            }
            else
            {
                return W_Coef * dResult + X_Offset;
            }
        }

        /// <summary>
        /// Overload that supplies and then disposes the temporary pair curve and coefficient
        /// matrix.
        /// </summary>
        public bool Point_Correlate(Curve Crv, int CrvXCol, int CrvYCol, ref double Result)
        {
            bool Rst;
            Curve CuYcYg;
            Matrix mCoefs;

            CuYcYg = new Curve();
            mCoefs = new Matrix();
            Rst = Point_Correlate(Crv, CrvXCol, CrvYCol, ref Result, ref CuYcYg, ref mCoefs);
            CuYcYg.Dispose();
            mCoefs.Dispose();
            return Rst;
        }

        public bool Point_Correlate(Curve Crv, int CrvXCol, int CrvYCol, ref double Result, ref Curve cYcYg, ref Matrix mCoefs)
        {
            // These local constants shadow the XCol/YCol fields: they name the columns of cYcYg,
            // and the ColBound check below only requires this curve to have at least two columns.
            const int XCol = 0;
            const int YCol = 1;
            double yInter = 0, xInter;
            double h;

            Result = 0;

            if ((Tools.IOutOf(CrvXCol, XCol, Crv.ColBound)))
            {
                return false;
            }
            if ((Tools.IOutOf(CrvYCol, XCol, Crv.ColBound)))
            {
                return false;
            }

            if ((ColBound < YCol))
            {
                return false;
            }

            if ((W_Coef == 0))
            {
                return false;
            }

            double CoefDet = 0;
            bool BoolRst;

            // --------- Attribution of tab to fit
            cYcYg.Resize(LineBound, YCol);

            // Column 0 gets the other curve's Y at each mapped template X and column 1 the mapped
            // template Y, so a perfect match lies on the line y = x.
            for (int i = 0; (i <= LineBound); i++)
            {
                h = ItoY(i);
                cYcYg.Array[i, YCol] = h;
                xInter = ItoX(i);
                Crv.Point_XtoY(CrvXCol, CrvYCol, xInter, ref yInter);
                cYcYg.Array[i, XCol] = yInter;
            }

            // FitLine fills mCoefs with the line coefficients, read as intercept (row 0) and slope
            // (row 1) by the scoring helpers, and CoefDet, which the r2 mode uses directly.
            BoolRst = cYcYg.FitLine(ref mCoefs, XCol, YCol, ref CoefDet);
            if ((BoolRst == false))
            {
                return false;
            }

            // Result starts at 1 and is multiplied by each selected score.
            Result = 1;

            if ((Compare & Modes.r2) == Modes.r2)
            {
                Result = Result * CoefDet;
            }
            if ((Compare & Modes.Slope) == Modes.Slope)
            {
                Result = Result * CorrelSlope(mCoefs);
            }
            if ((Compare & Modes.Integral) == Modes.Integral)
            {
                Result = Result * CorrelIntegral(mCoefs, cYcYg);
            }

            return true;
        }

        public bool Curve_Correlate(int CrvXCol, int CrvYCol, int CrvRCol, ref Curve Crv)
        {
            const int XCol = 0;
            const int YCol = 1;
            bool Rst;
            double V = 0;

            if ((Tools.IOutOf(CrvXCol, XCol, Crv.ColBound)))
            {
                return false;
            }
            if ((Tools.IOutOf(CrvYCol, XCol, Crv.ColBound)))
            {
                return false;
            }

            if ((ColBound < YCol))
            {
                return false;
            }

            if ((W_Coef == 0))
            {
                return false;
            }

            // The result column may lie beyond Crv's columns, so Crv is resized to reach it before
            // any write.
            if ((CrvRCol > Crv.ColBound))
            {
                Crv.Resize(Crv.LineBound, CrvRCol);
            }

            // X_Offset is a field that Point_Correlate reads, so it is moved per row and restored
            // on both exits, including the failure path.
            double SavedOffset = X_Offset;
            for (int i = 0; (i <= Crv.LineBound); i++)
            {
                X_Offset = Crv.Array[i, CrvXCol];
                Rst = Point_Correlate(Crv, CrvXCol, CrvYCol, ref V);
                if ((Rst == false))
                {
                    X_Offset = SavedOffset;
                    return false;
                }
                Crv.Array[i, CrvRCol] = V;
            }

            X_Offset = SavedOffset;
            return true;
        }


        /// <summary>
        /// Scores how far the fitted slope is from 1: over a unit step in x the line rises by B, so
        /// the result is 1 / (1 + |B - 1|). Example: B = 1 gives 1, B = 3 gives 1/3, B = 0.5 gives
        /// about 0.67.
        /// </summary>
        private double CorrelSlope(Matrix mCoefs)
        {
            double B, A;
            double dYMesure, dYcecart;
            double dResult = 0;

            A = mCoefs.Array[0, 0];
            B = mCoefs.Array[1, 0];

            const double xdb1 = 0;
            const double xdb2 = 1;
            dYcecart = (xdb2 - xdb1);

            double v1 = A + B * xdb1;
            double v2 = A + B * xdb2;
            dYMesure = v2 - v1;

            dYcecart = dYMesure - dYcecart;
            dResult = System.Math.Abs(dYcecart);

            dResult = 1/(1 + dResult );

            return dResult;
        }

        /// <summary>
        /// Compares the area between the pairs and their fitted line with half the bounding box of
        /// the pairs, then maps the ratio to 1 / (1 + min(1, ratio)), a value between 0.5 and 1.
        /// </summary>
        private double CorrelIntegral(Matrix mCoefs, Curve cYcYg)
        {
            double A, B;
            double dSf;
            double deltaunit;
            double dY1, dX1;
            double dY2, dX2;
            double dResult;
            int i;
            int XCb;
            Matrix mYcYg;
            string s;

            dResult = 0;
            mYcYg = new Matrix();
            const int XCol = 0;
            const int YCol = 1;

            A = mCoefs.Array[0, 0];
            B = mCoefs.Array[1, 0];

            XCb = cYcYg.LineBound;
            mYcYg.Resize(XCb, YCol);
            // Residuals: each pair's Y minus the fitted line at its X.
            for (i = 0; (i <= XCb); i++)
            {
                dX1 = cYcYg.Array[i, XCol];
                dY1 = cYcYg.Array[i, YCol];
                dY1 = dY1 - (A + B * dX1);
                mYcYg.Array[i, XCol] = dX1;
                mYcYg.Array[i, YCol] = dY1;
            }
            s = Conversions.ToString(mYcYg.StringConvert);
            dSf = 0;
            dX1 = mYcYg.Array[0, XCol];
            dY1 = mYcYg.Array[0, YCol];
            // Trapezoid rule on the residuals; each segment's area is made absolute, so separate
            // segments cannot cancel, though a sign change inside one segment still partly
            // cancels.
            for (i = 1; (i <= XCb); i++)
            {
                dX2 = mYcYg.Array[i, XCol];
                dY2 = mYcYg.Array[i, YCol];
                deltaunit = (dX2 - dX1) * ((dY2 + dY1) / 2);  
                deltaunit = System.Math.Abs(deltaunit);
                dSf = dSf + deltaunit;
                dX1 = dX2;
                dY1 = dY2;
            }

            double x2, x1, y1, y2;

            x2 = cYcYg.GetCol_MaxVal(XCol);
            x1 = cYcYg.GetCol_MinVal(XCol);
            y1 = cYcYg.GetCol_MinVal(YCol);
            y2 = cYcYg.GetCol_MaxVal(YCol);


            //Aire du rectangle
            dResult = (x2 - x1) * (y2 - y1) / 2;
            dResult = System.Math.Abs(dResult);
            dResult = dSf / dResult;
            // Capping the ratio at 1 keeps the score at or above 0.5. Example: ratio 0 gives 1,
            // ratio 0.25 gives 0.8, any ratio of 1 or more gives 0.5.
            dResult = System.Math.Min(1, dResult);
            dResult = 1/ (1 + dResult );

            mYcYg.Dispose();

            return dResult;
        }

    }
}
