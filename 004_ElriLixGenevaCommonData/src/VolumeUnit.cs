using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum VolumeUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µL")]
        uL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "%")]
        Percent
    }
}
