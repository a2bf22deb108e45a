using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtVoltageMode
  {
    /// <summary>
    /// Continuous
    /// </summary>
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_DCVoltage")]
    ContinuousImposedVoltage,
    /// <summary>
    /// AC
    /// </summary>
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_ACVoltage")]
    AlternatingImposedVoltage,
    /// <summary>
    /// 2s on 8s off
    /// </summary>
    [EnumLocalization(EnumLocalizationType.ResourceName, "PtPtImposedMode_SwitchDCVoltage")]
    ContinuousSwitchImposedVoltage
  }
}
