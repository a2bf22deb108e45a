/*
 * Holds a Curve whose spline base is configured by Initialize, and exposes the chosen base type,
 * weight coefficient and resulting base offset.
 */
using ElriLix.Geneva.Common.MathExtension;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class FirstDerivativeCurve
    {
        public const int IdxVolume = 0;
        public const int IdxOrdinate = 1;
        private const int ColBound = 1;

        public FirstDerivativeCurve()
        {
            Curve = new Curve();
        }

        public void Initialize()
        {
            Curve.Resize(-1, 1);

            BaseType = SplineBase.BaseTypes.Gauss_3;
            BaseWCoef = 1.0;

            Curve.Base.BaseType = BaseType;
            Curve.Base.W_Coef = BaseWCoef;
            Curve.Base.X_Offset = 0.0;
            // This is read after the base type, weight and zero offset are set, so it reflects the
            // Gauss_3 base; before Initialize runs it stays 0.
            BaseOffset = Curve.Base.Xmax;
        }

        public Curve Curve { get; private set; }

        public SplineBase.BaseTypes BaseType { get; private set; }

        public double BaseWCoef { get; private set; }

        public double BaseOffset { get; private set; }
    }
}
