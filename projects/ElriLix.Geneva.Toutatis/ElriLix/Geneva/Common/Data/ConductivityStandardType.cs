/*
 * Lists the conductivity calibration standards, which are KCl and NaCl solutions. Each member
 * carries Description-type EnumLocalization text giving the solution's concentration, its
 * conductivity and a 25°C reference temperature.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public enum ConductivityStandardType
  {
    /// <summary>
    /// Values are numbered explicitly from 0 to 9, so reordering the declarations leaves each
    /// standard's number unchanged.
    /// </summary>
    [EnumLocalization(EnumLocalizationType.Description, "1D KCl, 111.3mS/cm - 25°C")]
    KCl_1D = 0,
    [EnumLocalization(EnumLocalizationType.Description, "0.1D KCl, 12.85mS/cm - 25°C")]
    KCl_0_1D = 1,
    [EnumLocalization(EnumLocalizationType.Description, "0.01D KCl, 1408µS/cm - 25°C")]
    KCl_0_01D = 2,
    [EnumLocalization(EnumLocalizationType.Description, "0.1M KCl, 12.88mS/cm - 25°C")]
    KCl_0_1M = 3,
    [EnumLocalization(EnumLocalizationType.Description, "0.01M KCl, 1413µS/cm - 25°C")]
    KCl_0_01M = 4,
    [EnumLocalization(EnumLocalizationType.Description, "0.001M KCl, 146.93µS/cm - 25°C")]
    KCl_0_001M = 5,
    [EnumLocalization(EnumLocalizationType.Description, "NaCl, 18mS/cm - 25°C")]
    NaCl_18mSPerCm = 6,
    [EnumLocalization(EnumLocalizationType.Description, "NaCl, 1000µS/cm - 25°C")]
    NaCl_1000uSPerCm = 7,
    [EnumLocalization(EnumLocalizationType.Description, "NaCl, 0.05%, 1015µS/cm - 25°C")]
    NaCl_0_05Percent = 8,
    [EnumLocalization(EnumLocalizationType.Description, "NaCl, 25µS/cm - 25°C")]
    NaCl_25uSPerCm = 9
  }
}
