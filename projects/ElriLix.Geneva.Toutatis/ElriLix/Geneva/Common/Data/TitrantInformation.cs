/*
 * Pairs a titrant concentration with a calibration date; the date is nullable, so it may hold no
 * value.
 */
using System;

namespace ElriLix.Geneva.Common.Data
{
    public class TitrantInformation
    {
        #region Constructors

        #endregion

        #region Properties

        public TitrantConcentration Concentration { get; set; }

        public Nullable<DateTime> CalibrationDate { get; set; }

        #endregion
    }
}
