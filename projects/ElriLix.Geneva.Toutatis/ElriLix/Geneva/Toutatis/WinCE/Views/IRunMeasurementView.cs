/*
 * Contract for a measurement run screen. A result is created, updated with the same fields,
 * including elapsed and maximum duration, and then deleted. Warning, status, stability and
 * stirring percent are set separately.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunMeasurementView : IRunMethodBaseView {
        void CreateResult(string mainMeasure, string secondaryMeasure, string temperature, TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status);
        void UpdateResult(string mainMeasure, string secondaryMeasure, string temperature, TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status);
        void DeleteResult();
        string Warning { set; }
        string Status { set; }
        int StabilityPercent { set; }
        int StirringSpeedPercent { set; }
    }
}
