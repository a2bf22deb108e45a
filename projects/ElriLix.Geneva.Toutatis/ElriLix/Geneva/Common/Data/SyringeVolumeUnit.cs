/*
 * Syringe volume units, mL at 0 and Percent at 1, whereas VolumeUnit numbers these 1 and 2.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum SyringeVolumeUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.Description, "%")]
        Percent,
    }
}
