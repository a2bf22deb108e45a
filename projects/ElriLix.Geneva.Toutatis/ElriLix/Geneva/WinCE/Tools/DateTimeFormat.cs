namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// DateTime format.
    /// </summary>
    public enum DateTimeFormat
    {
        /// <summary>
        /// dd.mm.yyyy
        /// </summary>
        ddmmyyyy,
        
        /// <summary>
        /// mm.dd.yyyy
        /// </summary>
        mmddyyyy
    }
}
