using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum ConductivityUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "µS/cm")]
    uSPerCm,
    [EnumLocalization(EnumLocalizationType.String, "mS/cm")]
    mSPerCm,
    [EnumLocalization(EnumLocalizationType.String, "S/cm")]
    SPerCm,
    [EnumLocalization(EnumLocalizationType.String, "S/m")]
    SPerM
  }
}
