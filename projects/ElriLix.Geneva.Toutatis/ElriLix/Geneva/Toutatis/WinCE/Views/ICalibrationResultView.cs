/*
 * Calibration result screen. Header fields are write-only, and result lines and buffer rows are
 * added as string sequences.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICalibrationResultView : IView
    {
        String ProbeIdentification { set; }

        String BuffersType { set; }

        void DisplayResults(IEnumerable<String> lines, StatusIndicator status);

        void Terminate();

        string Alarm { set; }

        string NumberOfBuffers { set; }

        string LinearRegressionCoefficient { set; }

        void AddBufferRow(IEnumerable<String> lines);

        /// <summary>
        /// Sets the headings of the two buffer columns.
        /// </summary>
        void ConfigureColumnTitles(string columnBufferType, string columnBufferValue);

        /// <summary>
        /// Takes a CalibrationCurve from the Data namespace for plotting.
        /// </summary>
        void GraphCalibrationCurve( CalibrationCurve calibrationCurve);
    }
}
