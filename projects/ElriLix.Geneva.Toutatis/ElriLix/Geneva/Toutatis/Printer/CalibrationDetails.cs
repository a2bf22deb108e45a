/*
 * Abstract base that gives each printable device or consumable its installed, next calibration and
 * next replacement dates.
 */
using System;

namespace ElriLix.Geneva.Toutatis.Printer
{
    public abstract class CalibrationDetails
    {
        public DateTime InstalledDate { get; set; }
        public DateTime NextCalibrationDate { get; set;}
        public DateTime NextReplacementDate { get; set; }
    }
}
