using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum CurrentUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "nA")]
    nA,
    [EnumLocalization(EnumLocalizationType.String, "µA")]
    uA,
    [EnumLocalization(EnumLocalizationType.String, "mA")]
    mA,
    [EnumLocalization(EnumLocalizationType.String, "A")]
    A
  }
}
