using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum CellConstantUnit
  {
    [EnumLocalization(EnumLocalizationType.String, "cm-1")]
    PerCm
  }
}
