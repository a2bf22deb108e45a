/*
 * Contract for the data log filter screen. The option lists are write-only, while result type,
 * application, operator and date filter can be both set and read back as the current choice.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IDataLogFilterView : IView, IDisposable {
        IEnumerable<String> ApplicationNamesToDisplay { set; }
        IEnumerable<String> OperatorNamesToDisplay { set; }
        ResultType ResultType { get; set; }
        String ApplicationSelected { get; set; }
        DateFilterType DateFilterType { get; set; }
        String OperatorSelected { get; set; }
        bool AddElectrodeCalibration { set; }
    }
}
