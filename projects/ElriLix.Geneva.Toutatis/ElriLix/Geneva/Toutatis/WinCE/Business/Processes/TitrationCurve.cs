using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.MathExtension;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Class managing the Titration Curve object.
    /// </summary>
    internal class TitrationCurve
    {
        /// <summary>
        /// Index of the volume column.
        /// </summary>
        public const int IdxVolume = 0;

        /// <summary>
        /// Index of the ordinate column.
        /// </summary>
        public const int IdxOrdinate = 1;

        /// <summary>
        /// Index of the potential column.
        /// </summary>
        public const int IdxPotential = 2;

        /// <summary>
        /// Index of the temperature column.
        /// </summary>
        public const int IdxTemperature = 3;

        /// <summary>
        /// Index of the time column.
        /// </summary>
        public const int IdxTime = 4;

        /// <summary>
        /// Index of the speed column.
        /// </summary>
        public const int IdxSpeed = 5;

        /// <summary>
        /// Index of the angle column.
        /// </summary>
        public const int IdxAngle = 6;

        /// <summary>
        /// Upper bound of the column index in the curve matrix.
        /// </summary>
        private const int ColBound = IdxAngle;

        /// <summary>
        /// Initializes a new instance of the <see cref="TitrationCurve" /> class.
        /// </summary>
        public TitrationCurve()
        {
            Curve = new Curve();
        }

        /// <summary>
        /// Initializes the class.
        /// </summary>
        /// <param name="derivativeFilter">The derivative filter.</param>
        public void Initialize(int derivativeFilter)
        {
            // Reset the matrix.
            Curve.Resize(-1, ColBound);

            // Set the interpolation base.
            InterpolationBaseType = SplineBase.BaseTypes.BSpline_1;
            InterpolationBaseWCoef = 1;
            Curve.Base.BaseType = InterpolationBaseType;
            Curve.Base.W_Coef = InterpolationBaseWCoef;
            Curve.Base.X_Offset = 0;
            InterpolationBaseOffset = Curve.Base.Xmax;

            // Set the derivation base.
            DerivationBaseType = SplineBase.BaseTypes.Tgtes_3;
            Curve.Base.BaseType = DerivationBaseType;
            DerivationBaseWCoef = Curve.Base.PointsToWCoef(derivativeFilter);
            Curve.Base.W_Coef = DerivationBaseWCoef;
            Curve.Base.X_Offset = 0;
            DerivationBaseOffset = Curve.Base.Xmax;
        }

        /// <summary>
        /// Adds the point to the matrix.
        /// </summary>
        /// <param name="point">The point.</param>
        public void AddPoint(CurvePoint point)
        {
            if (point == null)
            {
                return;
            }

            // Add new point to the matrix.
            int newLine = Curve.Line_New();
            Curve.SetArray(newLine, IdxVolume, point.Volume);
            Curve.SetArray(newLine, IdxOrdinate, point.Ordinate);
            Curve.SetArray(newLine, IdxPotential, point.Potential);
            Curve.SetArray(newLine, IdxTemperature, point.Temperature);
            Curve.SetArray(newLine, IdxTime, point.Time);
            Curve.SetArray(newLine, IdxSpeed, point.Speed);
            Curve.SetArray(newLine, IdxAngle, double.NaN);
        }

        /// <summary>
        /// Gets the titration curve.
        /// </summary>
        /// <value>The titration curve.</value>
        public Curve Curve { get; private set; }

        /// <summary>
        /// Gets or sets the interpolation base type.
        /// </summary>
        /// <value>The interpolation base type.</value>
        public SplineBase.BaseTypes InterpolationBaseType { get; set; }

        /// <summary>
        /// Gets or sets the interpolation base W_Coef.
        /// </summary>
        /// <value>The interpolation base W_ coef.</value>
        public double InterpolationBaseWCoef { get; set; }

        /// <summary>
        /// The interpolation base x offset.
        /// </summary>
        /// <value>The interpolationbase x offset.</value>
        public double InterpolationBaseOffset { get; set; }

        /// <summary>
        /// Gets or sets the derivation base type.
        /// </summary>
        /// <value>The derivation base type.</value>
        public SplineBase.BaseTypes DerivationBaseType { get; set; }

        /// <summary>
        /// Gets or sets the derivation base W_Coef.
        /// </summary>
        /// <value>The derivation base W_ coef.</value>
        public double DerivationBaseWCoef { get; set; }

        /// <summary>
        /// The derivation base x offset.
        /// </summary>
        /// <value>The derivationbase x offset.</value>
        public double DerivationBaseOffset { get; set; }
    }
}
