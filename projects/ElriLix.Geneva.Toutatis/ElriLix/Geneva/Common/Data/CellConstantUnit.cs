/*
 * Holds the single cell constant unit, reciprocal centimetre, shown as cm-1.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum CellConstantUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "cm-1")]
    PerCm
  }
}
