using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum DurationUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "ms")]
    ms,
    [EnumLocalization(EnumLocalizationType.String, "s")]
    s,
    [EnumLocalization(EnumLocalizationType.String, "min")]
    min,
    [EnumLocalization(EnumLocalizationType.String, "h")]
    h
  }
}
