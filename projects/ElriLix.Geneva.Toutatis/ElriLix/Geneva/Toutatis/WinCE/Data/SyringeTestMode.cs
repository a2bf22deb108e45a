namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using  ElriLix.Geneva.WinCE.Tools;
    /// <summary>
    /// Specifies the test mode for the syringe test.
    /// </summary>
    public enum SyringeTestMode
    {
        /// <summary>
        /// The test is fully automated.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SyringeTestMode_FullyAutomated")]
        FullyAutomated,

        /// <summary>
        /// The test is partially automated.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SyringeTestMode_PartiallyAutomated")]
        PartiallyAutomated,

        /// <summary>
        /// The test just dispenses rights volume. The user has to press on skip to validate syringe test.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "SyringeTestMode_DispenseOnly")]
        DispenseOnly
    }
}
