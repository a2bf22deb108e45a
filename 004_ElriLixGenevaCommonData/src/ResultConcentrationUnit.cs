using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum ResultConcentrationUnit
    {
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mol")]
        mol,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mmol")]
        mmol,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "g")]
        g,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg")]
        mg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µg")]
        ug,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µL")]
        uL,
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
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µg/L")]
        ugPerL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/mL")]
        mgPermL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µg/mL")]
        ugPermL,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "eq/kg")]
        eqPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "meq/kg")]
        meqPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mol/kg")]
        molPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mmol/kg")]
        mmolPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "ppm")]
        ppm,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "ppb")]
        ppb,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/kg")]
        mgPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "µg/g")]
        ugPerG,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "mg/g")]
        mgPerG,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "g/kg")]
        gPerKg,
        [EnumLocalization(EnumLocalizationType.NotLocalized, "%")]
        percent,
    }
}
