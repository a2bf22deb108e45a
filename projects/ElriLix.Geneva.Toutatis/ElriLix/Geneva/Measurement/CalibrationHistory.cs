/*
 * Keeps a rolling window of pH calibration results and packs it into a fixed-length ushort buffer
 * for storage. Add appends a result and trims the oldest entry once the cap is passed.
 * ToUshortArray walks the list in order and writes each entry's Unix time, slope and offset
 * through DataConverter, which shares one running offset across all entries.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Measurement
{
    public abstract class CalibrationHistory
    {
        /// <summary>
        /// Length in ushorts of the serialized history buffer; slots after the last written entry
        /// stay zero because the array is freshly allocated.
        /// </summary>
        public const int CalibrationHistorySize = 252;
        protected CalibrationHistory()
        {
        }
    }

    /// <summary>
    /// Describe the offset and slope and the calibration history for pH
    /// </summary>
    public class pHCalibrationHistory : CalibrationHistory, System.Collections.IEnumerable
    {
        public const int CalibrationResultsCount = 42;

        public pHCalibrationHistory()
            : base()
        {
            CalibrationResults = new List<pHIntellicalLightCalibrationResult>();
        }

        /// <summary>
        /// Gets the IList of the calibration results.
        /// </summary>
        public IList<pHIntellicalLightCalibrationResult> CalibrationResults { get; private set; }

        /// <summary>Enumerates the calibration results (lets a history be written as a collection initializer).</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return CalibrationResults.GetEnumerator();
        }

        /// <summary>
        /// Removes index 0 after any add that exceeds CalibrationResultsCount, so the list keeps
        /// the newest entries, oldest first; with 42 stored, the 43rd add drops the first one.
        /// </summary>
        public void Add(pHIntellicalLightCalibrationResult calibrationResults)
        {
            CalibrationResults.Add(calibrationResults);
            if (CalibrationResults.Count > CalibrationResultsCount)
                CalibrationResults.RemoveAt(0);
        }

        internal ushort[] ToUshortArray()
        {
            var ret = new ushort[CalibrationHistory.CalibrationHistorySize];
            int offset = 0;
            foreach (var cal in CalibrationResults)
            {
                // Whole seconds since the Unix epoch, rounded down by Math.Floor: 90.7 s gives 90,
                // and half a second before the epoch gives -1.
                DataConverter.AddLong(ret, (long)Math.Floor((cal.Date - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds), ref offset);
                DataConverter.AddFloatFile(ret, cal.Slope, ref offset);
                DataConverter.AddFloatFile(ret, cal.Offset, ref offset);
            }

            return ret;
        }
    }



}
