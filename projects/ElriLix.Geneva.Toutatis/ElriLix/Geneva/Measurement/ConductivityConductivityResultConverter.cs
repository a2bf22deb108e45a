using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// parameters of the conductivity probe
    /// </summary>
    public class ConductivitySpecificProbeDefinition
    {
        // length of the conductivity specific probe parameters array
        const int CONDUCTIVITY_DEFINITION_DATA_SIZE = 218;

        /// <summary>
        /// Gets or sets the calibration reminder options.
        /// </summary>
        public ushort CalibrationReminderOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration reminder default.
        /// </summary>
        public byte CalibrationReminderDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the check standard reminder options.
        /// </summary>
        public ushort CheckStandardReminderOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the check reminder default.
        /// </summary>
        public byte CheckReminderDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the check limit min.
        /// </summary>
        public float CheckLimitMin { get; internal set; }
        /// <summary>
        /// Gets or sets the check limit max.
        /// </summary>
        public float CheckLimitMax { get; internal set; }
        /// <summary>
        /// Gets or sets the check limit default.
        /// </summary>
        public float CheckLimitDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the parameter options.
        /// </summary>
        public byte ParameterOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the parameter default option.
        /// </summary>
        public byte ParameterDefaultOption { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature correction option.
        /// </summary>
        public byte TemperatureCorrectionOption { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature correction default option.
        /// </summary>
        public byte TemperatureCorrectionDefaultOption { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature correction factor minimum.
        /// </summary>
        public float TemperatureCorrectionFactorMinimum { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature correction factor maximum.
        /// </summary>
        public float TemperatureCorrectionFactorMaximum { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature correction factor default.
        /// </summary>
        public float TemperatureCorrectionFactorDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature reference options.
        /// </summary>
        public byte TemperatureReferenceOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the temperature reference default option.
        /// </summary>
        public byte TemperatureReferenceDefaultOption { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration standards option.
        /// </summary>
        public ushort CalibrationStandardsOption { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration standards default option.
        /// </summary>
        public byte CalibrationStandardsDefaultOption { get; internal set; }
        /// <summary>
        /// Gets or sets the TDS form option.
        /// </summary>
        public byte TDSFormOption { get; internal set; }
        /// <summary>
        /// Gets or sets the TDS form default option.
        /// </summary>
        public byte TDSFormDefaultOption { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration temperature reference default.
        /// </summary>
        public float CalibrationTemperatureReferenceDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration temperature correction minimum.
        /// </summary>
        public float CalibrationTemperatureCorrectionMinimum { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration temperature correction maximum.
        /// </summary>
        public float CalibrationTemperatureCorrectionMaximum { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration temperature correction default.
        /// </summary>
        public float CalibrationTemperatureCorrectionDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the TDS factor minimum.
        /// </summary>
        public float TDSFactorMinimum { get; internal set; }
        /// <summary>
        /// Gets or sets the TDS factor maximum.
        /// </summary>
        public float TDSFactorMaximum { get; internal set; }
        /// <summary>
        /// Gets or sets the TDS factor default.
        /// </summary>
        public float TDSFactorDefault { get; internal set; }

        /// <summary>
        /// Converts the ConductivitySpecificProbeDefinition object to an array of Ushort.
        /// </summary>
        /// <returns>An Ushort array</returns>
        internal ushort[] ToUshortArray()
        {
            ushort[] definition = new ushort[CONDUCTIVITY_DEFINITION_DATA_SIZE];
            int index = 0;

            DataConverter.AddUshort(definition, CalibrationReminderOptions, ref index);
            DataConverter.AddUshort(definition, CalibrationReminderDefault, ref index);
            DataConverter.AddUshort(definition, CheckStandardReminderOptions, ref index);
            DataConverter.AddUshort(definition, CheckReminderDefault, ref index);
            DataConverter.AddFloatFile(definition, CheckLimitMin, ref index);
            DataConverter.AddFloatFile(definition, CheckLimitMax, ref index);
            DataConverter.AddFloatFile(definition, CheckLimitDefault, ref index);

            index += 182;

            DataConverter.AddUshort(definition, (ushort)(ParameterOptions + (ParameterDefaultOption << 8)), ref index);
            DataConverter.AddUshort(definition, (ushort)(TemperatureCorrectionOption + (TemperatureCorrectionDefaultOption << 8)), ref index);
            DataConverter.AddFloatFile(definition, TemperatureCorrectionFactorMinimum, ref index);
            DataConverter.AddFloatFile(definition, TemperatureCorrectionFactorMaximum, ref index);
            DataConverter.AddFloatFile(definition, TemperatureCorrectionFactorDefault, ref index);
            DataConverter.AddUshort(definition, (ushort)(TemperatureReferenceOptions + (TemperatureReferenceDefaultOption << 8)), ref index);
            DataConverter.AddUshort(definition, CalibrationStandardsOption, ref index);
            DataConverter.AddUshort(definition, (ushort)(CalibrationStandardsDefaultOption + (TDSFormOption << 8)), ref index);
            DataConverter.AddUshort(definition, TDSFormDefaultOption, ref index);
            DataConverter.AddFloatFile(definition, CalibrationTemperatureReferenceDefault, ref index);
            DataConverter.AddFloatFile(definition, CalibrationTemperatureCorrectionMinimum, ref index);
            DataConverter.AddFloatFile(definition, CalibrationTemperatureCorrectionMaximum, ref index);
            DataConverter.AddFloatFile(definition, CalibrationTemperatureCorrectionDefault, ref index);
            DataConverter.AddFloatFile(definition, TDSFactorMinimum, ref index);
            DataConverter.AddFloatFile(definition, TDSFactorMaximum, ref index);
            DataConverter.AddFloatFile(definition, TDSFactorDefault, ref index);

            return definition;
        }

        /// <summary>
        /// Creates a new instance of a ConductivitySpecificProbeDefinition class with hard-coded settings.
        /// </summary>
        /// <returns>A ConductivitySpecificProbeDefinition object</returns>
        internal static ConductivitySpecificProbeDefinition CreateWithHardCodedValues()
        {
            ConductivitySpecificProbeDefinition definition = new ConductivitySpecificProbeDefinition
            {                
                CalibrationReminderDefault = 16,
                CalibrationReminderOptions = 29120,
                CalibrationStandardsDefaultOption = 7,
                CalibrationStandardsOption = 65528,
                CalibrationTemperatureCorrectionDefault = 1.9f,
                CalibrationTemperatureCorrectionMaximum = 9.99f,
                CalibrationTemperatureCorrectionMinimum = 0,
                CalibrationTemperatureReferenceDefault = 25,
                CheckLimitDefault = 8,
                CheckLimitMax = 9,
                CheckLimitMin = 1,
                CheckReminderDefault = 16,
                CheckStandardReminderOptions = 0xfc00,
                ParameterDefaultOption = 0,
                ParameterOptions = 240,
                TDSFactorDefault = 0.5f,
                TDSFactorMaximum = 5,
                TDSFactorMinimum = .05f,
                TDSFormDefaultOption = 0,
                TDSFormOption = 192,
                TemperatureCorrectionDefaultOption = (byte)2,
                TemperatureCorrectionFactorDefault = (float)1.9,
                TemperatureCorrectionFactorMaximum = (float)9.99,
                TemperatureCorrectionFactorMinimum = (float)0,
                TemperatureCorrectionOption = 240,
                TemperatureReferenceDefaultOption = 1,
                TemperatureReferenceOptions = 192,                
            };

            return definition;
        }
    }

    /// <summary>
    /// Converter for Conductivity Results
    /// </summary>
    internal static class ConductivityResultConverter
    {
        /// <summary>
        /// Converter for a generic Ushort array to a ConductivitySpecificProbeDefinition object.
        /// </summary>
        /// <param name="data">The specific probe array that will be converted to an object.</param>
        /// <returns>ConductivitySpecificProbeDefinition object that represents the definition, or null if the array is incomplete.</returns>
        internal static ConductivitySpecificProbeDefinition ToConductivitySpecificProbeDefinition(this ushort[] data)
        {
            ConductivitySpecificProbeDefinition definition = new ConductivitySpecificProbeDefinition();

            // do not process if the array is incomplete
            if (data.Length < 218)
            {
                return null;
            }

            try
            {
                int index = 0;

                definition.CalibrationReminderOptions = data.ToWord(index++);
                definition.CalibrationReminderDefault = data.ToBytes(index++)[0];
                definition.CheckStandardReminderOptions = data.ToWord(index++);
                definition.CheckReminderDefault = data.ToBytes(index++)[0];
                definition.CheckLimitMin = data.ToFloatFile(index);
                index += 2;
                definition.CheckLimitMax = data.ToFloatFile(index);
                index += 2;
                definition.CheckLimitDefault = data.ToFloatFile(index);
                index += 2;

                // skip 182 Ushorts (reserved)
                index += 182;

                definition.ParameterOptions = data.ToBytes(index)[0];
                definition.ParameterDefaultOption = data.ToBytes(index++)[1];
                definition.TemperatureCorrectionOption = data.ToBytes(index)[0];
                definition.TemperatureCorrectionDefaultOption = data.ToBytes(index++)[1];
                definition.TemperatureCorrectionFactorMinimum = data.ToFloatFile(index);
                index += 2;
                definition.TemperatureCorrectionFactorMaximum = data.ToFloatFile(index);
                index += 2;
                definition.TemperatureCorrectionFactorDefault = data.ToFloatFile(index);
                index += 2;
                definition.TemperatureReferenceOptions = data.ToBytes(index)[0];
                definition.TemperatureReferenceDefaultOption = data.ToBytes(index++)[1];
                definition.CalibrationStandardsOption = data.ToWord(index++);
                definition.CalibrationStandardsDefaultOption = data.ToBytes(index)[0];
                definition.TDSFormOption = data.ToBytes(index++)[1];
                definition.TDSFormDefaultOption = data.ToBytes(index++)[0];
                definition.CalibrationTemperatureReferenceDefault = data.ToFloatFile(index);
                index += 2;
                definition.CalibrationTemperatureCorrectionMinimum = data.ToFloatFile(index);
                index += 2;
                definition.CalibrationTemperatureCorrectionMaximum = data.ToFloatFile(index);
                index += 2;
                definition.CalibrationTemperatureCorrectionDefault = data.ToFloatFile(index);
                index += 2;
                definition.TDSFactorMinimum = data.ToFloatFile(index);
                index += 2;
                definition.TDSFactorMaximum = data.ToFloatFile(index);
                index += 2;
                definition.TDSFactorDefault = data.ToFloatFile(index);
            }
            catch (Exception)
            {
                return null;
            }

            return definition;
        }

        /// <summary>
        /// Converter for a generic Ushort array to a ConductivityCalibrationResult object.
        /// </summary>
        /// <param name="data">The calibration array that will be converted to an object.</param>
        /// <returns>ConductivityCalibrationResult that represents the current calibrations on the probe, or null if the array is incomplete.</returns>
        internal static ConductivityIntellicalCalibrationResult ToConductivityCalibrationResult(this ushort[] data)
        {
            const int CALIBRATIONRESULT_DATA_SIZE = 28;

            int index = 0;

            // do not process if the array is incomplete
            if (data.Length < CALIBRATIONRESULT_DATA_SIZE)
            {
                return null;
            }

            ConductivityIntellicalCalibrationResult result = new ConductivityIntellicalCalibrationResult
                { Poor = (data.ToWord(ref index) & 1) == 1 };

            try
            {
                index++;

                result.CalibrationType = data.ToWord(ref index);
                index++;
                result.Version = data.ToWord(ref index);

                ushort year = data.ToWord(ref index);
                byte month = data.ToBytes(index)[0];
                byte day = data.ToBytes(index++)[1];
                byte hour = data.ToBytes(index)[0];
                byte min = data.ToBytes(index++)[1];
                byte sec = data.ToBytes(index)[0];

                index++;

                result.Date = new DateTime(year, month, day, hour, min, sec);

                result.UserId = data.ToString(ref index, 6);

                index++;

                result.CalibrationStandard = data.ToWord(ref index);

                index++;

                result.StandardValue = data.ToFloatFile(ref index);
                result.StandardUnit = data.ToString(ref index, 3);
                result.Decimal = data.ToWord(index++);
                result.Temperature = new Celsius(data.ToFloatFile(ref index));
                result.CellConstant = data.ToFloatFile(ref index);
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Converter for a generic Ushort array to a ConductivityCalibrationHistory object.
        /// </summary>
        /// <param name="data">The calibration history array that will be converted to an object.</param>
        /// <returns>ConductivityCalibrationHistory that represents the result list, or null if the array is incomplete.</returns>
        internal static ConductivityCalibrationHistory ToConductivityCalibrationHistory(this ushort[] data)
        {
            const int CALIBRATIONHISTORY_DATA_SIZE = 252;
            const int MAX_CALIBRATIONS = 63;
            const int CALIBRATION_AR_DATA_SIZE = 2;
            int index = 0;

            // do not process if the array is incomplete
            if (data.Length < CALIBRATIONHISTORY_DATA_SIZE)
            {
                return null;
            }

            ConductivityCalibrationHistory cHistory = new ConductivityCalibrationHistory();

            try
            {
                long seconds = 0;

                do
                {
                    seconds = data.ToLong(index);

                    DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(seconds);
                    index += CALIBRATION_AR_DATA_SIZE;

                    float cellConstant = data.ToFloatFile(index);
                    index += CALIBRATION_AR_DATA_SIZE;

                    if (seconds != 0)
                    {
                        cHistory.Add(new ConductivityIntellicalLightCalibrationResult { Date = date, CellConstant = cellConstant });
                    }
                }
                while (seconds != 0 && cHistory.CalibrationResults.Count != MAX_CALIBRATIONS);
            }
            catch (Exception)
            {
                return null;
            }

            return cHistory;
        }
    }
}
