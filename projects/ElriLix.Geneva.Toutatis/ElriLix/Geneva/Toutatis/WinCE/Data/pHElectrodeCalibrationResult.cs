/*
 * Holds a pH electrode calibration: a slope and an offset. They are shown as two localized
 * representation lines and as an invariant summary string. This result overrides expiry so that it
 * never expires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Data.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public sealed class pHElectrodeCalibrationResult : SpecificElectrodeCalibrationResult
    {
        public pHElectrodeCalibrationResult()
        {
        }

        public pHElectrodeCalibrationResult(pHSlope slope, double offset, DateTime date) : base(date)
        {
            Slope = slope;
            Offset = offset;
        }

        public pHSlope Slope { get; set; }
        public double Offset { get; set; }

        public override bool Expired()
        {
            // Always returns false, whatever the calibration date.
            return false;
        }

        protected internal override IEnumerable<string> ResultsRepresentation
        {
            get
            {
                // Shows the slope line with the sensibility derived from the same slope after it
                // in parentheses.
                yield return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", FormatResultRepresentation(CommonDataResources.Slope, Slope), new pHSensibility(Slope));
                // Wraps the raw offset as a Voltage so that it formats with its unit.
                yield return FormatResultRepresentation(CommonDataResources.Offset, new Voltage(Offset));
            }
        }

        public override string ToString()
        {
            // Invariant culture gives the offset three decimals with a dot, so an offset of
            // 0.01234 shows as "offset=0.012".
            return string.Format(CultureInfo.InvariantCulture, "Slope={0:0.00}, offset={1:0.000}", Slope, Offset);
        }
    }
}
