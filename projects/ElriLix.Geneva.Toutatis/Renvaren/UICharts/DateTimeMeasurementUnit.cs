/*
 * Date-time step sizes whose values count seconds for Second through Month, with Undefined as
 * zero.
 */
namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for DateTimeMeasurementUnit.
	/// </summary>
	public enum DateTimeMeasurementUnit : uint
	{
		Undefined = 0,
		Second = 1, 
		Minute = 60, 
		Hour = 60 * 60,
		Day = 60 * 60 * 24,			
		Week = 60 * 60 * 24 * 7,		
		Month = 60 * 60 * 24 * 365 / 12,
		Quarter = 7889400,
		Year = 31557600	
	}

}
