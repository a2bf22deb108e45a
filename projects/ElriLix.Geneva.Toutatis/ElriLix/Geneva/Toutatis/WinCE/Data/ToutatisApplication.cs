/*
 * Holds one application's configuration: its methods, required electrodes, titrants, sample,
 * volume calibration and syringe name. It is stored as XML, with versions and the original flag as
 * attributes, while DatabaseId, SampleIdCounter and the corruption and signature flags are skipped
 * by the serializer. After loading, Update brings older data up to CurrentDataModelVersion one
 * migration step at a time. Clean fills missing acceptance limits with 0–1000 defaults and logs a
 * warning for each. Equality and hashing look only at the content collections and the two names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using System.Globalization;
using System.Xml.Serialization;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ToutatisApplication : IDatabaseStorable
    {
        /// <summary>
        /// Update uses this value as its target, and it is the switch case that ends the migration
        /// loop.
        /// </summary>
        public const int CurrentDataModelVersion = 20150611;
        /// <summary>
        /// XmlSerializer runs the constructor before it reads attributes, so data with no
        /// DataModelVersion attribute keeps this value and is migrated from the first step.
        /// </summary>
        private const int MissingDataModelVersion = 20140915;
        private const string ClassName = "ToutatisApplication";
        private const string LogCategory = "APP";

        /// <summary>
        /// A new instance also starts at MissingDataModelVersion rather than the current version,
        /// so calling Update on it runs the whole migration chain.
        /// </summary>
        public ToutatisApplication()
        {
            Methods = new List<Method>();
            Electrodes = new List<ElectrodeRequirement>();
            Titrants = new List<Titrant>();
            // VolumeCalibration is non-null here, but Clean still checks it, because deserialized
            // data may set it to null.
            VolumeCalibration = new VolumeCalibrationParameters();
            MotherName = "";
            StartMessage = StartMessage.Regular;
            SyringeName = ToutatisDefaultParameters.CreateHamilton10mLSyringe().Name;
            IsCorrupted = false;
            IsSignatureValid = true;
            DataModelVersion = MissingDataModelVersion;
            DataVersion = 0;
            IsOriginal = true;
            SampleIdCounter = 1;
        }

        /// <summary>
        /// enum Message type
        /// </summary>
        public StartMessage StartMessage { get; set; }

        public string SyringeName { get; set; }

        [XmlAttribute]
        public int DataModelVersion { get; set; }

        [XmlAttribute]
        public int DataVersion { get; set; }

        [XmlAttribute]
        public bool IsOriginal { get; set; }

        [XmlIgnore]
        public int DatabaseId { get; set; }

        [XmlIgnore]
        public int SampleIdCounter { get; set; }

        /// <summary>
        /// Has been found corrupted in the loading phase.
        /// </summary>
        [XmlIgnore]
        public bool IsCorrupted { get; set; }

        /// <summary>
        /// Indicates whether the application signature was found valid in the database.
        /// </summary>
        [XmlIgnore]
        public bool IsSignatureValid { get; set; }

        public string Name { get; set; }

        public string MotherName { get; set; }

        public Sample Sample { get; set; }

        public List<Titrant> Titrants { get; set; }

        public VolumeCalibrationParameters VolumeCalibration { get; set; }

        public List<ElectrodeRequirement> Electrodes { get; set; }

        public List<Method> Methods { get; set; }

        /// <summary>
        /// Repairs incomplete data in place, and running it twice changes nothing further. Missing
        /// limits are replaced with the range 0–1000, and the sample limit is built with false.
        /// </summary>
        public void Clean(ILogger logger)
        {
            // Measurement methods with no Result get a default one first, so that the next loop
            // can read result properties without meeting a null Result.
            IEnumerable<MeasurementMethod> unSetMeasurementResults =
                Methods.OfType<MeasurementMethod>().Where(method => method.Result == null);

            foreach (var measurementMethod in unSetMeasurementResults)
            {
                measurementMethod.Result = new MeasurementResultParameters { Name = "Value" };
            }

            // Runs over every measurement method, including the ones given a default Result above.
            // That default carries no limits of its own, so the checks below fill them.
            IEnumerable<MeasurementMethod> measurements = Methods.OfType<MeasurementMethod>();

            foreach (var meas in measurements)
            {
                var result = meas.Result;

                if (result.QcAcceptanceLimit == null)
                {
                    logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Clean: Application[{1}].Method[{2}].Result has no QC acceptance limit", ClassName, Name,
                        meas.Name);
                    result.QcAcceptanceLimit = new Range(0, 1000);
                }

                if (result.SampleAcceptanceLimit == null)
                {
                    logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Clean: Application[{1}].Method[{2}].Result has no Sample acceptance limit", ClassName, Name,
                        meas.Name);
                    result.SampleAcceptanceLimit = new AcceptanceLimit(0, 1000, false);
                }
            }

            IEnumerable<TitrationMethod> titrations =
                Methods.OfType<TitrationMethod>();

            // For each titration method, both the calculation results and the equations get a QC
            // limit when theirs is missing. Sample limits are not touched here.
            foreach (var titration in titrations)
            {
                IEnumerable<TitrationResultParameters> missingResultQcLimits =
                    titration.Calculation.Results.Where(result => result.QcAcceptanceLimit == null);

                foreach (var result in missingResultQcLimits)
                {
                    logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Clean: Application[{1}].Method[{2}].Result[{3}] has no QC acceptance limit", ClassName, Name, titration.Name,
                        result.Name);
                    result.QcAcceptanceLimit = new Range(0, 1000);
                }

                IEnumerable<TitrationEquationParameters> missingEquationQcLimits =
                    titration.Calculation.Equations.Where(result => result.QcAcceptanceLimit == null);

                foreach (var result in missingEquationQcLimits)
                {
                    logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Clean: Application[{1}].Method[{2}].Result[{3}] has no QC acceptance limit", ClassName, Name, titration.Name,
                        result.Name);
                    result.QcAcceptanceLimit = new Range(0, 1000);
                }
            }

            // Only titrants that have a calibration method are repaired. Titrants without one are
            // left unchanged.
            IEnumerable<Titrant> titrants = Titrants.Where(reagent => reagent.CalibrationMethod != null);

            foreach (var reagent in titrants)
            {
                IEnumerable<TitrationResultParameters> missingResultSampleLimits =
                    reagent.CalibrationMethod.Calculation.Results.Where(res => res.SampleAcceptanceLimit == null);

                foreach (var res in missingResultSampleLimits)
                {
                    logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Clean: Application[{1}].Titrant[{2}].Result[{3}] has no sample acceptance limit", ClassName, Name, reagent, res.Name);
                    res.SampleAcceptanceLimit = new AcceptanceLimit(0, 1000, false);
                }
                // This runs after the sample limits are filled, and it clears the QC limit on
                // every calibration result. Titrant calibration results therefore always end up
                // with no QC limit, whatever was loaded.
                foreach (TitrationResultParameters res in reagent.CalibrationMethod.Calculation.Results)
                {
                    res.QcAcceptanceLimit = null;
                }
            }

            // A null VolumeCalibration is skipped. A null SolutionName becomes an empty string.
            if (VolumeCalibration != null && VolumeCalibration.SolutionName == null)
            {
                VolumeCalibration.SolutionName = string.Empty;
            }
        }

        /// <summary>
        /// Each pass of the loop applies one migration step and moves DataModelVersion to the next
        /// known version, until it reaches current. For example, 20141112 sets IsOriginal, then
        /// activates titrant calibrations, then copies the PtPt values, then adds flat detection,
        /// and stops at current.
        /// </summary>
        public void Update(ILogger logger)
        {
            if (DataModelVersion == CurrentDataModelVersion)
            {
                return;
            }

            logger.Log(LoggerSeverity.Warning, LogCategory, "{0}.Update: Updating '{1}' from version {2} to {3}...", ClassName, Name, DataModelVersion, CurrentDataModelVersion);
            bool next;
            do
            {
                next = true;
                switch (DataModelVersion)
                {
                    case CurrentDataModelVersion:
                        next = false;
                        break;
                    // This step makes no data change. It only moves an unversioned application to
                    // the first numbered version.
                    case MissingDataModelVersion:
                        DataModelVersion = 20140917;
                        break;
                    case 20140917:
                        // The titrant loop sits inside the titration loop, so titrant calibration
                        // results are reached only when at least one titration method exists, and
                        // they are set once per titration method.
                        foreach (var titration in Methods.OfType<TitrationMethod>())
                        {
                            foreach (var result in titration.Calculation.Results)
                            {
                                result.SampleAcceptanceLimit.Active = true;
                            }
                            foreach (var eqResult in titration.Calculation.Equations)
                            {
                                eqResult.SampleAcceptanceLimit.Active = true;
                            }
                            foreach (Titrant titrant in Titrants.Where(titrant => titrant.CalibrationMethod != null))
                            {
                                foreach (var result in titrant.CalibrationMethod.Calculation.Results)
                                {
                                    result.SampleAcceptanceLimit.Active = true;
                                }
                            }
                        }

                        DataModelVersion = 20140918;
                        break;
                    case 20140918:
                        // Resets the start message and syringe to the same defaults the
                        // constructor uses, and empties the sample's blank description when a
                        // sample exists.
                        StartMessage = StartMessage.Regular;
                        SyringeName = ToutatisDefaultParameters.CreateHamilton10mLSyringe().Name;
                        if (Sample != null)
                        {
                            Sample.BlankDescription = string.Empty;
                        }
                        DataModelVersion = 20141003;
                        break;
                    case 20141003:
                        foreach (var measurement in Methods.OfType<MeasurementMethod>())
                        {
                            // Every measurement's Result is replaced, including ones that already
                            // existed. The new Result is named "Value" and has limits of 0–1000.
                            measurement.Result = new MeasurementResultParameters
                            {
                                Name = "Value",
                                QcAcceptanceLimit = new Range(0, 1000),
                                SampleAcceptanceLimit = new AcceptanceLimit(0, 1000, false)
                            };
                        }
                        DataModelVersion = 20141112;
                        break;
                    case 20141112:
                        IsOriginal = true;
                        DataModelVersion = 20141204;
                        break;
                    case 20141204:
                        foreach (var titrant in Titrants.Where(t => t.CalibrationMethod != null))
                        {
                            // Switches on ActiveOnSampleAnalysis for every titrant that has a
                            // calibration method.
                            titrant.CalibrationMethod.ActiveOnSampleAnalysis = true;
                        }
                        DataModelVersion = 20150105;
                        break;
                    case 20150105:
                        // OfType drops electrodes whose Measurement is null or not PtPt. Those
                        // left get calibration values copied from their imposed current and
                        // voltage.
                        foreach (var c in Electrodes.Select(electrode => electrode.Measurement).OfType<PtPtMeasurementParameters>())
                        {
                            c.ImposedCurrentValueCalibration = c.ImposedCurrentValue;
                            c.ImposedVoltageValueCalibration = c.ImposedVoltageValue;
                        }
                        DataModelVersion = 20150203;
                        break;
                    case 20150203:
                        // Angle detection without flat detection settings gets default ones, first
                        // in the titration methods and then in the titrant calibration methods.
                        foreach (AngleDetectionParameters detectionParameters in Methods.OfType<TitrationMethod>()
                            .Where(titration => titration.Detection is AngleDetectionParameters)
                            .Select(titration => (AngleDetectionParameters)titration.Detection)
                            .Where(detection => detection.FlatDetection == null))
                        {
                            detectionParameters.FlatDetection = new FlatDetectionParameters();
                        }

                        foreach (AngleDetectionParameters detectionParameters in Titrants
                            .Where(titrant => titrant.CalibrationMethod != null && titrant.CalibrationMethod.Detection is AngleDetectionParameters)
                            .Select(titrant => (AngleDetectionParameters)titrant.CalibrationMethod.Detection)
                            .Where(detection => detection.FlatDetection == null))
                        {
                            detectionParameters.FlatDetection = new FlatDetectionParameters();
                        }
                        // The last step jumps straight to current. The next pass hits the
                        // current-version case and leaves the loop.
                        DataModelVersion = CurrentDataModelVersion;
                        break;

                    // A version not in the chain, for example a newer one, is marked current
                    // without any migration being applied.
                    default:
                        DataModelVersion = CurrentDataModelVersion;
                        next = false;
                        break;
                }
            } while (next);
        }

        /// <summary>
        /// An empty Electrodes list gives an empty string. The header is singular or plural
        /// depending on the electrode count. For two electrodes named A and B the result is the
        /// plural header followed by "A, B".
        /// </summary>
        public string ElectrodesRequiredDescription()
        {
            var builder = new StringBuilder();

            bool first = true;

            foreach (ElectrodeRequirement probe in Electrodes)
            {
                if (first)
                {
                    // The header is added only before the first name, so it appears once whatever
                    // the count.
                    string header = (Electrodes.Count == 1) ? Toutatis.WinCE.Data.Properties.WinCEDataResources.ProbeHeader : Toutatis.WinCE.Data.Properties.WinCEDataResources.ProbesHeader;

                    builder.Append(header + probe.Selection.PreferredName);
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                    builder.Append(probe.Selection.PreferredName);
                }
            }

            return builder.ToString();
        }

        public override string ToString()
        {
            // The arguments are swapped in the format: Name "Acid" with DatabaseId 5 gives "App
            // no.5= Acid".
            return string.Format(CultureInfo.InvariantCulture, "App no.{1}= {0}", Name, DatabaseId);
        }

        /// <summary>
        /// Only titrants, electrodes, methods, Name and MotherName are compared. DatabaseId, the
        /// version numbers, the flags, Sample, VolumeCalibration, StartMessage and SyringeName are
        /// ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            ToutatisApplication other = obj as ToutatisApplication;
            if (other == null)
            {
                return false;
            }

            // Because &= is used, every comparison is evaluated even after one has already failed.
            bool equals = true;
            equals &= EqualityHelper.AreEquals(Titrants, other.Titrants);
            equals &= EqualityHelper.AreEquals(Electrodes, other.Electrodes);
            equals &= EqualityHelper.AreEquals(Methods, other.Methods);
            equals &= EqualityHelper.AreEquals(Name, other.Name);
            equals &= EqualityHelper.AreEquals(MotherName, other.MotherName);

            return equals;
        }

        /// <summary>
        /// Combines the same five members that Equals compares, starting from 17, so objects that
        /// are equal in content hash the same way.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = EqualityHelper.AddToHashCode(hash, Titrants);
            hash = EqualityHelper.AddToHashCode(hash, Electrodes);
            hash = EqualityHelper.AddToHashCode(hash, Methods);
            hash = EqualityHelper.AddToHashCode(hash, Name);
            hash = EqualityHelper.AddToHashCode(hash, MotherName);

            return hash;
        }
    }
}
