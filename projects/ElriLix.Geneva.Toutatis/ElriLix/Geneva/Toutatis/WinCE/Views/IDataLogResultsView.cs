/*
 * Contract for a data log results view. It receives syringe results, instrument results or string
 * rows, plus filter and temperature unit, through write-only properties; it shows them with
 * DisplayGrid and reports the chosen row through SelectedResultId.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IDataLogResultsView : IView, IDisposable {
        DataLogResultsGridType GridType { set; }
        IEnumerable<SyringeTestResults> SyringeResults { set; }
        IEnumerable<ToutatisResult> ToutatisResults { set; }
        IEnumerable<List<String>> DataLogResult { set; }
        FilterInformation Filter { set; }
        TemperatureUnit TemperatureUnit { set; }
        int SelectedResultId { get; }
        void DisplayGrid();

        void CreateGraphs();
        bool IsVirtualScreenIndicatorVisible { set; }
        int NumberOfScreens { get; }
        void SetAcceptanceLimits( List<AcceptanceLimit> acceptanceLimits );
        int ActiveScreen { get; }
    }
}
