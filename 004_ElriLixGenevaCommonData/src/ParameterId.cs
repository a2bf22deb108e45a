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
		PtPt = 13
  }
}
