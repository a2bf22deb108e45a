using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum VoltageUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "nV")]
        nV,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µV")]
        uV,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mV")]
        mV,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "V")]
        V
    }
}
