namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Extensions methods for result curves
    /// </summary>
    public static class ResultCurveExtensions
    {
        /// <summary>
        /// Minimum range for ordinate value of all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangepH = 0.01D;

        /// <summary>
        /// Minimum range for ordinate value for all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangePotential = 0.1D;

        /// <summary>
        /// Minimum range for ordinate value for all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangeCurrent = 0.01D;

        /// <summary>
        /// Minimum range for ordinate value for all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangeConductivity = 0.01D;

        /// <summary>
        /// Minimum range for ordinate value for all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangeVolume = 0.01D;

        /// <summary>
        /// Minimum range for ordinate value for all curve given the ordinate type.
        /// </summary>
        private const double MinimumOrdinateRangeDefault = 1.0D;

        /// <summary>
        /// Gets the minimum range for ordinate acceptance.
        /// </summary>
        /// <param name="curveOrdinateType">Type of the curve ordinate.</param>
        /// <returns>The minimum range.</returns>
        public static double GetMinimumRange(this CurveOrdinateType curveOrdinateType)
        {
            switch (curveOrdinateType)
            {
                case CurveOrdinateType.pH:
                    return MinimumOrdinateRangepH;
                case CurveOrdinateType.Potential:
                    return MinimumOrdinateRangePotential;
                case CurveOrdinateType.Current:
                    return MinimumOrdinateRangeCurrent;
                case CurveOrdinateType.Conductivity:
                    return MinimumOrdinateRangeConductivity;
                case CurveOrdinateType.Volume:
                    return MinimumOrdinateRangeVolume;
                default:
                    return MinimumOrdinateRangeDefault;
            }
        }
    }
}
