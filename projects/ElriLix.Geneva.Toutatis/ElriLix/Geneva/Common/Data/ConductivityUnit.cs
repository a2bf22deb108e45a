/*
 * Lists conductivity units, each tagged with its symbol; the µS/cm on uSPerCm is the same text
 * MeasurementUnit returns for conductivity.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum ConductivityUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "µS/cm")]
    uSPerCm,
    [EnumLocalization(EnumLocalizationType.Description, "mS/cm")]
    mSPerCm,
    [EnumLocalization(EnumLocalizationType.Description, "S/cm")]
    SPerCm,
    [EnumLocalization(EnumLocalizationType.Description, "S/m")]
    SPerM
  }
}
