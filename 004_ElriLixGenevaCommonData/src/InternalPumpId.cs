using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum InternalPumpId
  {
    [EnumLocalization(EnumLocalizationType.Ressource, "PumpId_One")]
    One,
    [EnumLocalization(EnumLocalizationType.Ressource, "PumpId_Two")]
    Two
  }
}
