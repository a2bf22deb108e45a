/*
 * Mass units from largest to smallest, kg, g and mg, each 1000 times the next, so kg is 0.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum WeightUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "kg")]
        kg,
        [EnumLocalization(EnumLocalizationType.Description, "g")]
        g,
        [EnumLocalization(EnumLocalizationType.Description, "mg")]
        mg,
    }
}
