/*
 * Lists the two internal pumps, using the same resource keys as the One and Two members of PumpId.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum InternalPumpId
  {
    [EnumLocalization(EnumLocalizationType.ResourceName, "PumpId_One")]
    One,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PumpId_Two")]
    Two
  }
}
