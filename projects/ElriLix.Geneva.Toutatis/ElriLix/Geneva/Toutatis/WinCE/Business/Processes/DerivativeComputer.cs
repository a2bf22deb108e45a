/*
 * Computes the drift of a titration signal, meaning its derivative over time, from a sliding
 * window of recent points held in a Curve with a Gauss_3 spline basis. Reset has to run before the
 * first AddPoint: it sizes the window from the basis span and sets the row where new points are
 * written and the index where the derivative is evaluated. Each AddPoint rolls the window, writes
 * time in seconds and minutes plus the ordinate into the LineBound row, and returns whether a
 * derivative was computed. Until the window has filled, the point's Drift is NaN and AddPoint
 * returns false.
 */
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class DerivativeComputer
    {
        #region Private attributes
        private const int ColumnSeconds = 0;
        private const int ColumnMinutes = 1;

        private const int ColumnOrdinate = 2;
        private const int ColumnDerivative = 3;
        private const int NumberOfColums = 3;


        /// <summary>
        /// Xmax of the basis, read after the basis is configured; the derivative is evaluated this
        /// far behind the newest row.
        /// </summary>
        private double _basisIndexOffset;
        private readonly Curve _derivativeCurve;
        private int _pointCount;
        /// <summary>
        /// Row index where each new point is written, equal to the curve's LineBound after
        /// resizing.
        /// </summary>
        private int _storage;
        private double _derivateIndex;
        #endregion

        #region Constructor
        public DerivativeComputer()
        {
            _derivativeCurve = new Curve();
        }
        #endregion

        #region Methods

        public void Reset()
        {
            _derivativeCurve.Reset();
            _derivativeCurve.Base.BaseType = SplineBase.BaseTypes.Gauss_3;
            _derivativeCurve.Base.W_Coef = 2.0;
            _derivativeCurve.Base.X_Offset = 0.0;

            // Must be read after BaseType, W_Coef and X_Offset are set, because Xmax depends on
            // that configuration.
            _basisIndexOffset = _derivativeCurve.Base.Xmax;

            var lower = 0;
            var upper = 0;
            _derivativeCurve.Base.iX_Expense(ref lower, ref upper);

            var rows = upper - lower;
            _derivativeCurve.Resize(rows, NumberOfColums);

            _pointCount = 0;
            _storage = _derivativeCurve.LineBound;
            _derivateIndex = _storage - _basisIndexOffset;
        }


        public bool AddPoint(CurvePoint point, TitrationMeasurementType measurementType)
        {
            _derivativeCurve.RollUp();
            _derivativeCurve.SetArray(_storage, ColumnSeconds, point.Time);
            _derivativeCurve.SetArray(_storage, ColumnMinutes, point.Time / 60.0);

            if (measurementType == TitrationMeasurementType.mV)
            {
                _derivativeCurve.SetArray(_storage, ColumnOrdinate, point.Ordinate);
            }
            else
            {
                // Ordinates of any measurement type other than mV are scaled by 1000 before being
                // stored.
                _derivativeCurve.SetArray(_storage, ColumnOrdinate, 1000.0 * point.Ordinate);
            }

            _pointCount++;

            // No derivative is computed until more points than _storage have arrived; if LineBound
            // is 10, the first 10 calls set Drift to NaN and return false, and the 11th computes
            // the first value.
            if (_pointCount <= _storage)
            {
                _derivativeCurve.SetArray(_storage, ColumnDerivative, 0.0);
                point.Drift = double.NaN;
                return false;
            }

            var result = 0.0;
            var status = _derivativeCurve.Point_ItodY_dX(1, 2, _derivateIndex, ref result);
            _derivativeCurve.SetArray(_storage, ColumnDerivative, result);
            point.Drift = result;
            return status;
        }
        #endregion
    }
}
