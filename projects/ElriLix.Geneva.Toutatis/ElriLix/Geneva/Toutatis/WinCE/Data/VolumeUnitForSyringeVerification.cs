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
        [EnumLocalization(EnumLocalizationType.Description, "mL")]
		mL,

		/// <summary>
		/// %.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "%")]
        Percent
	}
}
