using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum TemperatureUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "°F")]
        Fahrenheit,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "°C")]
        Celsius,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "K")]
        Kelvin
    }
}
