namespace ElriLix.Geneva.Common.Data
{
	public enum ParameterId
	{
		Undefined = 0,
		Generic = 1,
		pH = 2,
		Conductivity = 3,
		LDO = 4,
		ISE = 5,
		ORP = 6,
		Temp = 7,
		VpH = 8,
		BOD = 9,
		MpH = 10,
		ISE_1 = 11,
		ORP_1 = 12,
		PtPt = 13,

		/// <summary>Analog current input, 1 to 20 mA.</summary>
		CurrentInput1to20mA = 14,
		/// <summary>Analog current input, 4 to 20 mA.</summary>
		CurrentInput4to20mA = 15,
		/// <summary>Analog voltage input, 0 to 5 V.</summary>
		VoltageInput0to5V = 16,
		/// <summary>Analog voltage input, 0 to 10 V.</summary>
		VoltageInput0to10V = 17,
		ISEAmmonium = 18,
		ISECalcium = 19,
		ISEChloride = 20,
		ISEFluoride = 21,
		ISENitrate = 22,
		ISEPotassium = 23,
		ISESodium = 24,
		Turbidity = 25,
		BuretteAdjust,
		LegacyAdapterReset,
		T50Plus
  }
}
