/*
 * Calibration modes Auto, Fixed and Manual, with no EnumLocalization labels.
 */
namespace ElriLix.Geneva.Common.Data
{
    public enum pHCalibrationType
    {
        Auto,
        Fixed,
        Manual
    }
}
