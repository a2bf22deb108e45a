/*
 * Defines ISE calibration records. The light result holds the sensitivity at 25 °C, E0 and the
 * detection limit. The full result adds header fields, text fields and a list of concentration
 * standards. A full result can be built as a fixed one-point placeholder, or serialised into a
 * 76-ushort register frame whose layout is fixed by position. That layout runs: header words, a
 * packed date, three fixed-width strings, a count/digits word, three parallel float arrays for the
 * standards, then the three light values.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using System.Linq;

namespace ElriLix.Geneva.Measurement
{
    public class ISEIntellicalLightCalibrationResult : IntellicalCalibrationResult
	{
        public float SensivityAt25C_S25PC { get; set; }
        public float StandarElectrodePotencial_E0 { get; set; }
		public float DetectionLimit_C0 { get; set; }
	}




    public class ISEIntellicalCalibrationResult : ISEIntellicalLightCalibrationResult
    {
        public ISEIntellicalCalibrationResult()
            :
            base()
        {
            ConcentrationStandards = new List<ISEConcentrationStandard>();
        }

        public int Version { get; internal set; }
        public bool Poor { get; internal set; }
        public ushort eCalType { get; internal set; }
        public string UserId { get; set; }
        public string ChemicalForm { get; set; }
        public string StdUnit { get; set; }
        public ushort NumberOfDigits { get; internal set; }
        public ushort NumberCalibrationPoints { get; internal set; }

        public IList<ISEConcentrationStandard> ConcentrationStandards { get; private set; }


        /// <summary>
        /// Builds a placeholder with Date set to DateTime.MinValue and "HARDCODED" in all three
        /// strings. It holds a single standard, which matches NumberCalibrationPoints = 1.
        /// </summary>
        internal static ISEIntellicalCalibrationResult CreateHardCodedCalibrationResult()
        {
            ISEIntellicalCalibrationResult calibrationResult = new ISEIntellicalCalibrationResult()
            {
                Version = 1,
                Poor = false,
                eCalType = 0,
                Date = DateTime.MinValue,
                UserId = "HARDCODED",
                ChemicalForm = "HARDCODED",
                StdUnit = "HARDCODED",
                NumberOfDigits = 4,
                NumberCalibrationPoints = 1,

                SensivityAt25C_S25PC = -59.16f,
                StandarElectrodePotencial_E0 = 0,
                DetectionLimit_C0 = 0
            };

            ISEConcentrationStandard standard = new ISEConcentrationStandard
            {
                Measure = new Voltage(177.15),
                Concentration = 4.002,
                Temperature = new Celsius(24.5)
            };

            calibrationResult.ConcentrationStandards.Add(standard);

            return calibrationResult;
        }

        internal ushort[] ToUshortArray()
        {
            ushort[] dataFrame = new ushort[76];
            int currentUshortIndex = 0;
            
            DataConverter.AddUshort(dataFrame, (ushort)Version, ref currentUshortIndex);
            currentUshortIndex++;

            DataConverter.AddUshort(dataFrame, (ushort)(this.Poor ? 1 : 0), ref currentUshortIndex);
            currentUshortIndex++;

            DataConverter.AddUshort(dataFrame, this.eCalType, ref currentUshortIndex);
            currentUshortIndex++;

            DataConverter.AddUshort(dataFrame, (ushort)(this.Date.Year), ref currentUshortIndex);
            // Month goes in the high byte and day in the low byte, so month 3 and day 9 give
            // 0x0309 (777). Hour/minute and second/day-of-week follow the same packing.
            dataFrame[currentUshortIndex++] = (ushort)((Date.Month << 8) + Date.Day);
            dataFrame[currentUshortIndex++] = (ushort)((Date.Hour << 8) + Date.Minute);
            dataFrame[currentUshortIndex++] = (ushort)((Date.Second << 8) + DataConverter.ToInt(Date.DayOfWeek));

            // The strings get fixed widths of 6, 6 and 4 words. The cursor advances by that width
            // whatever the string length, keeping the later fields at fixed positions.
            DataConverter.AddString(dataFrame, this.UserId, currentUshortIndex);
            currentUshortIndex += 6;

            DataConverter.AddString(dataFrame, this.ChemicalForm, currentUshortIndex);
            currentUshortIndex += 6;

            DataConverter.AddString(dataFrame, this.StdUnit, currentUshortIndex);
            currentUshortIndex += 4;

            // The standards count goes in the high byte and NumberOfDigits in the low byte; the
            // placeholder's one standard and 4 digits give 0x0104 (260).
            DataConverter.AddUshort(dataFrame, (ushort)((this.ConcentrationStandards.Count << 8) + this.NumberOfDigits), ref currentUshortIndex);
            currentUshortIndex++;

            int concentrationOffset = 0;
            foreach (var standard in this.ConcentrationStandards)
            {
                // Standard i writes its concentration at offset 2i, its measure at 14 + 2i and its
                // temperature in °C at 28 + 2i, each as a two-word float. This gives every array
                // room for seven standards.
                DataConverter.AddFloatFile(dataFrame, (float)standard.Concentration, currentUshortIndex + concentrationOffset * 2);
                DataConverter.AddFloatFile(dataFrame, (float)standard.Measure.Value, currentUshortIndex + 14 + concentrationOffset * 2);
                DataConverter.AddFloatFile(dataFrame, (float)standard.Temperature.ConvertTo(TemperatureUnit.Celsius), currentUshortIndex + 28 + concentrationOffset * 2);

                concentrationOffset++;
            }
            // The cursor skips the whole 42-word block however many standards were written, so the
            // three trailing floats always land in the same place.
            currentUshortIndex += 42;

            // These calls pass the cursor by ref with no explicit advance between them, so their
            // placement depends on AddFloatFile moving the cursor.
            DataConverter.AddFloatFile(dataFrame, this.SensivityAt25C_S25PC, ref currentUshortIndex);
            DataConverter.AddFloatFile(dataFrame, this.StandarElectrodePotencial_E0, ref currentUshortIndex);
            DataConverter.AddFloatFile(dataFrame, this.DetectionLimit_C0, ref currentUshortIndex);

            return dataFrame;
        }
    }
}
