/*
 * Holds pH-specific probe settings, each with its range and default, and encodes them into a
 * 60-word array in the order pHResultConverter.TopHSpecificProbeDefinition decodes them. A
 * single-byte setting either fills a whole word or shares one with a partner, the first in the low
 * byte. CreateWithHardCodedValues returns a fixed set of values that does not come from any probe.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Measurement;

namespace ElriLix.Geneva.Measurement
{
  //IntelliCAL definition obtained with the Read Parameter Command over the Probe Register Machine 
  public class pHSpecificProbeDefinition
  {

    public UInt16 CalibrationReminderOptions { get; internal set; }
    public byte CalibrationReminderDefault { get; internal set; }
    public UInt16 CheckStandardReminderOptions { get; internal set; }
    public byte CheckReminderDefault { get; internal set; }
    public float CheckLimitMin { get; internal set; }
    public float CheckLimitMax { get; internal set; }
    public float CheckLimitDefault { get; internal set; }
    public byte MinCalibrationOptionsMin { get; internal set; }
    public byte MinCalibrationOptionsMax { get; internal set; }
    public byte MinCalibrationDefault { get; internal set; }

    /// <summary>
    /// Slope limits are whole words, unlike the float Slope of a calibration result. The hard-coded
    /// set uses 1 to 10 with a default of 5.
    /// </summary>
    public UInt16 SlopeMin { get; internal set; }
    public UInt16 SlopeMax { get; internal set; }
    public UInt16 SlopeLimitDefault { get; internal set; }
    public byte CalibrationBufferSets { get; internal set; }
    public byte CalibrationBufferSetDefault { get; internal set; }
    public byte ResponseTimeOptions { get; internal set; }
    public byte ResponseTimeDefault { get; internal set; }
    public byte ImpedanceMeasurement { get; internal set; }
    public UInt16 FastStabCriteria { get; internal set; }
    public UInt16 MediumStabCriteria { get; internal set; }
    public UInt16 SlowStabCriteria { get; internal set; }
    public UInt16 NoSpeedStabCriteria { get; internal set; }


    public float ManualTemperatureMin { get; internal set; }
    public float ManualTemperatureMax { get; internal set; }
    public float ManualTemperatureDefault { get; internal set; }
    public float ManualTemperatureValue { get; internal set; }

    internal UInt16[] ToUshortArray()
    {
      // The fields fill the first 30 words, sixteen single words plus seven two-word floats, and
      // the remaining words stay zero.
      UInt16[] message = new UInt16[60];

      int i = 0;

      DataConverter.AddUshort(message, CalibrationReminderOptions, ref i);
      // The byte is widened to a full word, so the decoder's i++ after reading one byte stays
      // aligned.
      DataConverter.AddUshort(message, CalibrationReminderDefault, ref i);
      DataConverter.AddUshort(message, CheckStandardReminderOptions, ref i);
      DataConverter.AddUshort(message, CheckReminderDefault, ref i);

      DataConverter.AddFloatFile(message, CheckLimitMin, ref i);
      DataConverter.AddFloatFile(message, CheckLimitMax, ref i);
      DataConverter.AddFloatFile(message, CheckLimitDefault, ref i);
      // Paired bytes share one word, with the second shifted into the high byte. The hard-coded
      // Min 1 and Max 3 give 1 + 768 = 769 (0x0301).
      DataConverter.AddUshort(message, (UInt16)(MinCalibrationOptionsMin + (MinCalibrationOptionsMax<<8)), ref i);
      DataConverter.AddUshort(message, MinCalibrationDefault, ref i);

      DataConverter.AddUshort(message, SlopeMin, ref i);
      DataConverter.AddUshort(message, SlopeMax, ref i);
      DataConverter.AddUshort(message, SlopeLimitDefault, ref i);
      // The hard-coded ResponseTimeOptions 248 with default 2 give 248 + 512 = 760.
      // CalibrationBufferSets 254 with default 0 stays 254.
      DataConverter.AddUshort(message, (UInt16)(CalibrationBufferSets + (CalibrationBufferSetDefault << 8)), ref i);
      DataConverter.AddUshort(message, (UInt16)(ResponseTimeOptions + (ResponseTimeDefault << 8)), ref i);
      DataConverter.AddUshort(message, ImpedanceMeasurement, ref i);

      DataConverter.AddUshort(message, FastStabCriteria, ref i);
      DataConverter.AddUshort(message, MediumStabCriteria, ref i);
      DataConverter.AddUshort(message, SlowStabCriteria, ref i);
      DataConverter.AddUshort(message, NoSpeedStabCriteria, ref i);

      DataConverter.AddFloatFile(message, ManualTemperatureMin, ref i); 
      DataConverter.AddFloatFile(message, ManualTemperatureMax, ref i); 
      DataConverter.AddFloatFile(message, ManualTemperatureDefault, ref i); 
      DataConverter.AddFloatFile(message, ManualTemperatureValue, ref i); 

      return message;

    }


    /// <summary>
    /// Returns fixed values rather than ones read from a probe. ToUshortArray can turn them into
    /// words that TopHSpecificProbeDefinition reads back.
    /// </summary>
    internal static pHSpecificProbeDefinition CreateWithHardCodedValues()
    {
      pHSpecificProbeDefinition o = new pHSpecificProbeDefinition()
      {
        //0x0100
        CalibrationReminderOptions = 0x71C0,
        CalibrationReminderDefault = 0x10,

        // 0x0160
        CheckStandardReminderOptions = 0xFC00,
        CheckReminderDefault = 0x10,

        // 0x0400
        CheckLimitMin = 0.005f,
        CheckLimitMax = 1.000f,
        CheckLimitDefault = 0.05f,
        MinCalibrationOptionsMin = 1,
        MinCalibrationOptionsMax = 3,
        MinCalibrationDefault = 1,
      
        // 0x0600
        SlopeMin = 1,
        SlopeMax = 10,
        SlopeLimitDefault = 5,
        CalibrationBufferSets = 254,
        CalibrationBufferSetDefault = 0,
        ResponseTimeOptions = 248,
        ResponseTimeDefault = 2,
        ImpedanceMeasurement = 0,

        // 0x0280
        FastStabCriteria = 100,
        MediumStabCriteria = 17,
        SlowStabCriteria = 4,
        NoSpeedStabCriteria = 100,

        // 0x0380
        ManualTemperatureMin = 0f,
        ManualTemperatureMax = 80f,
        ManualTemperatureDefault = 25f,
        ManualTemperatureValue = 25f
      };

      return o;

    }

  }
}
