/*
 * Holds one ORP calibration record and packs it into a fixed 24-word ushort image through
 * DataConverter. The record has a version, a quality flag, a standard type, the standard and
 * measured millivolts, a temperature and a user id, on top of the inherited date and offset.
 * Fields go into the image in statement order, so the layout follows the order of the calls in
 * ToUshortArray. A second helper builds a record with fixed values.
 */
namespace ElriLix.Geneva.Measurement
{
    public class OrpIntellicalCalibrationResult : OrpIntellicalLightCalibrationResult
    {
        public int Version { get; internal set; }

        public bool Poor { get; internal set; }

        public ushort eCalStandardType { get; internal set; }

        public float mVStdVal { get; internal set; }

        public float mVReading { get; internal set; }

        public float fDegC { get; internal set; }

        public string UserId { get; set; }

        internal ushort[] ToUshortArray()
        {
            // The new array is zero-filled, so each skipped reserved word and any unused tail word
            // stays 0.
            ushort[] result = new ushort[24];
            int index = 0;
            DataConverter.AddUshort(result, (ushort)this.Version, ref index);
            index++; // Reserved
            DataConverter.AddUshort(result, (ushort)(this.Poor ? 1 : 0), ref index);
            index++; // Reserved
            DataConverter.AddUshort(result, (ushort)this.Date.Year, ref index);
            // Month goes in the high byte and day in the low byte: 7 March gives (3 << 8) + 7 =
            // 775. Hour/minute and second/day-of-week use the same packing.
            result[index++] = (ushort)((this.Date.Month << 8) + this.Date.Day);
            result[index++] = (ushort)((this.Date.Hour << 8) + this.Date.Minute);
            result[index++] = (ushort)((this.Date.Second << 8) + DataConverter.ToInt(this.Date.DayOfWeek));
            DataConverter.AddUshort(result, this.eCalStandardType, ref index);
            index++; // Reserved
            DataConverter.AddFloatFile(result, this.mVStdVal, ref index);
            DataConverter.AddFloatFile(result, this.mVReading, ref index);
            DataConverter.AddFloatFile(result, this.fDegC, ref index);
            DataConverter.AddFloatFile(result, this.Offset, ref index);
            // AddString receives the index by value, so the cursor here does not move and is
            // advanced past the six user-id words by hand.
            DataConverter.AddString(result, this.UserId, index);
            index += 6; // skip the not available user id
            return result;
        }

        internal static OrpIntellicalCalibrationResult CreateWithHardCodedValues()
        {
            // Date is DateTime.MinValue, so the packed words come out as year 1, month/day (1 <<
            // 8) + 1 = 257 and hour/minute 0.
            var result = new OrpIntellicalCalibrationResult
            {
                Date = System.DateTime.MinValue,
                Version = 1,

                Poor = false,
                mVStdVal = 210,
                mVReading = 210,
                fDegC = 25,
                Offset = 0,
                UserId = "HARDCODED",
                eCalStandardType = 0
            };

            return result;
        }
    }
}
