/*
 * Lists amount units for volume and mass, each tagged with a Description-type EnumLocalization
 * string holding its symbol, such as µL.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum AmountUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "µL")]
    uL,
    [EnumLocalization(EnumLocalizationType.Description, "mL")]
    mL,
    [EnumLocalization(EnumLocalizationType.Description, "g")]
    g,
    [EnumLocalization(EnumLocalizationType.Description, "mg")]
    mg
  }
}
