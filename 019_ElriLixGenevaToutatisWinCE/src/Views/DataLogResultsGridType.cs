namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public enum DataLogResultsGridType
    {
        RowSelectionnable, RowNotSelectionnable
    }
}
