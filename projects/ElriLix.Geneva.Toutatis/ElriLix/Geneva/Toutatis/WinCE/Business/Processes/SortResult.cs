namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Outcome of placing applications on the main screen lines.
    /// </summary>
    public enum SortResult
    {
        NoError,
        /// <summary>Same as NoError.</summary>
        Success = NoError,
        FullLine,
        TooManyTitrantsRequired,
        NonCompatibleWithInstalledApplications
    }
}
