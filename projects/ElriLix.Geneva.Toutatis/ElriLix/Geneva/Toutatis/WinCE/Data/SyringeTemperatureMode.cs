namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using  ElriLix.Geneva.WinCE.Tools;
    /// <summary>
    /// Specifies a Syring temperature mode.
    /// </summary>
    public enum SyringeTemperatureMode
    {
        /// <summary>
        /// Syring is Automatic.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SyringeTemperatureMode_Automatic")]
        Automatic,

        /// <summary>
        /// Syring is Manual.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SyringeTemperatureMode_Manual")]
        Manual
    }
}
