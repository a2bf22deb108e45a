using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Parameters of the ISE probe.
    /// </summary>
    public class ISESpecificProbeDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ISESpecificProbeDefinition"/> class.
        /// </summary>
        public ISESpecificProbeDefinition()
        {
            FormMolars = new System.Collections.Generic.List<ISEFormMolar>();
            SoldStandards = new System.Collections.Generic.List<ISESoldStandard>();
        }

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
        /// Gets or sets the min calibration options min.
        /// </summary>
        public byte MinCalibrationOptionsMin { get; internal set; }
        /// <summary>
        /// Gets or sets the min calibration options max.
        /// </summary>
        public byte MinCalibrationOptionsMax { get; internal set; }
        /// <summary>
        /// Gets or sets the min calibration default.
        /// </summary>
        public byte MinCalibrationDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the slope min.
        /// </summary>
        public ushort SlopeMin { get; internal set; }
        /// <summary>
        /// Gets or sets the slope max.
        /// </summary>
        public ushort SlopeMax { get; internal set; }
        /// <summary>
        /// Gets or sets the slope limit default.
        /// </summary>
        public ushort SlopeLimitDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration buffer sets (bits true are available and 0 false are not available)
        /// </summary>
        public byte CalibrationBufferSets { get; internal set; }
        /// <summary>
        /// Gets or sets the calibration buffer set default.
        /// </summary>
        public byte CalibrationBufferSetDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the response time options.
        /// </summary>
        public byte ResponseTimeOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the response time default.
        /// </summary>
        public byte ResponseTimeDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the impedance measurement.
        /// </summary>
        public byte ImpedanceMeasurement { get; internal set; }
        /// <summary>
        /// Gets or sets the valency.
        /// </summary>
        public short Valency { get; internal set; }
        /// <summary>
        /// Gets or sets the index probe def Concentration Form
        /// </summary>
        public ushort IndexProbeDefCF { get; internal set; }
        /// <summary>
        /// Gets or sets the index default Concentration Form
        /// </summary>
        public ushort IndexDefaultCF { get; internal set; }
        /// <summary>
        /// Gets or sets the Measurement Units options.
        /// </summary>
        public ushort MeasUnitOptions { get; internal set; }
        /// <summary>
        /// Gets or sets the index probe def unit.
        /// </summary>
        public ushort IndexProbeDefUnit { get; internal set; }
        /// <summary>
        /// Gets or sets the index measure def unit.
        /// </summary>
        public ushort IndexMeasDefUnit { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit man min.
        /// </summary>
        public float StabCritManMin { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit man max.
        /// </summary>
        public float StabCritManMax { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit man def.
        /// </summary>
        public float StabCritManDef { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit auto2.
        /// </summary>
        public float StabCritAuto2 { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit auto3.
        /// </summary>
        public float StabCritAuto3 { get; internal set; }
        /// <summary>
        /// Gets or sets the stab crit auto4.
        /// </summary>
        public float StabCritAuto4 { get; internal set; }
        /// <summary>
        /// Gets or sets the offset value.
        /// </summary>
        public float OffsetValue { get; internal set; }
        /// <summary>
        /// Gets or sets the offset limit.
        /// </summary>
        public float OffsetLimit { get; internal set; }
        /// <summary>
        /// Gets the form molars.
        /// </summary>
        public System.Collections.Generic.IList<ISEFormMolar> FormMolars { get; private set; }
        /// <summary>
        /// Gets the sold standards.
        /// </summary>
        public System.Collections.Generic.IList<ISESoldStandard> SoldStandards { get; private set; }
        /// <summary>
        /// Gets or sets the number of decimals.
        /// </summary>
        public ushort NumberOfDecimals { get; internal set; }
        /// <summary>
        /// Gets or sets the buffer set standard1.
        /// </summary>
        public ushort BufferSetStandard1 { get; internal set; }
        /// <summary>
        /// Gets or sets the buffer set standard2.
        /// </summary>
        public ushort BufferSetStandard2 { get; internal set; }
        /// <summary>
        /// Gets or sets the buffer set standard3.
        /// </summary>
        public ushort BufferSetStandard3 { get; internal set; }
        /// <summary>
        /// Gets or sets the buffer set standard4.
        /// </summary>
        public ushort BufferSetStandard4 { get; internal set; }
        /// <summary>
        /// Gets or sets the manual temperature min.
        /// </summary>
        public float ManualTemperatureMin { get; internal set; }
        /// <summary>
        /// Gets or sets the manual temperature max.
        /// </summary>
        public float ManualTemperatureMax { get; internal set; }
        /// <summary>
        /// Gets or sets the manual temperature default.
        /// </summary>
        public float ManualTemperatureDefault { get; internal set; }
        /// <summary>
        /// Gets or sets the manual temperature value.
        /// </summary>
        public float ManualTemperatureValue { get; internal set; }

        public void SetHardCodedSpecificProbeDefinition()
        {
            CalibrationReminderOptions = 0x1c70;
            CalibrationReminderDefault = 0x10;
            CheckStandardReminderOptions = 0x3f00;
            CheckReminderDefault = 0x10;
            CheckLimitMin = 1.0f;
            CheckLimitMax = 20.0f;
            CheckLimitDefault = 10.0f;
            MinCalibrationOptionsMin = 0x02;
            MinCalibrationOptionsMax = 0x03;
            MinCalibrationDefault = 0x02;
            SlopeMin = (ushort)1;
            SlopeMax = (ushort)30;
            SlopeLimitDefault = (ushort)15;
            CalibrationBufferSets = 0;
            CalibrationBufferSetDefault = 0;
            ResponseTimeOptions = 0;
            ResponseTimeDefault = 0;
            ImpedanceMeasurement = 0;
            Valency = -1;
            IndexProbeDefCF = 0x01;
            IndexDefaultCF = 0x01;
            MeasUnitOptions = 0x3ff;
            IndexProbeDefUnit = 0x00;
            IndexMeasDefUnit = 0x00;
            StabCritManMin = 0.1f;
            StabCritManMax = 9.9f;
            StabCritManDef = 1.0f;
            StabCritAuto2 = 2.0f;
            StabCritAuto3 = 1.0f;
            StabCritAuto4 = 0.5f;
            OffsetValue = 332.0f;
            OffsetLimit = 25.0f;
            FormMolars.Add(new ISEFormMolar { Weight = 62.004001617431641, Name = "NO\u0019\u009D" });
            FormMolars.Add(new ISEFormMolar { Weight = 14.006999969482422, Name = "NO\u0019\u009D-N" });
            SoldStandards.Add(new ISESoldStandard { Value = 1.0000000000000000, ConcentrationForm = "NO\u0019\u009D-N", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 10, ConcentrationForm = "NO\u0019\u009D-N", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 44.299999237060547, ConcentrationForm = "NO\u0019\u009D", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 100, ConcentrationForm = "NO\u0019\u009D-N", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 443, ConcentrationForm = "NO\u0019\u009D", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 1000, ConcentrationForm = "NO\u0019\u009D-N", Units = "mg/L" });
            SoldStandards.Add(new ISESoldStandard { Value = 4430, ConcentrationForm = "NO\u0019\u009D", Units = "mg/L" });
            NumberOfDecimals = 0x20;
            BufferSetStandard1 = 0xD0;
            BufferSetStandard2 = 0xD4;
            BufferSetStandard3 = 0x54;
            BufferSetStandard4 = 0x00;
            ManualTemperatureMin = 0.0f;
            ManualTemperatureMax = 80.0f;
            ManualTemperatureDefault = 25.0f;
            ManualTemperatureValue = 25.00f;
        }

        internal ushort[] ToUshortArray()
        {
            ushort[] probeDefinition = new ushort[200];
            int index = 0;

            DataConverter.AddUshort(probeDefinition, CalibrationReminderOptions, ref index);
            DataConverter.AddUshort(probeDefinition, CalibrationReminderDefault, ref index);
            DataConverter.AddUshort(probeDefinition, CheckStandardReminderOptions, ref index);
            DataConverter.AddUshort(probeDefinition, CheckReminderDefault, ref index);
            DataConverter.AddFloatFile(probeDefinition, CheckLimitMin, ref index);
            DataConverter.AddFloatFile(probeDefinition, CheckLimitMax, ref index);
            DataConverter.AddFloatFile(probeDefinition, CheckLimitDefault, ref index);

            DataConverter.AddUshort(probeDefinition, (ushort)(MinCalibrationOptionsMin + (MinCalibrationOptionsMax << 8)), ref index);
            DataConverter.AddUshort(probeDefinition, MinCalibrationDefault, ref index);
            DataConverter.AddUshort(probeDefinition, SlopeMin, ref index);
            DataConverter.AddUshort(probeDefinition, SlopeMax, ref index);
            DataConverter.AddUshort(probeDefinition, SlopeLimitDefault, ref index);
            DataConverter.AddUshort(probeDefinition, (ushort)(CalibrationBufferSets + (CalibrationBufferSetDefault << 8)), ref index);
            DataConverter.AddUshort(probeDefinition, (ushort)(ResponseTimeOptions + (ResponseTimeDefault << 8)), ref index);
            DataConverter.AddUshort(probeDefinition, ImpedanceMeasurement, ref index);
            index += 4;
            DataConverter.AddUshort(probeDefinition, (ushort)((Valency & 0xff) + (IndexProbeDefCF << 8)), ref index);
            DataConverter.AddUshort(probeDefinition, IndexDefaultCF, ref index);
            DataConverter.AddUshort(probeDefinition, MeasUnitOptions, ref index);
            DataConverter.AddUshort(probeDefinition, (ushort)(IndexProbeDefUnit + (IndexMeasDefUnit << 8)), ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritManMin, ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritManMax, ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritManDef, ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritAuto2, ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritAuto3, ref index);
            DataConverter.AddFloatFile(probeDefinition, StabCritAuto4, ref index);
            DataConverter.AddFloatFile(probeDefinition, OffsetValue, ref index);
            DataConverter.AddFloatFile(probeDefinition, OffsetLimit, ref index);

            int count=0;
            foreach (ISEFormMolar formMolar in FormMolars)
            {
                DataConverter.AddString(probeDefinition, formMolar.Name, index + count * 8);
                DataConverter.AddFloatFile(probeDefinition, (float)formMolar.Weight, index + 6 + count * 8);
                count++;
            }

            index += 48;

            count=0;
            foreach (ISESoldStandard soldStandard in SoldStandards)
            {
                DataConverter.AddString(probeDefinition, soldStandard.ConcentrationForm, index + count * 12);
                DataConverter.AddString(probeDefinition, soldStandard.Units, index + 6 + count * 12);
                DataConverter.AddFloatFile(probeDefinition, (float)soldStandard.Value, index + 10 + count * 12);
                count++;
            }

            index += 96;

            DataConverter.AddUshort(probeDefinition, NumberOfDecimals, index);

            index += 4;

            DataConverter.AddUshort(probeDefinition, (ushort)(BufferSetStandard1 + (BufferSetStandard2 << 8)), ref index);
            DataConverter.AddUshort(probeDefinition, (ushort)(BufferSetStandard3 + (BufferSetStandard4 << 8)), ref index);
            DataConverter.AddFloatFile(probeDefinition, ManualTemperatureMin, ref index);
            DataConverter.AddFloatFile(probeDefinition, ManualTemperatureMax, ref index);
            DataConverter.AddFloatFile(probeDefinition, ManualTemperatureDefault, ref index);
            DataConverter.AddFloatFile(probeDefinition, ManualTemperatureValue, ref index);

            return probeDefinition;
        }
    }
}
