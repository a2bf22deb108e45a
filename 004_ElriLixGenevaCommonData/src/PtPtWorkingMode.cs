using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtWorkingMode
  {
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_DCVoltage")]
    ContinuousImposedVoltage,
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_SwitchDCVoltage")]
    ContinuousSwitchImposedVoltage,
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_DCCurrent")]
    ContinuousImposedCurrent,
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_ACVoltage")]
    AlternatingImposedVoltage,
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_ACCurrent")]
    AlternatingImposedCurrent,
    NoImposedSignal
  }
}
