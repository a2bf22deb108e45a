namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using  ElriLix.Geneva.WinCE.Tools;

    /// <summary>
	/// Type of a measurement
	/// </summary>
    public enum TitrationMeasurementType
	{
		/// <summary>
		/// pH measurement.
		/// </summary>
        [EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_pH")]
        pH,
		
		/// <summary>
		/// mV measurement.
		/// </summary>
		[EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Potential")]
        mV,
		
		/// <summary>
		/// uA measurement.
		/// </summary>
		[EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Current")]
        uA,
		
		/// <summary>
		/// uS/cm measurement.
		/// </summary>
		[EnumLocalization(EnumLocalizationType.ResourceName, "OrdinateType_Conductivity")]
        uSperCm
	}
}
