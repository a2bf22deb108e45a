namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Categories of the log entries of the data access.
    /// </summary>
    internal static class LogCategories
    {
        /// <summary>
        /// Database access.
        /// </summary>
        public const string DATABASE = "DATABASE";
    }
}
