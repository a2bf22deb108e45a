// Stand-in for SQL Server Compact (System.Data.SqlServerCe.DbInsertOptions).
namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Where a result set stands after an insertion.
    /// </summary>
    public enum DbInsertOptions
    {
        /// <summary>Stay on the current row.</summary>
        KeepCurrentPosition = 0,

        /// <summary>Move to the inserted row.</summary>
        PositionOnInsertedRow = 1
    }
}
