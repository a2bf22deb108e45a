/*
 * Lists titrant concentration units in molar and equivalent forms, each tagged with a
 * Description-type EnumLocalization string holding its symbol, such as mmol/L.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum AutomaticTitratorOnlyTitrantUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "mmol/L")]
    mmolPerL,
    [EnumLocalization(EnumLocalizationType.Description, "mol/L")]
    molPerL,
    [EnumLocalization(EnumLocalizationType.Description, "meq/L" )]
    meqPerL,
    [EnumLocalization(EnumLocalizationType.Description, "eq/L")]
    eqPerL
  }
}
