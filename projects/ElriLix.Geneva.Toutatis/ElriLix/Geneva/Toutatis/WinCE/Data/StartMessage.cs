namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Titration start messages.
    /// </summary>
    public enum StartMessage
    {
        /// <summary>
        /// Regular.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "Regular")]
        Regular,

        /// <summary>
        /// KF.
        /// </summary>
       [EnumLocalization(EnumLocalizationType.Description, "Karl Fischer")]
        KF,

        /// <summary>
        /// Petroleum.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "Petroleum")]
        Petroleum
    }
}
