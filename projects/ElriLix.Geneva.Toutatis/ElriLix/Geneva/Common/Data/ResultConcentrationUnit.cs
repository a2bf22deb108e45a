/*
 * Lists the units a result concentration can be given in, pairing each member with its displayed
 * symbol through EnumLocalization of the Description type. Members take implicit integer values in
 * declaration order, from mol at 0 to percent at 26, so inserting or moving a member renumbers
 * every one after it. Units shared with StandardConcentrationUnit do not all share a number.
 * eqPerL through mgPerL are 7 to 12 in both, but mgPermL is 14 here and 13 there, and eqPerKg is
 * 16 here and 0 there. Mapping between the two must therefore go by name or symbol, not by cast.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public enum ResultConcentrationUnit
    {
        [EnumLocalization(EnumLocalizationType.Description, "mol")]
        mol,
        [EnumLocalization(EnumLocalizationType.Description, "mmol")]
        mmol,
        [EnumLocalization(EnumLocalizationType.Description, "g")]
        g,
        [EnumLocalization(EnumLocalizationType.Description, "mg")]
        mg,
        /// <summary>
        /// Member names spell micro as u while the displayed symbol uses µ, here and in uL, ugPerL,
        /// ugPermL and ugPerG.
        /// </summary>
        [EnumLocalization(EnumLocalizationType.Description, "µg")]
        ug,
        [EnumLocalization(EnumLocalizationType.Description, "mL")]
        mL,
        [EnumLocalization(EnumLocalizationType.Description, "µL")]
        uL,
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
        [EnumLocalization(EnumLocalizationType.Description, "µg/L")]
        ugPerL,
        [EnumLocalization(EnumLocalizationType.Description, "mg/mL")]
        mgPermL,
        [EnumLocalization(EnumLocalizationType.Description, "µg/mL")]
        ugPermL,
        [EnumLocalization(EnumLocalizationType.Description, "eq/kg")]
        eqPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "meq/kg")]
        meqPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "mol/kg")]
        molPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "mmol/kg")]
        mmolPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "ppm")]
        ppm,
        [EnumLocalization(EnumLocalizationType.Description, "ppb")]
        ppb,
        [EnumLocalization(EnumLocalizationType.Description, "mg/kg")]
        mgPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "µg/g")]
        ugPerG,
        [EnumLocalization(EnumLocalizationType.Description, "mg/g")]
        mgPerG,
        [EnumLocalization(EnumLocalizationType.Description, "g/kg")]
        gPerKg,
        [EnumLocalization(EnumLocalizationType.Description, "%")]
        percent
    }
}
