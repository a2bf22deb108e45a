/*
 * Defines conductivity calibration result types and packs a full result into a fixed 28-register
 * ushort buffer. The light class carries only the cell constant. The full class adds calibration
 * metadata, a shallow Clone, the ToUshortArray packing, and a factory that builds a default
 * result.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    public class ConductivityIntellicalLightCalibrationResult : IntellicalCalibrationResult
    {
        public float CellConstant { get; set; }
    }

    public class ConductivityIntellicalCalibrationResult : ConductivityIntellicalLightCalibrationResult, ICloneable
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares any reference-typed member,
        /// including Temperature if Celsius is a class.
        /// </summary>
        public object Clone()
        {
            return base.MemberwiseClone();
        }
        
        public bool Poor { get; set; }

        public int CalibrationType { get; set; }

        public int Version { get; set; }

        public string UserId { get; set; }

        public int CalibrationStandard { get; set; }

        public float StandardValue { get; set; }

        public string StandardUnit { get; set; }

        public int Decimal { get; set; }

        public Celsius Temperature { get; set; }

        /// <summary>
        /// The layout is fixed: 0 Poor, 2 CalibrationType, 4 Version, 5 year, 6 month/day, 7
        /// hour/minute, 8 second/weekday, 9-14 UserId, 16 CalibrationStandard, 18-19 StandardValue,
        /// 20-22 StandardUnit, 23 Decimal, 24-25 temperature, 26-27 CellConstant, which makes 28
        /// registers in all.
        /// </summary>
        internal ushort[] ToUshortArray()
        {
            ushort[] buffer = new ushort[28];
            int index = 0;
            DataConverter.AddUshort(buffer, Poor ? (ushort)1 : (ushort)0, index++);
            // Registers 1 and 3 are skipped, so they stay zero.
            index++;
            DataConverter.AddUshort(buffer, (ushort)CalibrationType, index++);
            index++;
            DataConverter.AddUshort(buffer, (ushort)Version, index++);
            DataConverter.AddUshort(buffer, (ushort)Date.Year, index++);
            // Two date parts share one register, high byte then low byte; for example, 14 March
            // packs to (3 << 8) + 14 = 782.
            buffer[index++] = (ushort)((Date.Month << 8) + Date.Day);
            buffer[index++] = (ushort)((Date.Hour << 8) + Date.Minute);
            buffer[index++] = (ushort)((Date.Second << 8) + DataConverter.ToInt(Date.DayOfWeek));
            // UserId gets the six registers 9-14, and index then moves past them plus one spare
            // register.
            DataConverter.AddString(buffer, UserId, index);
            index += 6;
            index++;
            DataConverter.AddUshort(buffer, (ushort)CalibrationStandard, index++);
            index++;
            DataConverter.AddFloatFile(buffer, StandardValue, index);
            index += 2;
            DataConverter.AddString(buffer, StandardUnit, index);
            index += 3;
            DataConverter.AddUshort(buffer, (ushort)Decimal, index++);
            // Temperature is written in Kelvin whatever unit the property holds.
            DataConverter.AddFloatFile(buffer, (float)Temperature.ConvertTo(TemperatureUnit.Kelvin), index);
            index += 2;
            DataConverter.AddFloatFile(buffer, CellConstant, index);
            return buffer;
        }

        /// <summary>
        /// Returns a placeholder result with DateTime.MinValue as its date, a cell constant of 0.4
        /// and all other numeric fields set to zero or to version 1.
        /// </summary>
        internal static ConductivityIntellicalCalibrationResult CreateWithHardCodedValues()
        {
            var results =
                new ConductivityIntellicalCalibrationResult
                {
                    Date = DateTime.MinValue,
                    CellConstant = 0.4f,
                    UserId = "HARDCODED",
                    Version = 1,
                    Poor = false,
                    CalibrationType = 0,
                    CalibrationStandard = 0,
                    StandardValue = 0,
                    StandardUnit = "",
                    Decimal = 0,
                    Temperature = new Celsius(0),
                };
            return results;
        }

    }
}
