/*
 * Contract for the run start screen. Solution, titrant and probe details are pushed as strings,
 * while the start tile and the advices can be read back. The sample analysis type is picked from
 * choices added one at a time, SampleAnalysisTypeModified signals a change, and KF cell standby
 * values have their own fields.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunStartView : IRunMethodBaseView
    {
        string SolutionName { set; }
        string LastCalibrationTitrant { set; }
        string TitrantStatus { set; }
        string ProbeDescription { set; }
        string ProbeStatus { set; }
        bool HasSingleProbe { set; }
        bool SampleNameEnable { set; }
        string StartAdvices { get; set; }
        bool StartTileEnabled { get; set; }
        bool SampleAnalysisTypeEnabled { set; }
        /// <summary>
        /// Redeclares the base member with a getter added, which hides the write-only
        /// SampleAnalysisType of IRunMethodBaseView.
        /// </summary>
        SampleAnalysisType SampleAnalysisType { get; set; }
        void UpdateSolutionDescription();
        void HideSampleAnalysisType();
        void AddSampleAnalysisTypeChoice(string choice);
        void EmptySampleAnalysisTypeChoice();
        event EventHandler<EventArgs> SampleAnalysisTypeModified;

        bool KFCellStandbyVisible { set; }
        bool KFCellStandbyStabilityVisible { set; }
        int KFCellStandbyStability { set; }
        string KFWarningMessage { set; }
        string KFCellDrift { set; }
    }
}
