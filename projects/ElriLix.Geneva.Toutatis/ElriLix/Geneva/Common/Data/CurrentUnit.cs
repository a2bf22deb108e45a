/*
 * Lists current units from nanoamperes to amperes, each tagged with its symbol; the µA on uA
 * matches MeasurementUnit's string for current.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum CurrentUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "nA")]
    nA,
    [EnumLocalization(EnumLocalizationType.Description, "µA")]
    uA,
    [EnumLocalization(EnumLocalizationType.Description, "mA")]
    mA,
    [EnumLocalization(EnumLocalizationType.Description, "A")]
    A
  }
}
