/*
 * Describes an instrument model's hardware (type, series, burette, syringes, internal pumps and
 * electrode inputs) and checks each count against fixed ranges. Instances come from a
 * six-character model code parsed by CreateFromModel or from an XML file read by
 * CreateFromXmlFile. That method remembers the path, so UpdateOriginalFile can write changes back
 * through SaveToXmlFile. XmlIgnore members are never written; the counts and ModelName among them
 * are recomputed on each read.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;
using System.Text.RegularExpressions;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ModelParameters : IModelParameters
    {
        /// <summary>
        /// Allowed ranges, shared by CreateFromModel, which forces parsed digits into them, and
        /// IsValid, which rejects loaded files outside them.
        /// </summary>
        private const int MinModelSeries = 1;
        private const int MaxModelSeries = 1;

        private const int MinNumberOfSyringes = 1;
        private const int MaxNumberOfSyringes = 2;

        private const int MinNumberOfPumps = 0;
        private const int MaxNumberOfPumps = 2;

        private const int MinNumberOfElectrodeInputs = 1;
        private const int MaxNumberOfElectrodeInputs = 2;

        /// <summary>
        /// Set only by CreateFromXmlFile after deserializing. It is null for models built by
        /// CreateFromModel, so UpdateOriginalFile returns false for those.
        /// </summary>
        [XmlIgnore]
        public string OriginalFilePath;

        [XmlIgnore]
        public string ModelName
        {
            // Joins the enum name with four counts. For example, an AT instrument with series 1, 2
            // syringes, 1 internal pump and 2 inputs gives "AT1212"; the external pump is not
            // counted.
            get { return InstrumentType.ToString() + ModelSeries + NumberOfSyringes + NumberOfInternalPeristaticPumps + NumberOfElectrodesInputs; }
        }

        public InstrumentType InstrumentType { get; set; }

        public int ModelSeries { get; set; }

        public BuretteParameters BuretteParameters { get; set; }

        [XmlIgnore]
        public int NumberOfSyringes
        {
            get { return SyringesParameters.Count; }
        }

        public List<SyringeParameters> SyringesParameters { get; set; }

        [XmlIgnore]
        public int NumberOfInternalPeristaticPumps
        {
            // Counts only pumps one and two, so the result is 0, 1 or 2; ExternalInstalled does
            // not add to it.
            get { return (PumpsParameters.NumberOneInstalled ? 1 : 0) + (PumpsParameters.NumberTwoInstalled ? 1 : 0); }
        }

        public PumpsParameters PumpsParameters { get; set; }

        public int NumberOfElectrodesInputs { get; set; }

        public bool UpdateOriginalFile()
        {
            return SaveToXmlFile(OriginalFilePath);
        }

        private ModelParameters() { }

        /// <summary>
        /// Parses two capital letters and four digits: series, syringe count, pump count and
        /// electrode input count, each forced into its allowed range. For example, "AT0920" gives
        /// series 1 (0 raised to 1), 2 syringes (9 lowered to 2), 2 pumps and 1 input (0 raised to
        /// 1).
        /// </summary>
        public static ModelParameters CreateFromModel(string modelName)
        {
            // Check format validity 
            Regex rx = new Regex("^([A-Z]){2}([0-9]){4}$");
            if (string.IsNullOrEmpty(modelName) || !rx.IsMatch(modelName))
            {
                return null;
            }
            
            // Build Specifications from this model name
            string instrumentTypeAsString = modelName.Substring(0, 2);
            // A null result from the lookup falls back to AT.
            InstrumentType instrumentType = (InstrumentType)(EnumHelper.ParseDescription(InstrumentType.AT, instrumentTypeAsString) ?? InstrumentType.AT);

            var modelSeriesAsString = modelName.Substring(2, 1);
            int specifiedModelSeries = MathHelper.RestrictTo(SecureParse(modelSeriesAsString, 1), MinModelSeries, MaxModelSeries);

            var specifiedSyringeAsString = modelName.Substring(3, 1);
            int specifiedNumberOfSyringes = MathHelper.RestrictTo(SecureParse(specifiedSyringeAsString, 1), MinNumberOfSyringes, MaxNumberOfSyringes);
            
            SyringeParameters defaultParameters = (instrumentType == InstrumentType.AT)
                                                                 ? ToutatisDefaultParameters.CreateHamilton10mLSyringe()
                                                                 : ToutatisDefaultParameters.CreateHamilton5mLSyringe();
            var specifiedSyringesParameters = new List < SyringeParameters> {defaultParameters};
            if (specifiedNumberOfSyringes == 2)
            {
                // Adds the same object again, so both list entries refer to one SyringeParameters
                // instance and a change made through one is seen through the other.
                specifiedSyringesParameters.Add(defaultParameters);
            }

            var specifiedPumpCountAsString = modelName.Substring(4, 1);
            int specifiedNumberOfPumps = MathHelper.RestrictTo(SecureParse(specifiedPumpCountAsString, 0), MinNumberOfPumps, MaxNumberOfPumps);
            // Pump digit 1 installs pump one only and 2 installs both; the external pump depends
            // only on the instrument type.
            var pumpsParameters = new PumpsParameters
            {
                NumberOneInstalled = specifiedNumberOfPumps > 0,
                NumberTwoInstalled = specifiedNumberOfPumps > 1,
                ExternalInstalled = (instrumentType == InstrumentType.AT)
            }; 

            var specifiedElectrodesInputsAsString = modelName.Substring(5, 1);
            int specifiedNumberOfElectrodesInputs = MathHelper.RestrictTo(SecureParse(specifiedElectrodesInputsAsString, 1), MinNumberOfElectrodeInputs, MaxNumberOfElectrodeInputs);

            return new ModelParameters
            {
                InstrumentType = instrumentType,
                ModelSeries = specifiedModelSeries,
                BuretteParameters = ToutatisDefaultParameters.CreateBurette(),
                SyringesParameters = specifiedSyringesParameters,
                PumpsParameters = pumpsParameters,
                NumberOfElectrodesInputs = specifiedNumberOfElectrodesInputs
            };
        }

        public static ModelParameters CreateFromXmlFile(string filePath)
        {
            if(string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // A missing file or XML the serializer cannot read ends in a null return.
            try
            {
                var serializer = new XmlSerializer(typeof(ModelParameters));
                using (var reader = new FileStream(filePath, FileMode.Open))
                {
                    var parameters = (ModelParameters)serializer.Deserialize(reader);
                    // Assigned after deserialization because the field is XmlIgnore and would
                    // otherwise stay null.
                    parameters.OriginalFilePath = filePath;
                    // Rejects files whose counts fall outside the ranges or whose burette, syringe
                    // or pump sections are absent.
                    if (!parameters.IsValid()) 
                    {
                        return null;
                    }

                    return parameters;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool SaveToXmlFile(string filePath)
        {
            if(string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            try
            {
                var serializer = new XmlSerializer(typeof(ModelParameters));
                using (var writer = new FileStream(filePath, FileMode.Create))
                {
                    serializer.Serialize(writer, this);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsValid()
        {
            // A value passes only if restricting it to its range leaves it unchanged. The null
            // check on SyringesParameters comes before NumberOfSyringes, so its Count read cannot
            // throw.
            return (MathHelper.RestrictTo(ModelSeries, MinModelSeries, MaxModelSeries) == ModelSeries &&
                    BuretteParameters != null &&
                    SyringesParameters != null && MathHelper.RestrictTo(NumberOfSyringes, MinNumberOfSyringes, MaxNumberOfSyringes) == NumberOfSyringes &&
                    PumpsParameters != null &&
                    MathHelper.RestrictTo(NumberOfElectrodesInputs, MinNumberOfElectrodeInputs, MaxNumberOfElectrodeInputs) == NumberOfElectrodesInputs &&
                    MathHelper.RestrictTo(NumberOfSyringes, MinNumberOfSyringes, MaxNumberOfSyringes) == NumberOfSyringes);
        }

        private static int SecureParse(string s, int defaultValue)
        {
            int result;
            return !ParseHelper.TryParse(s, out result) ? defaultValue : result;
        }
    }
}
