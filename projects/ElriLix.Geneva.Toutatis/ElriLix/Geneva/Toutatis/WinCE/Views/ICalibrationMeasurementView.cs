/*
 * Calibration measurement screen fed through write-only properties for readings, timings,
 * stability and stirring, plus Terminate.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Defines the methods for the calibration measurement view.
    /// </summary>
    public interface ICalibrationMeasurementView : IView
    {
        String ProbeIdentification { set; }

        String StatusText { set; }

        String BuffersType { set; }

        String MeasuredValue { set; }

        String TemperatureValue { set; }

        /// <summary>
        /// The elapsed, maximum and delayed times are passed as TimeSpan values, which leaves their
        /// text formatting to the view.
        /// </summary>
        TimeSpan ElapsedTime { set; }

        TimeSpan MaximumDuration { set; }

        TimeSpan DelayedTime { set; }

        /// <summary>
        /// StabilityPercent is a plain int, and this contract enforces no range on it.
        /// </summary>
        int StabilityPercent { set; }
        StatusIndicator StatusIndicator { set; }
        bool StabilityVisible { set; }

        string MeasurementAlarms { set; }

        bool StirrerVisible { set; }

        int StirringSpeedPercent { set; }

        /// <summary>
        /// Terminates the measurement process.
        /// </summary>
        void Terminate();
    }
}
