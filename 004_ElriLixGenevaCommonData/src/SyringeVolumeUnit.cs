using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum SyringeVolumeUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "%")]
        Percent,
    }
}
