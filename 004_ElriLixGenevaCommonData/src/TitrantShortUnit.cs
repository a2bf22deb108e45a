using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum TitrantShortUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mM")]
        mM,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "M")]
        M,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mN")]
        mN,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "N")]
        N,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/mL")]
        mgPermL
    }
}
