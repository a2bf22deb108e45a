using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum StandardConcentrationUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "eq/kg")]
        eqPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "meq/kg")]
        meqPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mol/kg")]
        molPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mmol/kg")]
        mmolPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/g")]
        mgPerg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/kg")]
        mgPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "%")]
        percent,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "eq/L")]
        eqPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "meq/L")]
        meqPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mol/L")]
        molPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mmol/L")]
        mmolPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "g/L")]
        gPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/L")]
        mgPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/mL")]
        mgPermL,
    }
}
