/*
 * Shared base for the run screens. It receives analysis type, sample analysis type, blank,
 * solution, operator, titrant and replicate number as write-only values.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IRunMethodBaseView : IView {
        AnalysisType AnalysisType { set; }
        SampleAnalysisType SampleAnalysisType { set; }
        String Blank { set; }
        String Solution { set; }
        String Operator { set; }
        String Titrant { set; }
        int ReplicateNumber { set; }
    }
}
