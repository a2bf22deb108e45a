/*
 * Estimates a probability density for one column of the inherited matrix by summing a cubic
 * B-spline kernel centred on each row's value, and can first trim outlying rows. Clean repeatedly
 * drops rows lying more than two standard deviations from the column mean, recomputing mean and
 * deviation after each pass, so it must run before GetClassCurve for trimming to affect the
 * density. GetClassCurve sizes the kernel from ClassCount and the column range (or from Xmin/Xmax
 * when Autoscale_XminXmax is false), samples an output curve and records its peak in Ymax. The
 * Base spline is shared state whose width and offset are rewritten by GetClassCurve.
 */
using System;
using Microsoft.VisualBasic;

namespace ElriLix.Geneva.Common.MathExtension
{
    public class Distrib : Matrix
    {
        private const int XCol = 0;
        private const int YCol = 1;
        private const int _CBnd = 1;
        private double _Xmin;
        private double _Xmax;
        private double _Ymax;
        /// <summary>
        /// Kernel whose W_Coef_Unsafe is set to half a class width and whose X_Offset is moved onto
        /// each sample in GetClassCurve; Dispose releases it.
        /// </summary>
        public SplineBase Base;
        /// <summary>
        /// Number of classes the X range is split into; the class width is range / ClassCount.
        /// </summary>
        public int ClassCount;
        /// <summary>
        /// When true, GetClassCurve overwrites Xmin and Xmax from the data; when false it uses the
        /// values set through the properties.
        /// </summary>
        public bool Autoscale_XminXmax;

        public double Xmin { get { return _Xmin; } set { _Xmin = value; } }
        public double Xmax { get { return _Xmax; } set { _Xmax = value; } }
        /// <summary>
        /// Ymin is always 0; Ymax holds the peak found by the last GetClassCurve call.
        /// </summary>
        public double Ymin { get { return 0; } }
        public double Ymax { get { return _Ymax; } }

        public Distrib()
        {
            Base = new SplineBase(SplineBase.BaseTypes.BSpline_3);
            ClassCount = 10;
            Autoscale_XminXmax = true;
            Base.BaseType = SplineBase.BaseTypes.BSpline_3;
        }

        public void Dispose()
        {
            Base.Dispose();
        }

        /// <summary>
        /// Suppression des points extrêmes
        /// valeurs statistiquement plus probables que 2 ecart-types
        /// </summary>
        public void Clean(int ColIdx)
        {
            int LnDel, LnKept;
            Curve Crv;
            int LnIdx, ColIdy, i;

            // 2014.07.16 in 95% the centile is 2
            const double MaxCentile = 2;

            if ((Tools.IOutOf(ColIdx, XCol, ColBound)))
            {
                return;
            }

            Crv = new Curve();

            int aCleaned = 0;
          
            // Each pass copies the kept rows into Crv and swaps them in, stopping after a pass
            // removes nothing. Example: mean 10 and deviation 3 keep values in 4..16; dropping
            // outliers shrinks the deviation, so a later pass may drop more rows.
            do
            {
                double mx = this.Col_Mean(ColIdx);
                double sdv = this.Col_StdDev(ColIdx);
                double v, vMin, vMax;

                vMin = mx - MaxCentile * sdv;
                vMax = mx + MaxCentile * sdv;

                Crv.Resize(0, ColBound);

                LnKept = 0;
                LnDel = 0;

                for (i = 0; i <= LineBound; i++)
                {

                    v = this.Array[i, ColIdx];

                    if ((v >= vMin & v <= vMax))
                    {
                        // Crv starts with one row from Resize(0, ...), so the first kept row fills
                        // it and only later rows append a new line.
                        if (LnKept > 0)
                        {
                            Crv.Line_New();
                        }
                        ColIdy = Crv.LineBound;
                        for (LnIdx = 0; LnIdx <= ColBound; LnIdx++)
                        {
                            Crv.Array[ColIdy, LnIdx] = this.Array[i, LnIdx];
                        }
                        LnKept = LnKept + 1;
                    }
                    else
                    {
                        LnDel = LnDel + 1;
                    }
                }

                aCleaned = aCleaned + LnDel;
                this.Array = Crv.Array;
            }
            while (LnDel > 0);
            Crv.Dispose();
        }

        /// <summary>
        /// Estimation de la densité de probabilités
        /// </summary>
        public bool GetClassCurve(int ColIdx, int OutBound, ref Curve CrvOut)
        {

            double dX, W;
            double X, Y;
            int i, j, p1, p2;
            double Vmin, Vmax;

            if (LineBound < 0)
            {
                return false;
            }
            if (ColBound < 0)
            {
                return false;
            }
            if ((Tools.IOutOf(ColIdx, XCol, ColBound)))
            {
                return false;
            }

            W = 0;
            Vmin = GetCol_MinVal(ColIdx);
            Vmax = GetCol_MaxVal(ColIdx);

            // Example: values 0..10 with ClassCount 10 give W = 1 and a kernel width coefficient
            // of 0.5; Xmin and Xmax are then widened by the kernel's own extent at offset 0.
            if (Autoscale_XminXmax)
            {
                W = (Vmax - Vmin) / ClassCount;
                Base.W_Coef_Unsafe = W / 2;
                Base.X_Offset = 0;


                _Xmin = Vmin + Base.Xmin;
                _Xmax = Vmax + Base.Xmax;

            }
            else
            {
                W = (_Xmax - _Xmin) / ClassCount;
                Base.W_Coef_Unsafe = W / 2;
            }

            // OutBound intervals give OutBound + 1 evenly spaced samples from Xmin to Xmax, each
            // starting at Y = 0.
            dX = (_Xmax - _Xmin) / OutBound;

            CrvOut.Resize(OutBound, 1);
            X = _Xmin;
            for (i = 0; i <= OutBound; i++)
            {
                CrvOut.Array[i, XCol] = X;
                CrvOut.Array[i, YCol] = 0;
                X = X + dX;
            }

            //Calcul des points d'influences
            // et accroissement de densité
            for (i = 0; i <= LineBound; i++)
            {

                // With the kernel centred on the value, p1 and p2 turn its support into the first
                // and last output indices it can reach (Conversion.Int floors), clamped to
                // 0..OutBound, so only those samples are evaluated and accumulated.
                Base.X_Offset = this.Array[i, ColIdx];
                p1 = (int)(System.Math.Round(Conversion.Int((Base.Xmin - _Xmin) / dX) + 1));


                if (p1 < 0)
                {
                    p1 = 0;
                }
                p2 = (int)(System.Math.Round(Conversion.Int((_Xmax - Base.Xmax) / dX)));
                p2 = OutBound - p2 - 1;
                if (p2 > OutBound)
                {
                    p2 = OutBound;
                }

                for (j = p1; j <= p2; j++)
                {
                    X = CrvOut.Array[j, XCol];
                    Y = Base.GetY(X);
                    CrvOut.Array[j, YCol] = CrvOut.Array[j, YCol] + Y;
                }
            }


            // Y values are raw kernel sums, not normalised to unit area; Ymax records their peak.
            _Ymax = CrvOut.GetCol_MaxVal(YCol);

            return true;
        }

    }
}
