using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtVoltageMode
  {
    /// <summary>
    /// Continuous
    /// </summary>
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_DCVoltage")]
    ContinuousImposedVoltage,
    /// <summary>
    /// AC
    /// </summary>
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_ACVoltage")]
    AlternatingImposedVoltage,
    /// <summary>
    /// 2s on 8s off
    /// </summary>
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_SwitchDCVoltage")]
    ContinuousSwitchImposedVoltage
  }
}
