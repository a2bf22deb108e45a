/*
 * Layout kinds for a data log results grid. RowSelectionnable is zero and the default.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum DataLogResultsGridType
    {
        RowSelectionnable, RowNotSelectionnable,
        Calibration,
        DataLog,
        Export,
        ExportData,
        LogView,
        SummaryView,
        TextOnly
    }
}
