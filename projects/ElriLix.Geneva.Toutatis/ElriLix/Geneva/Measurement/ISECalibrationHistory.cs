/*
 * Keeps a rolling window of ISE calibration results and packs it into a fixed-length ushort
 * buffer. It mirrors the pH history but stands alone rather than deriving from CalibrationHistory.
 * Each serialized entry holds the Unix time followed by three floats, written in list order
 * through DataConverter with one running offset shared across entries.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Describe the offset and slope and the calibration history for ISE
    /// </summary>
    public class ISECalibrationHistory : System.Collections.IEnumerable
    {
        public const int CalibrationResultsCount = 21;
        /// <summary>
        /// Buffer length in ushorts, declared here because this class has no base that provides it;
        /// slots past the last written entry stay zero.
        /// </summary>
        public const int CalibrationHistorySize = 252;

        public ISECalibrationHistory()
        {
            CalibrationResults = new List<ISEIntellicalLightCalibrationResult>();
        }

        /// <summary>
        /// Gets the IList of the calibration results.
        /// </summary>
        public IList<ISEIntellicalLightCalibrationResult> CalibrationResults { get; private set; }

        /// <summary>Enumerates the calibration results (lets a history be written as a collection initializer).</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return CalibrationResults.GetEnumerator();
        }

        /// <summary>
        /// Drops index 0 once the count passes 21, so the list keeps the newest 21 results, oldest
        /// first.
        /// </summary>
        public void Add(ISEIntellicalLightCalibrationResult calibrationResults)
        {
            CalibrationResults.Add(calibrationResults);
            if (CalibrationResults.Count > CalibrationResultsCount)
                CalibrationResults.RemoveAt(0);
        }

        internal ushort[] ToUshortArray()
        {
            var ret = new ushort[CalibrationHistorySize];
            int offset = 0;
            foreach (var cal in CalibrationResults)
            {
                // Seconds since the Unix epoch, floored, so any fraction of a second is dropped
                // before the value is stored as a long.
                DataConverter.AddLong(ret, (long)Math.Floor((cal.Date - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds), ref offset);                
                DataConverter.AddFloatFile(ret, cal.SensivityAt25C_S25PC, ref offset);
                DataConverter.AddFloatFile(ret, cal.StandarElectrodePotencial_E0, ref offset);
                DataConverter.AddFloatFile(ret, cal.DetectionLimit_C0, ref offset);
            }
            return ret;
        }
    }

}
