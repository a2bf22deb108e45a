namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using ElriLix.Geneva.WinCE.Tools;

    #endregion

    /// <summary>
    /// Measurement parameters
    /// </summary>
    public class PtPtMeasurementParameters : ElectrodeMeasurementParameters
    {
        #region Props

        public PtPtWorkingMode WorkingMode { get; set; }
        public int ImposedCurrentValue { get; set; }
        public int ImposedCurrentValueCalibration { get; set; }
        public int ImposedVoltageValue { get; set; }
        public int ImposedVoltageValueCalibration { get; set; }
        public double ElectrodeSettlingTime { get; set; }
        public bool HighSampleRate { get; set; }


        #endregion

        #region Object Membrs

        /// <summary>
        /// Determines whether the calibration settings of the specified <see cref="Object"/> are equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the calibration settings of the specified <see cref="Object"/> are equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool CalibrationEquals(object obj)
        {
            var cp = obj as PtPtMeasurementParameters;

            if (cp == null)
            {
                return false;
            }

            bool result = true;

            result &= EqualityHelper.AreEquals(WorkingMode, cp.WorkingMode);
            result &= EqualityHelper.AreEquals(ImposedCurrentValueCalibration, cp.ImposedCurrentValueCalibration);
            result &= EqualityHelper.AreEquals(ImposedVoltageValueCalibration, cp.ImposedVoltageValueCalibration);
            result &= EqualityHelper.AreEquals(ElectrodeSettlingTime, cp.ElectrodeSettlingTime);

            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var opp = obj as PtPtMeasurementParameters;

            if (opp == null)
            {
                return false;
            }

            bool result = CalibrationEquals(obj);

            result &= EqualityHelper.AreEquals(ImposedCurrentValue, opp.ImposedCurrentValue);
            result &= EqualityHelper.AreEquals(ImposedVoltageValue, opp.ImposedVoltageValue);
            result &= EqualityHelper.AreEquals(HighSampleRate, opp.HighSampleRate);

            return result;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = EqualityHelper.AddToHashCode(hash, WorkingMode);
            hash = EqualityHelper.AddToHashCode(hash, ImposedCurrentValue);
            hash = EqualityHelper.AddToHashCode(hash, ImposedCurrentValueCalibration);
            hash = EqualityHelper.AddToHashCode(hash, ImposedVoltageValue);
            hash = EqualityHelper.AddToHashCode(hash, ImposedVoltageValueCalibration);
            hash = EqualityHelper.AddToHashCode(hash, ElectrodeSettlingTime);
            return hash;
        }
        #endregion Object Membrs
    }
}
