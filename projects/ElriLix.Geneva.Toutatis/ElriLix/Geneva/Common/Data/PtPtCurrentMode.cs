/*
 * Lists the two imposed-current modes, whose resource keys are shared with the same-named
 * PtPtWorkingMode members.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtCurrentMode
  {
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_DCCurrent")] 
    ContinuousImposedCurrent,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_ACCurrent")] 
    AlternatingImposedCurrent
  }
}
