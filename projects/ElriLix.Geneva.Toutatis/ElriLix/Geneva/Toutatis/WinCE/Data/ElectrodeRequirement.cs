using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// An electrode that an application needs: how it is chosen, calibrated and how it measures.
    /// </summary>
    public class ElectrodeRequirement
    {
        /// <summary>
        /// Gets or sets the identifier by which the methods name this electrode.
        /// </summary>
        public string UsageId { get; set; }

        /// <summary>
        /// Gets or sets how the electrode is chosen among those connected.
        /// </summary>
        public ElectrodeSelectionParameters Selection { get; set; }

        /// <summary>
        /// Gets or sets the calibration parameters, or null.
        /// </summary>
        public ElectrodeCalibrationParameters Calibration { get; set; }

        /// <summary>
        /// Gets or sets the measurement parameters, or null.
        /// </summary>
        public ElectrodeMeasurementParameters Measurement { get; set; }

        /// <summary>
        /// Gives the unit of the stability criteria: the measurement's unit per minute (mpH/min for pH).
        /// </summary>
        public string CriteriaUnit()
        {
            var unit = MeasurementUnit.GetMeasurementUnit(Selection.MeasurementType);
            return (unit == "pH" ? "m" + unit : unit) + "/min";
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as ElectrodeRequirement;
            return theOther != null
                && EqualityHelper.AreEquals(UsageId, theOther.UsageId)
                && EqualityHelper.AreEquals(Selection, theOther.Selection)
                && EqualityHelper.AreEquals(Calibration, theOther.Calibration)
                && EqualityHelper.AreEquals(Measurement, theOther.Measurement);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return 17.AddToHashCode(UsageId).AddToHashCode(Selection).AddToHashCode(Calibration).AddToHashCode(Measurement);
        }
    }
}
