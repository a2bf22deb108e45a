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
        [EnumLocalization(EnumLocalizationType.Global, "Regular")]
        Regular,

        /// <summary>
        /// KF.
        /// </summary>
       [EnumLocalization(EnumLocalizationType.Global, "Karl Fischer")]
        KF,

        /// <summary>
        /// Petroleum.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Global, "Petroleum")]
        Petroleum
    }
}
