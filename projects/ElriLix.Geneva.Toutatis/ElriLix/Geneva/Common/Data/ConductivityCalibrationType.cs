/*
 * Chooses between fixed and manual conductivity calibration, with implicit values 0 and 1.
 */
namespace ElriLix.Geneva.Common.Data
{
	public enum ConductivityCalibrationType
	{
		Fixed,
		Manual,
  }
}
