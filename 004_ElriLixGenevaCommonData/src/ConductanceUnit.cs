using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum ConductanceUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "nS")]
    nS,
    [EnumLocalization(EnumLocalizationType.String, "µS")]
    uS,
    [EnumLocalization(EnumLocalizationType.String, "mS")]
    mS,
    [EnumLocalization(EnumLocalizationType.String, "S")]
    S
  }
}
