/*
 * Extends the shared electrode calibration settings with a conductivity calibration type, a fixed
 * standard type and a cell constant range. These three fields are folded into equality and hashing
 * after the base fields.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public class ConductivityCalibrationParameters : ElectrodeCalibrationParameters
    {
        #region Constructors

        #endregion

        #region Properties

        public ConductivityCalibrationType CalibrationType { get; set; }
        public ConductivityStandardType FixedStandardType { get; set; }

        public Range CellConstantLimit { get; set; }
        #endregion

        #region Methods

        #region Helpers

        public override bool Equals(Object obj)
        {
            ConductivityCalibrationParameters other = obj as ConductivityCalibrationParameters;
            if (other == null)
                return false;

            // Starts from the base comparison, so the reminder, stability, temperature and stirrer
            // settings must also match. The cast above has already turned away objects of other
            // types.
            var result = base.Equals(obj);
            result &= EqualityHelper.AreEquals(CalibrationType, other.CalibrationType);
            result &= EqualityHelper.AreEquals(FixedStandardType, other.FixedStandardType);
            result &= EqualityHelper.AreEquals(CellConstantLimit, other.CellConstantLimit);
            return result;
        }

        public override int GetHashCode()
        {
            // Seeds the hash with the base fields, so two instances that compare equal also
            // produce the same hash.
            var code = base.GetHashCode();
            code = EqualityHelper.AddToHashCode(code, CalibrationType);
            code = EqualityHelper.AddToHashCode(code, FixedStandardType);
            code = EqualityHelper.AddToHashCode(code, CellConstantLimit);
            return code;
        }

        public override string ToString()
        {
            // CellConstantLimit takes part in equality but is left out of this text.
            return string.Format(CultureInfo.CurrentCulture, "Conductivity cal. params: type={0}, FixedStd={1}", CalibrationType, FixedStandardType);
        }

        #endregion

        #endregion
    }
}
