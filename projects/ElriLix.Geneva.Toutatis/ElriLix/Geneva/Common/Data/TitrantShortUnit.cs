/*
 * Short concentration symbols for a titrant. Each member has the same value as its long form in
 * TitrantUnit; for example, mN and meqPerL are both 2.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum TitrantShortUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "mM")]
        mM,
        [EnumLocalization(EnumLocalizationType.Description, "M")]
        M,
        [EnumLocalization(EnumLocalizationType.Description, "mN")]
        mN,
        [EnumLocalization(EnumLocalizationType.Description, "N")]
        N,
        [EnumLocalization(EnumLocalizationType.Description, "mg/mL")]
        mgPermL
    }
}
