/*
 * Syringe test run contract. A result is created, updated and deleted with measure, temperature
 * and timing fields. Syringe, operator, replicate and volume texts are set as strings, and a spin
 * button collects a typed value alongside instruction, stability and temperature display.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunSyringeTestView : IRunMethodBaseView
    {
        void CreateResult(string mainMeasure, string secondaryMeasure, string temperature, TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status);
        void UpdateResult(string mainMeasure, string secondaryMeasure, string temperature, TimeSpan elapsedTime, TimeSpan maxDuration, StatusIndicator status);
        void DeleteResult();
        string Status { set; }
        int StirringSpeedPercent { set; }
        string SyringeName { set; }
        string OpearatorName { set; }
        string ReplicateInProgress { set; }
        string VolumeUnderTest { set; }
        /// <summary>
        /// Stability is a double here, whereas IRunMeasurementView takes an int percent.
        /// </summary>
        double StabilityPercent { set; }
        string StabilityMessage { set; }
        bool ProgressVisible { set; }
        bool SpinButtonVisible { set; }
        bool InstructiionLabelVisible { set; }
        void SpinButtonInFocus();
        void ClearSpinButtonText();
        /// <summary>
        /// Unlike most members here, this can be both read and written, so the entered number comes
        /// back from the spin button.
        /// </summary>
        double SpinButtonValue { get; set; }
        string InstructionText { set; }
        bool TemperatureVisible { set; }
        string Temperature { set; }
    }
}
