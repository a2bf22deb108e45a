namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public enum TableInfoType
    {
        /// <summary>
        /// This is an application information
        /// </summary>
        Application,
        /// <summary>
        /// This is a user information
        /// </summary>
        User,
        /// <summary>
        /// This is a titrant information
        /// </summary>
        Titrant,
        /// <summary>
        /// This is an electrode information
        /// </summary>
        Electrode
    };
}
