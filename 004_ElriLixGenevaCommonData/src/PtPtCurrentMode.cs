using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PtPtCurrentMode
  {
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_DCCurrent")] 
    ContinuousImposedCurrent,
    [EnumLocalization(EnumLocalizationType.Ressource, "PtPtImposedMode_ACCurrent")] 
    AlternatingImposedCurrent
  }
}
