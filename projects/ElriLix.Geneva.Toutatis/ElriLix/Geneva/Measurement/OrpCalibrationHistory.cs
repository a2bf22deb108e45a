/*
 * Keeps a rolling list of ORP calibration results, capped at CalibrationResultsCount entries, and
 * packs it into a fixed ushort array of CalibrationHistorySize elements. Each entry is written as
 * a whole-second timestamp followed by its offset, and Add trims the oldest entry so the list
 * never grows past the cap.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Measurement
{
    public class OrpCalibrationHistory : System.Collections.IEnumerable
    {
        public OrpCalibrationHistory()
        {
            CalibrationResults = new List<OrpIntellicalLightCalibrationResult>();
        }

        public IList<OrpIntellicalLightCalibrationResult> CalibrationResults { get; private set; }

        /// <summary>Enumerates the calibration results (lets a history be written as a collection initializer).</summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return CalibrationResults.GetEnumerator();
        }

        public void Add(OrpIntellicalLightCalibrationResult calibrationResults)
        {
            CalibrationResults.Add(calibrationResults);
            // Adding a 22nd result removes index 0, so only the newest 21 survive, in the order
            // they were added.
            if (CalibrationResults.Count > CalibrationResultsCount)
            {
                CalibrationResults.RemoveAt(0);
            }
        }

        internal ushort[] ToUshortArray()
        {
            var result = new ushort[CalibrationHistorySize];

            int counter = 0;
            foreach (var r in CalibrationResults)
            {
                // The timestamp is seconds since 1 January 1970, rounded down, so 1.7 s after that
                // instant gives 1. The counter is advanced by each call, so entries are laid end
                // to end and any unused trailing elements stay zero.
                DataConverter.AddLong(result, (long)Math.Floor((r.Date - new DateTime(1970, 1, 1)).TotalSeconds), ref counter);
                DataConverter.AddFloatFile(result, r.Offset, ref counter);
            }
            return result;
        }

        public const int CalibrationHistorySize = 252;
        public const int CalibrationResultsCount = 21;
    }
}
