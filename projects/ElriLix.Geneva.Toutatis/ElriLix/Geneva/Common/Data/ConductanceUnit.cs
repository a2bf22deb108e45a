/*
 * Lists conductance units from nanosiemens to siemens in ascending order, each tagged with its
 * displayed symbol.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum ConductanceUnit
  {
    [EnumLocalization(EnumLocalizationType.Description, "nS")]
    nS,
    [EnumLocalization(EnumLocalizationType.Description, "µS")]
    uS,
    [EnumLocalization(EnumLocalizationType.Description, "mS")]
    mS,
    [EnumLocalization(EnumLocalizationType.Description, "S")]
    S
  }
}
