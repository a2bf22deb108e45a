using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum PumpId
  {
    [EnumLocalization(EnumLocalizationType.Ressource, "PumpId_One")]
    One,
    [EnumLocalization(EnumLocalizationType.Ressource, "PumpId_Two")]
    Two,
    [EnumLocalization(EnumLocalizationType.Ressource, "PumpId_External")]
    External
  }
}
