/*
 * Abstract base for calibration history entries, holding only the calibration date.
 */
using System;

namespace ElriLix.Geneva.Common.Data
{
	public abstract class ElectrodeCalibrationHistory
	{
    public DateTime CalibrationDate { get; set; }
	}
}
