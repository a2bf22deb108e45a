/*
 * Lists the units a standard's concentration can be given in, each tagged with its displayed
 * symbol. Its 14 symbols all appear in ResultConcentrationUnit, but the per-kilogram and percent
 * units come first, so eqPerKg is 0 here. The mg/g member is spelled mgPerg, with a lowercase g,
 * while ResultConcentrationUnit spells it mgPerG.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum StandardConcentrationUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "eq/kg")]
        eqPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "meq/kg")]
        meqPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "mol/kg")]
        molPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "mmol/kg")]
        mmolPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "mg/g")]
        mgPerg,
        [EnumLocalization(EnumLocalizationType.Description, "mg/kg")]
        mgPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "%")]
        percent,
        [EnumLocalization(EnumLocalizationType.Description, "eq/L")]
        eqPerL,
        [EnumLocalization(EnumLocalizationType.Description, "meq/L")]
        meqPerL,
        [EnumLocalization(EnumLocalizationType.Description, "mol/L")]
        molPerL,
        [EnumLocalization(EnumLocalizationType.Description, "mmol/L")]
        mmolPerL,
        [EnumLocalization(EnumLocalizationType.Description, "g/L")]
        gPerL,
        [EnumLocalization(EnumLocalizationType.Description, "mg/L")]
        mgPerL,
        [EnumLocalization(EnumLocalizationType.Description, "mg/mL")]
        mgPermL
    }
}
