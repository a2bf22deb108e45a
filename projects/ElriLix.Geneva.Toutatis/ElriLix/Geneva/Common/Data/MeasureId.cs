namespace ElriLix.Geneva.Common.Data
{
	public enum MeasureId
	{
		mV = 0,
		pH,
		Conductivity,
		Current,
		Celsius,
		Kelvin,
		Fahrenheit,
    //Not a real MeasureId... usable as threshold constant for several measure
    Constant
  }
}
