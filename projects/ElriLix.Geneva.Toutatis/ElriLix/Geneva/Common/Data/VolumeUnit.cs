/*
 * Volume units shown as µL, mL or %, numbered 0 to 2 in that order, so uL is the default.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum VolumeUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "µL")]
        uL,
        [EnumLocalization(EnumLocalizationType.Description, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.Description, "%")]
        Percent
    }
}
