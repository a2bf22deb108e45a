/*
 * Lists duration units from milliseconds to hours in ascending order, each tagged with its short
 * symbol.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum DurationUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "ms")]
    ms,
    [EnumLocalization(EnumLocalizationType.Description, "s")]
    s,
    [EnumLocalization(EnumLocalizationType.Description, "min")]
    min,
    [EnumLocalization(EnumLocalizationType.Description, "h")]
    h
  }
}
