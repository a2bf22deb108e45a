namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using ElriLix.Geneva.WinCE.Tools;
	
    /// <summary>
    /// Volume unit for syringe verification.
    /// </summary>
    public enum VolumeUnitForSyringeVerification
	{
		/// <summary>
		/// mL.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Global, "mL")]
		mL,

		/// <summary>
		/// %.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Global, "%")]
        Percent
	}
}
