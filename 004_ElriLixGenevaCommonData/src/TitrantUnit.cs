using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum TitrantUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mmol/L")]
        mmolPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mol/L")]
        molPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "meq/L")]
        meqPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "eq/L")]
        eqPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/mL")]
        mgPermL
    }
}
