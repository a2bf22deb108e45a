/*
 * Syringe test results list built on the run base view: results are set, LoadGridDetails shows
 * them, and SelectedResultId returns the picked row.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum SyringeTestResultsGridType { RowSelectionnable, RowNotSelectionnable,
        RangesOnlyForStatistics,
        RangesOnlyForSummary
    }

    public interface ISyringeTestResultsView : IRunMethodBaseView
    {
        void LoadGridDetails();
        IEnumerable<SyringeTestResults> SyringeTestResults { set; }
        int SelectedResultId { get; }
    }
}
