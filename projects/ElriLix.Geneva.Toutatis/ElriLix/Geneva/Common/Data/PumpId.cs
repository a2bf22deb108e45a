/*
 * Lists the pumps: two internal ones sharing InternalPumpId's resource keys, plus an external
 * pump.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PumpId
  {
    [EnumLocalization(EnumLocalizationType.ResourceName, "PumpId_One")]
    One,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PumpId_Two")]
    Two,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PumpId_External")]
    External
  }
}
