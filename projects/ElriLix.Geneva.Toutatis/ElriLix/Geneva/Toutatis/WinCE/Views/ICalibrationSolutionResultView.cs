/*
 * Solution result screen. Unlike the other calibration views, its ProbeIdentification, BuffersType
 * and QuestionText can be read back. AdditionalInformationLine here is a method that takes lines.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICalibrationSolutionResultView : IView
    {
        String ProbeIdentification { get; set; }

        String BuffersType { get; set; }

        void MainInformation(IEnumerable<String> lines, StatusIndicator status);

        void AdditionalInformationLine(IEnumerable<String> lines);

        string Alarms { set; }

        string QuestionText { get; set; }

        void Terminate();
    }
}
