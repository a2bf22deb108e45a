/*
 * Resamples a growing source curve into points spaced at roughly equal arc length in a normalized
 * 100 by 100 space. Each AddPoint call resumes stepping through the source by fractional index
 * from where the previous call stopped. It sums the normalized distance between steps and appends
 * a point each time the running length passes the next threshold. The first call, made when the
 * source bound is 0, sets up all of this walk state, and later calls depend on it. Appended points
 * also let a pending target-point search in the titration data complete.
 */
using System;
using ElriLix.Geneva.Common.MathExtension;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class SampledCurve
    {
        #region Constants
        public const int IdxVolume = 0;
        public const int IdxOrdinate = 1;
        private const int IdxBound = IdxOrdinate;
        private const int MaxScaleX = 100;
        private const int MaxScaleY = 100;
        private const int TargetPointsCount = 100;
        #endregion

        #region Fields
        /// <summary>
        /// Fractional source-index step of each probe, 0.05, so each source line interval is probed
        /// 20 times.
        /// </summary>
        private readonly double _di;
        private double _xNormalizingCoefficient;
        private double _yNormalizingCoefficient;
        /// <summary>
        /// Walk position kept between calls: the last probed index and the volume and ordinate read
        /// there.
        /// </summary>
        private double _lastPointIndex;
        private double _lastPointAbscissa;
        private double _lastPointOrdinate;
        /// <summary>
        /// Spacing between emitted points, plus the running length and the threshold the next
        /// emitted point must pass.
        /// </summary>
        private double _curvilinearDistance;
        private double _curvilinearTotalLength;
        private double _curvilinearNextLength;
        /// <summary>
        /// Captured at Init and reused by later calls; _baseOffset is how far the walk stays behind
        /// the newest source line.
        /// </summary>
        private double _baseWCoef;
        private double _baseOffset;
        private readonly TitrationDebugger _titrationDebugger;
        #endregion

        #region Constructor
        public SampledCurve(TitrationDebugger titrationDebugger)
        {
            _titrationDebugger = titrationDebugger;
            Curve = new Curve();
            Reset();
            _di = 0.05;
            BaseType = SplineBase.BaseTypes.BSpline_2;
            BaseExpense = 8.0;
        }
        #endregion

        #region Methods
        private void Reset()
        {
            Curve.Resize(-1, IdxBound);
        }
        private void Init(TitrationCurve titrationCurve)
        {
            Reset();
            titrationCurve.Curve.Base.BaseType = BaseType;
            _baseWCoef = titrationCurve.Curve.Base.PointsToWCoef(BaseExpense);
            titrationCurve.Curve.Base.W_Coef = _baseWCoef;
            titrationCurve.Curve.Base.X_Offset = 0;
            _baseOffset = titrationCurve.Curve.Base.Xmax;
            // Xmin, Xmax, Ymin and Ymax must be set before the first AddPoint call, because these
            // coefficients are computed only here. For example, a volume span of 0 to 5 gives an x
            // coefficient of 20.
            _xNormalizingCoefficient = MaxScaleX / (Xmax - Xmin);
            _yNormalizingCoefficient = MaxScaleY / (Ymax - Ymin);
            // The diagonal of the normalized box divided by the target count: sqrt(20000)/100,
            // about 1.414.
            _curvilinearDistance = Math.Sqrt(2 * MaxScaleX * MaxScaleY) / TargetPointsCount;
        }

        /// <summary>
        /// Add points to Curve with a maximum stride
        /// </summary>
        /// <param name="titrationCurve"></param>
        /// <param name="titrationData"></param>
        /// <returns>int indicating how many points were added</returns>
        public int AddPoint(TitrationCurve titrationCurve, TitrationData titrationData)
        {
            int srcBound = titrationCurve.Curve.LineBound;
            int result;
            int dstIdx;
            // A source bound of 0 starts a new walk, and the single source point is copied as the
            // first sampled point.
            if (srcBound == 0)
            {
                // Init sampled curve by setting 1st titration curve point to 1st sampled point
                Init(titrationCurve);
                _lastPointIndex = srcBound;
                _lastPointAbscissa = titrationCurve.Curve.GetArray(srcBound, IdxVolume);
                _lastPointOrdinate = titrationCurve.Curve.GetArray(srcBound, IdxOrdinate);
                dstIdx = Curve.Line_New();
                Curve.SetArray(dstIdx, IdxVolume, _lastPointAbscissa);
                Curve.SetArray(dstIdx, IdxOrdinate, _lastPointOrdinate);
                _curvilinearTotalLength = 0;
                _curvilinearNextLength = _curvilinearDistance;
                return 1;
            }
            titrationCurve.Curve.Base.BaseType = BaseType;
            titrationCurve.Curve.Base.W_Coef = _baseWCoef;
            // The walk stays behind the newest source line. For example, bound 10 with offset 2
            // allows probing up to index 8, and nothing is added while the limit is below 1.
            double indexLimit = srcBound - _baseOffset;
            if (indexLimit < 1)
            {
                return 0;
            }
            if (titrationData.TerminateRequest)
            {
                indexLimit = srcBound;
                _titrationDebugger.Trace("SampleCurve.AddPoint: Terminate requested; process all remaining titration points");
            }
            result = 0;
            {
                double spx = 0;
                double spy = 0;
                while (true)
                {
                    double spi;

                    spi = _lastPointIndex + _di;
                    if (spi <= indexLimit)
                    {
                        titrationCurve.Curve.Point_ItoV(IdxVolume, spi, ref spx);
                        titrationCurve.Curve.Point_ItoV(IdxOrdinate, spi, ref spy);
                        var spdxs = _xNormalizingCoefficient * (spx - _lastPointAbscissa);
                        var spdys = _yNormalizingCoefficient * (spy - _lastPointOrdinate);
                        var spd = Math.Sqrt(spdxs * spdxs + spdys * spdys);
                        _curvilinearTotalLength += spd;
                        // At most one point is emitted per probe, and the threshold rises by one
                        // spacing each time. A probe longer than the spacing therefore leaves the
                        // threshold behind, and the following probes keep emitting until it
                        // catches up.
                        if (_curvilinearTotalLength > _curvilinearNextLength)
                        {
                            int idx;

                            idx = Curve.Line_New();
                            Curve.SetArray(idx, IdxVolume, spx);
                            Curve.SetArray(idx, IdxOrdinate, spy);
                            result++;
                            SearchTargetPoint(titrationData);
                            _curvilinearNextLength += _curvilinearDistance;
                        }
                        // This update runs whether or not a point was emitted, so each distance is
                        // measured from the previous probe.
                        _lastPointIndex = spi;
                        _lastPointAbscissa = spx;
                        _lastPointOrdinate = spy;
                    }
                    else
                    {
                        // Once termination is requested, this gives the target search one last
                        // check after the final probe.
                        if (titrationData.TerminateRequest)
                        {
                            SearchTargetPoint(titrationData);
                        }
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Marks the target Found once the sampled curve's bound reaches its CurveIndex. It does
        /// nothing unless the search is still in Searching state.
        /// </summary>
        private void SearchTargetPoint(TitrationData titrationData)
        {
            int idx;

            if (titrationData.AngleInformation.TargetSampledPoint.SearchStatus != SampledPoint.SearchState.Searching)
            {
                return;
            }
            idx = titrationData.AngleInformation.TargetSampledPoint.CurveIndex;
            if (Curve.LineBound < idx)
            {
                return;
            }
            titrationData.AngleInformation.TargetSampledPoint.SearchStatus = SampledPoint.SearchState.Found;
            _titrationDebugger.Trace("SampledCurve.CheckTargetPoint: Found at vol={0:0.0000}mL, current={1:0.000}uA",
                Curve.GetArray(idx, IdxVolume), Curve.GetArray(idx, IdxOrdinate));
        }
        #endregion

        #region Properties
        public Curve Curve { get; private set; }
        public double Xmin { get; set; }
        public double Xmax { get; set; }
        public double Ymin { get; set; }
        public double Ymax { get; set; }
        public SplineBase.BaseTypes BaseType { get; set; }
        public double BaseExpense { get; set; }
        #endregion
    }
}
