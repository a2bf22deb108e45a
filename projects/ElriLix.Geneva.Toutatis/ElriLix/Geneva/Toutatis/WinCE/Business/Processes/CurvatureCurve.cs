/*
 * Builds, point by point, a second curve of volume against curvature from a titration's sampled
 * curve. AddPoint is called as samples arrive, and the first sample triggers Init. Init sets the
 * sampled curve's spline base from BaseType and BaseExpense and takes the X and Y ranges as
 * scales, so those properties must be set before the first sample. Later calls process one point
 * each, held back by the base's Xmax in points, and a call with endFlag processes all remaining
 * points.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class VolumeUpdatedEventArgs : EventArgs
    {
        public VolumeUpdatedEventArgs(double volume)
        {
            Volume = volume;
        }

        public double Volume { get; private set; }
    }

    public class CurvePointAddedEventArgs : EventArgs
    {
        public CurvePointAddedEventArgs(double time)
        {
            Time = time;
        }

        public double Time { get; private set; }
    }

    internal class CurvatureCurve
    {
        public const int IdxVolume = 0;
        public const int IdxCurvature = 1;

        private const int CBound = 1;
        private double _baseWCoef;
        private double _baseOffset;

        private double _xScale;
        private double _yScale;

        private int _lastProcessedIdx;
        private bool _isTerminated;

        private readonly TitrationDebugger _titrationDebugger;

        public CurvatureCurve(TitrationDebugger titrationDebugger)
        {
            _titrationDebugger = titrationDebugger;

            Curve = new Curve();
            Reset();
            BaseType = SplineBase.BaseTypes.Tgtes_3;
            BaseExpense = 24;
            EQPCurvatureSign = 1;
        }

        public Curve Curve { get; private set; }

        public SplineBase.BaseTypes BaseType { private get; set; }

        public double BaseExpense { private get; set; }

        public double Xmin { private get; set; }

        public double Xmax { private get; set; }

        public double Ymin { private get; set; }

        public double Ymax { private get; set; }

        public double EQPCurvatureSign { private get; set; }

        public int AddPoint(SampledCurve sampledCurve, bool endFlag)
        {
            int n = sampledCurve.Curve.LineBound;
            // This is the first value of the sampled curves.
            if (n == 0)
            {
                Init(sampledCurve);

                _lastProcessedIdx = -1;
                _isTerminated = false;
            }

            if (_isTerminated)
            {
                if (endFlag)
                    return 0;
            }

            // BaseType and the coefficient from Init are applied again on each call before
            // curvatures are computed.
            sampledCurve.Curve.Base.BaseType = BaseType;
            sampledCurve.Curve.Base.W_Coef = _baseWCoef;

            // Floors n minus the offset. With n = 3 and an offset of 4.5, the cast gives -1,
            // larger than -1.5, so nmax becomes -2 and nothing is processed yet; with n = 10 it
            // gives 5.
            int nmax = (int)(n - _baseOffset);
            if (nmax > n - _baseOffset)
                --nmax;
            if (endFlag)
                nmax = n;
            if (nmax < 0)
                return 0;

            int i = _lastProcessedIdx + 1;
            if (i > nmax)
                return 0;

            // Without endFlag at most the next point is processed, even when several are due;
            // endFlag processes up to n.
            int iMax = endFlag ? n : i;

            int c = 0;
            for (int j = i; j <= iMax; ++j)
            {
                double volume = sampledCurve.Curve.GetArray(j, 0);
                double curv = 0;
                sampledCurve.Curve.Point_ItoCurvature(IdxVolume, IdxCurvature, _xScale, _yScale, j, ref curv);

                // Arsinh keeps the sign and compresses large curvatures; EQPCurvatureSign, 1 by
                // default, can flip the sign.
                curv = EQPCurvatureSign * TitrationTools.Arsinh(curv);

                int line = Curve.Line_New();
                Curve.SetArray(line, IdxVolume, volume);
                Curve.SetArray(line, IdxCurvature, curv);

                ++c;

                _lastProcessedIdx = j;
            }
            // Once an end call has reached n, later end calls return 0 at once.
            _isTerminated = endFlag && _lastProcessedIdx == n;

            return c;
        }

        private void Reset()
        {
            Curve.Resize(-1, CBound);
        }

        private void Init(SampledCurve sampledCurve)
        {
            Reset();

            sampledCurve.Curve.Base.BaseType = BaseType;
            _baseWCoef = sampledCurve.Curve.Base.PointsToWCoef(BaseExpense);
            sampledCurve.Curve.Base.W_Coef = _baseWCoef;
            sampledCurve.Curve.Base.X_Offset = 0;
            _baseOffset = sampledCurve.Curve.Base.Xmax;

            _xScale = Xmax - Xmin;
            _yScale = Ymax - Ymin;
        }
    }
}
