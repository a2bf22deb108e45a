using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum AmountUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "µL")]
    uL,
    [EnumLocalization(EnumLocalizationType.String, "mL")]
    mL,
    [EnumLocalization(EnumLocalizationType.String, "g")]
    g,
    [EnumLocalization(EnumLocalizationType.String, "mg")]
    mg
  }
}
