/*
 * Holds the calibration result for a conductivity electrode, which is one cell constant. The dated
 * constructor wraps the raw number as a per-cm CellConstant, which then appears as one localized
 * representation line and as a "K=" summary string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Data.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public sealed class ConductivityElectrodeCalibrationResult : SpecificElectrodeCalibrationResult
    {
        /// <summary>
        /// Leaves CellConstant null until it is set.
        /// </summary>
        public ConductivityElectrodeCalibrationResult()
        {
        }

        public ConductivityElectrodeCalibrationResult(double cellConstant, DateTime date) : base(date)
        {
            CellConstant = new CellConstant(cellConstant, CellConstantUnit.PerCm);
        }

        public CellConstant CellConstant { get; set; }
        protected internal override IEnumerable<string> ResultsRepresentation
        {
            get
            {
                yield return FormatResultRepresentation(CommonDataResources.CellConstant, CellConstant);
            }
        }

        public override string ToString()
        {
            // Uses invariant culture; if CellConstant is null, the result is just "K=".
            return string.Format(CultureInfo.InvariantCulture, "K={0}", CellConstant);
        }
    }
}
