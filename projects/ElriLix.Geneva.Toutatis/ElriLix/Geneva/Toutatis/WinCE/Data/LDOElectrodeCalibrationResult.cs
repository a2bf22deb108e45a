/*
 * Holds the calibration result for an LDO electrode, which keeps only its date. It adds no lines
 * to the results representation, and its ToString always returns the fixed text "?=?.???".
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public sealed class LDOElectrodeCalibrationResult : SpecificElectrodeCalibrationResult
    {
        public LDOElectrodeCalibrationResult()
        {
        }

        public LDOElectrodeCalibrationResult(DateTime date)
            : base(date)
        {
        }

        protected internal override IEnumerable<string> ResultsRepresentation
        {
            // Yields an empty sequence, not null, so callers can enumerate it without a check.
            get { yield break; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "?={0}", "?.???");
        }

    }
}
