/*
 * Contract for the run result screen. Results and replicate lines are added with status colours,
 * and the graph is initialized for KF or other instruments. The curve, derivative and
 * equivalent-point lists are get-only, so callers work on the view's own list instances. Terminate
 * and HideResults end or clear the display.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunApplicationResultView : IRunMethodBaseView {
        bool GraphPaneVisible { set; }
        bool ReplicatePaneVisible { set; }
        int NbOfPanes { set; }
        bool DerivativeCurveVisible { set; }

        void AddResult(string value, string alarmText, StatusIndicator colorIndicator);
        string Temperature { set; }
        string Duration { set; }
        void SetReplicateInformation(IEnumerable<string> lines, StatusIndicator[] colorIndicator);
        void InitializeGraph(bool isKFInstrument);
        void StartAnimation();
        void HideResults();
        List<ResultCurve> ResultCurves { get; }
        List<ResultCurve> DerivativeCurves { get; }
        List<List<EQP>> EquivalentPointsList { get; }
        void Terminate();
        int ValidReplicatesCount { set; }
    }
}
