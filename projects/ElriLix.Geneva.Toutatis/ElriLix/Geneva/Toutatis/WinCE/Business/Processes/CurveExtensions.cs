/*
 * Maps a titration measurement unit to the ordinate type that labels a titration curve, as an
 * extension method called directly on a TitrationMeasurementType value.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Extensions methods for titration curve.
    /// </summary>
    public static class CurveExtensions
    {
        /// <summary>
        /// Converts to curve ordinate type.
        /// </summary>
        /// <param name="titrationMeasurementType">Type of the titration measurement.</param>
        /// <returns>The curve ordinate type.</returns>
        public static CurveOrdinateType ConvertToCurveOrdinateType(
            this TitrationMeasurementType titrationMeasurementType)
        {
            // Only four units are mapped, and each case returns at once; every other value falls
            // out of the switch to the statement below.
            switch (titrationMeasurementType)
            {
                case TitrationMeasurementType.uSperCm:
                {
                    return CurveOrdinateType.Conductivity;
                }
                case TitrationMeasurementType.uA:
                {
                    return CurveOrdinateType.Current;
                }
                case TitrationMeasurementType.mV:
                {
                    return CurveOrdinateType.Potential;
                }
                case TitrationMeasurementType.pH:
                {
                    return CurveOrdinateType.pH;
                }
            }

            // Any unmapped unit yields default(CurveOrdinateType), the enum's zero value, instead
            // of an exception.
            return default(CurveOrdinateType);
        }
    }
}
