using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
	public enum ConductivityTemperatureCompensationType
	{
    [EnumLocalization(EnumLocalizationType.Ressource, "TemperatureCompensation_None")]
    None,
    [EnumLocalization(EnumLocalizationType.Ressource, "TemperatureCompensation_Linear")]
		Linear,
		[EnumLocalization(EnumLocalizationType.Ressource, "TemperatureCompensation_NaturalWater25C")]
    NaturalWater25C,
    [EnumLocalization(EnumLocalizationType.Ressource, "TemperatureCompensation_NaturalWater20C")]
    NaturalWaterGermanDrinkingWaterRegulation20C
  }
}
