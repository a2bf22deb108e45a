using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum AutomaticTitratorOnlyTitrantUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "mmol/L")]
    mmolPerL,
    [EnumLocalization(EnumLocalizationType.String, "mol/L")]
    molPerL,
    [EnumLocalization(EnumLocalizationType.String, "meq/L" )]
    meqPerL,
    [EnumLocalization(EnumLocalizationType.String, "eq/L")]
    eqPerL
  }
}
