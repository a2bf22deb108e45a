/*
 * Combines the voltage and current imposed modes with NoImposedSignal, which has no attribute.
 * Member order differs from PtPtVoltageMode and PtPtCurrentMode. For example,
 * ContinuousImposedCurrent is 2 here but 0 in PtPtCurrentMode, so values must be mapped rather
 * than cast.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtWorkingMode
  {
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_DCVoltage")]
    ContinuousImposedVoltage,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_SwitchDCVoltage")]
    ContinuousSwitchImposedVoltage,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_DCCurrent")]
    ContinuousImposedCurrent,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_ACVoltage")]
    AlternatingImposedVoltage,
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_ACCurrent")]
    AlternatingImposedCurrent,
    NoImposedSignal
  }
}
