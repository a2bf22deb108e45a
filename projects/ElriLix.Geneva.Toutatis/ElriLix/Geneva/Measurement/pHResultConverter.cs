/*
 * Extension methods that decode word arrays into pH objects: a specific probe definition, one
 * detailed calibration result, and a history of short calibration records. Each method checks a
 * minimum length first and turns any exception during decoding into null, so callers get either a
 * filled object or null. Reads advance a shared index. Where two bytes share a word, the first
 * read leaves the index in place and the second increments it.
 */
using System;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Measurement
{
  static class pHResultConverter
  {
    internal static pHSpecificProbeDefinition TopHSpecificProbeDefinition(this UInt16[] data)
    {
      pHSpecificProbeDefinition probeDefinition = new pHSpecificProbeDefinition();
      // Arrays shorter than 22 words yield null before any read.
      if (data.Length < 22)
      {
        return null;
      }
      try
      {
        int i = 0;

        // A byte without a partner takes a whole word: its first byte is read and i++ skips the
        // rest, which matches the full words written by pHSpecificProbeDefinition.ToUshortArray.
        probeDefinition.CalibrationReminderOptions = DataConverter.ToWord(data, ref i);
        probeDefinition.CalibrationReminderDefault = DataConverter.ToBytes(data, i++)[0];
        probeDefinition.CheckStandardReminderOptions = DataConverter.ToWord(data, ref i);
        probeDefinition.CheckReminderDefault = DataConverter.ToBytes(data, i++)[0];

        probeDefinition.CheckLimitMin = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.CheckLimitMax = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.CheckLimitDefault = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.MinCalibrationOptionsMin = DataConverter.ToBytes(data, i)[0];
        probeDefinition.MinCalibrationOptionsMax = DataConverter.ToBytes(data, i++)[1];
        probeDefinition.MinCalibrationDefault = DataConverter.ToBytes(data, i++)[0];

        probeDefinition.SlopeMin = DataConverter.ToWord(data, ref i);
        probeDefinition.SlopeMax = DataConverter.ToWord(data, ref i);
        probeDefinition.SlopeLimitDefault = DataConverter.ToWord(data, ref i);
        probeDefinition.CalibrationBufferSets = DataConverter.ToBytes(data, i)[0];
        probeDefinition.CalibrationBufferSetDefault = DataConverter.ToBytes(data, i++)[1];
        probeDefinition.ResponseTimeOptions = DataConverter.ToBytes(data, i)[0];
        probeDefinition.ResponseTimeDefault = DataConverter.ToBytes(data, i++)[1];

        probeDefinition.ImpedanceMeasurement = DataConverter.ToBytes(data, i++)[0];
        probeDefinition.FastStabCriteria = DataConverter.ToWord(data, ref i);
        probeDefinition.MediumStabCriteria = DataConverter.ToWord(data, ref i);
        probeDefinition.SlowStabCriteria = DataConverter.ToWord(data, ref i);
        probeDefinition.NoSpeedStabCriteria = DataConverter.ToWord(data, ref i);

        probeDefinition.ManualTemperatureMin = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.ManualTemperatureMax = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.ManualTemperatureDefault = DataConverter.ToFloatFile(data, ref i);
        probeDefinition.ManualTemperatureValue = DataConverter.ToFloatFile(data, ref i);
      }
      catch (Exception)
      {
        return null;
      }
      return probeDefinition;
    }

    internal static pHIntellicalCalibrationResult TopHCalibrationResult(this UInt16[] data)
    {
      // At least 102 words are required. Exactly 108 marks Version 3, and any other length marks
      // Version 1.
      const int pHUshortsCount = 102;
      int index = 0;

      if (data.Length < pHUshortsCount)
      {
        return null;
      }

      pHIntellicalCalibrationResult result = new pHIntellicalCalibrationResult();
      try
      {
        // compute size to set version
        result.Version = (data.Length == 108) ? 3 : 1;

        // Insert values in points
        ushort flags = DataConverter.ToWord(data, ref index);
        // Only bit 0 counts: a flag word of 0x0003 sets Poor, and 0x0002 does not.
        result.Poor = ((flags & 1) == 1);
        index++; // "24 internal error codes" not used

        // first section
        UInt16 year = DataConverter.ToWord(data, ref index);
        byte month = DataConverter.ToBytes(data, index)[0];
        byte day = DataConverter.ToBytes(data, index++)[1];
        byte hour = DataConverter.ToBytes(data, index)[0];
        byte minute = DataConverter.ToBytes(data, index++)[1];
        byte second = DataConverter.ToBytes(data, index)[0];
        index++;
        // An invalid packed date, such as month 0, makes the DateTime constructor throw, and the
        // catch returns null.
        result.Date = new DateTime(year, month, day, hour, minute, second); //ignores day of week

        // second section
        result.UserId = DataConverter.ToString(data, ref index, 6);

        // Calibration Summary
        result.pHIso = DataConverter.ToFloatFile(data, ref index);
        result.Slope = DataConverter.ToFloatFile(data, ref index);
        result.Offset = DataConverter.ToFloatFile(data, ref index);
        result.Fr2 = DataConverter.ToFloatFile(data, ref index);
        UInt16 numberOfBuffers = DataConverter.ToWord(data, ref index);
        index++; // Is AutoReco reserved

        // Buffer fields come from four parallel arrays with two words per entry, the same offsets
        // ToUshortArray writes. Three buffers yield two slope/offset pairs, read at offsets 56 and
        // 68 plus two words per pair. Zero buffers skip the loop and yield none.
        for (int i = 0; i < numberOfBuffers; i++)
        {
          result.Buffers.Add(new pHStandardBuffer()
          {
            Index = (int)DataConverter.ToWord(data, index + (i * 2)),
            pHAtStandardTemperature = DataConverter.ToFloatFile(data, index + 14 + (i * 2)),
            Measure = new Voltage(DataConverter.ToFloatFile(data, index + 28 + (i * 2))),
            Temperature = new Celsius(DataConverter.ToFloatFile(data, index + 42 + (i * 2)))
          });
          // add slope/offset between each buffer, not after the last
          if (i != (numberOfBuffers - 1))
          {
            result.SlopeOffsets.Add(new SlopeOffset()
            {
              Slope = DataConverter.ToFloatFile(data, index + 56 + (i * 2)),
              Offset = DataConverter.ToFloatFile(data, index + 68 + (i * 2))
            });
          }
        }
        // 5 buffers
        index += 80; // end section 2

      }
      catch (Exception)
      {
        return null;
      }
      return result;
    }


    internal static pHCalibrationHistory TopHCalibrationHistory(this UInt16[] data)
    {
      int index = 0;
      // At most 42 records are kept, and arrays under 42 * 6 = 252 words yield null.
      const int size = 42;

      if (data.Length < size * 6)
      {
        return null;
      }
      var history = new pHCalibrationHistory();

      try
      {
        long timeInSec = 0;

        // get last calibrations, ignore longer calibration
        do
        {
          timeInSec = DataConverter.ToLong(data, ref index);
          DateTime date = new DateTime(1970, 1, 1).AddSeconds(timeInSec);
          float slope = DataConverter.ToFloatFile(data, ref index);
          float offset = DataConverter.ToFloatFile(data, ref index);

          if (timeInSec != 0)
          {
            history.Add(new pHIntellicalLightCalibrationResult()
            {
              Date = date,
              Slope = slope,
              Offset = offset
            });
          }

        } while (timeInSec != 0 && history.CalibrationResults.Count != size);
      }
      catch (Exception)
      {
        return null;
      }

      return history;
    }


  }
}
