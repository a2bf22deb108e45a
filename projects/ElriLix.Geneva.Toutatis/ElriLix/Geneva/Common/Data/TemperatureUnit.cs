/*
 * Temperature scales with their displayed symbols; Kelvin shows as K, with no degree sign.
 * Fahrenheit is 0, so it is the default.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum TemperatureUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "°F")]
        Fahrenheit,
        [EnumLocalization(EnumLocalizationType.Description, "°C")]
        Celsius,
        [EnumLocalization(EnumLocalizationType.Description, "K")]
        Kelvin
    }
}
