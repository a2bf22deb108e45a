/*
 * Keeps a rolling list of conductivity calibration results, holding at most the newest 63 in
 * insertion order, and packs it into a fixed-size ushort register frame. Each result takes four
 * ushorts: two hold the whole seconds since the Unix epoch (written with DataConverter.AddLong)
 * and two hold the cell constant (written with AddFloatFile).
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Measurement
{
	public class ConductivityCalibrationHistory : CalibrationHistory
	{
		public const int CalibrationResultsCount = 63;

		public ConductivityCalibrationHistory()
		{
			CalibrationResults = new List<ConductivityIntellicalLightCalibrationResult>();
		}

		public IList<ConductivityIntellicalLightCalibrationResult> CalibrationResults
		{
			get;
			private set;
		}

		public void Add(ConductivityIntellicalLightCalibrationResult calibrationResult)
		{
			CalibrationResults.Add(calibrationResult);
			// Adding a 64th entry drops the oldest one at index 0, so the list stays at 63.
			if (CalibrationResults.Count > CalibrationResultsCount)
			{
				CalibrationResults.RemoveAt(0);
			}
		}

		internal ushort[] ToUshortArray()
		{
			// The frame is always 63 × 4 = 252 ushorts; slots after the last stored result stay
			// zero.
			ushort[] frameData = new ushort[4 * CalibrationResultsCount];
			int currentIndex = 0;
			foreach (var result in CalibrationResults)
			{
				// Math.Floor drops fractional seconds before the cast to long.
				DataConverter.AddLong(frameData, (long)Math.Floor((result.Date - new DateTime(1970, 01, 01)).TotalSeconds), currentIndex);
				currentIndex += 2;

				DataConverter.AddFloatFile(frameData, result.CellConstant, currentIndex);
				currentIndex += 2;
			}
			return frameData;
		}
	}
}
