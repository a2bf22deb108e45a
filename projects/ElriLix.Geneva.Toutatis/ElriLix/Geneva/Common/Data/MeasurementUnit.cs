/*
 * Maps a MeasureId to its display unit string and to the matching unit enum member. GetUnitEnum
 * reuses GetMeasurementUnit's strings, so the two methods stay in step.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
  public static class MeasurementUnit
  {
    public static string GetMeasurementUnit(MeasureId measureId)
    {
      switch (measureId)
      {
        case MeasureId.pH: return "pH";
        case MeasureId.Conductivity: return "µS/cm";
        case MeasureId.mV: return "mV";
        case MeasureId.Current: return "µA";
        case MeasureId.Celsius: return "°C";
        case MeasureId.Kelvin: return "K";
        case MeasureId.Fahrenheit: return "°F";

        // Constant and any unlisted value yield an empty string.
        default:
          return string.Empty;
      }
    }

    public static Enum GetUnitEnum(MeasureId measureId)
    {
      switch (measureId)
      {
        // For example, Conductivity gives "µS/cm", which is the same text as the Description on
        // ConductivityUnit.uSPerCm, and both are passed to EnumHelper.ParseDescription.
        case MeasureId.Conductivity:
          return EnumHelper.ParseDescription(ConductivityUnit.uSPerCm, GetMeasurementUnit(MeasureId.Conductivity));
         
        case MeasureId.mV:
          return EnumHelper.ParseDescription(VoltageUnit.mV, GetMeasurementUnit(MeasureId.mV));
         
        case MeasureId.Current:
          return EnumHelper.ParseDescription(CurrentUnit.uA, GetMeasurementUnit(MeasureId.Current));
         
        case MeasureId.Celsius:
          return EnumHelper.ParseDescription(TemperatureUnit.Celsius, GetMeasurementUnit(MeasureId.Celsius));
 
        case MeasureId.Kelvin:
          return EnumHelper.ParseDescription(TemperatureUnit.Kelvin, GetMeasurementUnit(MeasureId.Kelvin));
         
        case MeasureId.Fahrenheit:
          return EnumHelper.ParseDescription(TemperatureUnit.Fahrenheit, GetMeasurementUnit(MeasureId.Fahrenheit));
      }
      // pH, Constant and unlisted values have no unit enum and return null.
      return null;
    }
  }
}
