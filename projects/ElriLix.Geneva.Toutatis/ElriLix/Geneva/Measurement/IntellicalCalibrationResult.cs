/*
 * Describes a calibration result decoded from a word array: an abstract base holds only the date,
 * the light result adds slope and offset, and the full pH result adds buffers, slope/offset pairs,
 * quality data and an encoder back to words. pHResultConverter.TopHCalibrationResult fills the
 * full result from data. ToUshortArray writes it back, and Version chooses a 102-word or a
 * 108-word layout.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{

  public class pHIntellicalLightCalibrationResult : IntellicalCalibrationResult
  {
    public Single Slope { get; set; }
    public Single Offset { get; set; }
  }

  public abstract class IntellicalCalibrationResult
  {
    public DateTime Date { get; set; }
  }

  public class pHIntellicalCalibrationResult : pHIntellicalLightCalibrationResult, ICloneable
  {
    public pHIntellicalCalibrationResult()
    {
      Buffers = new List<pHStandardBuffer>();
      SlopeOffsets = new List<SlopeOffset>();
    }

    public Object Clone()
    {
      // MemberwiseClone shares the list references, so both lists are rebuilt: adding or removing
      // entries on the copy leaves the original's lists alone, though the buffer and pair objects
      // stay shared.
      var copy = (pHIntellicalCalibrationResult)MemberwiseClone();
      copy.Buffers = new List<pHStandardBuffer>(Buffers);
      copy.SlopeOffsets = new List<SlopeOffset>(SlopeOffsets);
      return copy;
    }

    public Int32 Version { get; internal set; }
    /// <summary>
    /// FR2 en %
    /// </summary>
    public Single Fr2 { get; internal set; }

    public Boolean Poor { get; internal set; }
    public String UserId { get; set; }

    /// <summary>
    /// pHIso = pH which give offset = 0 V
    /// </summary>
    public Single pHIso { get; internal set; }

    public IList<pHStandardBuffer> Buffers { get; private set; }
    public IList<SlopeOffset> SlopeOffsets { get; private set; }
    public Single ZeroPH
    {
      // Example: pHIso 7, Offset 0 and Slope -59.16 give 7 - 0 = 7. A Slope of 0 makes the float
      // division yield infinity or NaN rather than throw.
      get { return (pHIso - (Offset / Slope)); }
    }
    public Single SlopeP
    {
      // Slope as a percentage of -59.16: -59.16 gives 100, and -56.8 gives about 96.0.
      get { return ((Slope * 100) / -59.16f); }
    }

    internal UInt16[] ToUshortArray()
    {
      // Without the two-word Version 3 prefix, 102 words hold six header words, six UserId words,
      // four two-word floats, two count words, 56 buffer words and 24 slope/offset words.
      UInt16[] message = new UInt16[(Version == 3) ? 108 : 102];
      int index = 0;

      if (Version == 3)
      {
        DataConverter.AddUshort(message, (ushort)Version, ref index);
        index++; // And write a SpecialVersion here to differentiate models of parameters that support same device structure, for example Hydrion.
      }

      //h_section
      DataConverter.AddUshort(message, (UInt16)(Poor ? 1 : 0), ref index);
      index++; //Internel Error Codes
      DataConverter.AddUshort(message, (UInt16)Date.Year, ref index);
      message[index++] = (UInt16)((Date.Month << 8) + Date.Day);
      message[index++] = (UInt16)((Date.Hour << 8) + Date.Minute);
      message[index++] = (UInt16)((Date.Second << 8) + DataConverter.ToInt(Date.DayOfWeek));

      //Measure results
      DataConverter.AddString(message, UserId, index);
      // AddString takes no ref index, so the six UserId words are skipped by hand.
      index += 6;
      DataConverter.AddFloatFile(message, pHIso, ref index);
      DataConverter.AddFloatFile(message, Slope, ref index);
      DataConverter.AddFloatFile(message, Offset, ref index);
      DataConverter.AddFloatFile(message, Fr2, ref index);
      DataConverter.AddUshort(message, (ushort)Buffers.Count, ref index);
      index++;

      // Buffers fill four parallel 14-word arrays (index, pH, measured value, temperature in
      // kelvin) at two words per entry, which leaves room for seven. Slope/offset pairs then fill
      // two 12-word arrays, which leaves room for six.
      int count = 0;
      foreach (var buffer in Buffers)
      {
        DataConverter.AddUshort(message, (ushort)buffer.Index, index + (count * 2));
        DataConverter.AddFloatFile(message, (float)buffer.pHAtStandardTemperature, index + 14 + (count * 2));
        DataConverter.AddFloatFile(message, (float)buffer.Measure.Value, index + 28 + (count * 2));
        DataConverter.AddFloatFile(message, (float)buffer.Temperature.ConvertTo(TemperatureUnit.Kelvin), index + 42 + (count * 2));
        count++;
      }
      index += 56;

      int count2 = 0;
      foreach (var slopeOffset in SlopeOffsets)
      {
        DataConverter.AddFloatFile(message, (float)slopeOffset.Slope, index + (count2 * 2));
        DataConverter.AddFloatFile(message, (float)slopeOffset.Offset, index + 12 + (count2 * 2));
        count2++;
      }

      index += 24;

      //f_section
      //0 (lrc) is not in this array, handle codecs directly

      return message;
    }


    internal static pHIntellicalCalibrationResult CreateWithHardCodedValues()
    {
      // Version 1 selects the 102-word layout, and this slope gives SlopeP 100 and ZeroPH 7.
      pHIntellicalCalibrationResult o =
        new pHIntellicalCalibrationResult()
        {
          Date = DateTime.MinValue,
          Slope = -59.16f,
          Offset = 0f,
          Version = 0x01,
          Fr2 = 1f,
          Poor = false,
          UserId = "HARDCODED",
          pHIso = 7f
        };

      pHStandardBuffer point =
        new pHStandardBuffer()
        {
          Index = 8,
          Measure = new Voltage(177.15),
          pHAtStandardTemperature = 4.002,
          Temperature = new Celsius(24.5)
        };

      o.Buffers.Add(point);

      SlopeOffset s =
        new SlopeOffset()
        {
          Slope = -59.15999984741211,
          Offset = 0.0
        };

      o.SlopeOffsets.Add(s);

      return o;

    }

  }


}
