/*
 * Voltage units ordered from smallest to largest, each step a factor of 1000, so nV is 0 and V is
 * 3.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum VoltageUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "nV")]
        nV,
        [EnumLocalization(EnumLocalizationType.Description, "µV")]
        uV,
        [EnumLocalization(EnumLocalizationType.Description, "mV")]
        mV,
        [EnumLocalization(EnumLocalizationType.Description, "V")]
        V
    }
}
