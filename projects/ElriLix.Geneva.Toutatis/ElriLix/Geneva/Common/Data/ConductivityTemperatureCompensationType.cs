/*
 * Lists the temperature compensation modes for conductivity readings. The first four carry
 * ResourceName-type EnumLocalization keys rather than literal text. Ultrapure, declared last, has
 * no attribute, and all members take implicit values from 0 to 4.
 */
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
	public enum ConductivityTemperatureCompensationType
	{
    [EnumLocalization(EnumLocalizationType.ResourceName, "TemperatureCompensation_None")]
    None,
    [EnumLocalization(EnumLocalizationType.ResourceName, "TemperatureCompensation_Linear")]
		Linear,
		[EnumLocalization(EnumLocalizationType.ResourceName, "TemperatureCompensation_NaturalWater25C")]
    NaturalWater25C,
    [EnumLocalization(EnumLocalizationType.ResourceName, "TemperatureCompensation_NaturalWater20C")]
    NaturalWaterGermanDrinkingWaterRegulation20C,
    /// <summary>Ultrapure water compensation (stored by name with the results).</summary>
    Ultrapure
  }
}
