namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using  ElriLix.Geneva.WinCE.Tools;

    /// <summary>
	/// Volume calculation method.
	/// </summary>
    public enum TitrationVolumeCalculation
    {
		/// <summary>
		/// By difference.
		/// </summary>
		[EnumLocalization(EnumLocalizationType.ResourceName, "TitrationVolumeCalculation_ByDifference")]
        ByDifference,
		
		/// <summary>
		/// Cumulated.
		/// </summary>
		[EnumLocalization(EnumLocalizationType.ResourceName, "TitrationVolumeCalculation_Cumulated")]
		Cumulated,
	}
}
