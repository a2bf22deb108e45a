// Stand-in for SQL Server Compact (System.Data.SqlServerCe.ResultSetOptions).
namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Options of a result set. The SQLite stand-in's result sets are always scrollable and updatable.
    /// </summary>
    [Flags]
    public enum ResultSetOptions
    {
        /// <summary>No option.</summary>
        None = 0,

        /// <summary>Rows can be changed.</summary>
        Updatable = 1,

        /// <summary>Rows can be read in any order.</summary>
        Scrollable = 2,

        /// <summary>Changes by others are seen.</summary>
        Sensitive = 4,

        /// <summary>Changes by others are not seen.</summary>
        Insensitive = 8
    }
}
