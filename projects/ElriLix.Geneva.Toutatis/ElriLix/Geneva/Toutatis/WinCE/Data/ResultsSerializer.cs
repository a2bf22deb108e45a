/*
 * Turns result objects into CSV text made of a header line followed by one data line per row, for
 * three kinds of input: sample analysis results, electrode calibration histories and syringe test
 * results. Each public Serialize overload sets the shared _buildTitle flag to true. It then writes
 * cells into a data StringBuilder and, while the flag is set, the matching column titles into a
 * separate title StringBuilder, and returns the title text followed by the data. The flag is
 * cleared once the first row is finished, so the header holds only the columns that the first row
 * wrote. Sample results go through SaveSampleAnalysisResults, which reads blank results through
 * the injected repository and formats temperatures with the TemperatureUnit property, so that
 * property should be set before serializing. Asking for XML returns an empty string; any other
 * serialisation type returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Serializes results as CSV text
    /// </summary>
    public class ResultsSerializer : IResultsSerializer
    {
        /// <summary>
        /// Cell text written wherever a column does not apply to the row being written, so the
        /// column is still filled instead of being skipped.
        /// </summary>
        private const string NonApplicable = "-";
        /// <summary>
        /// Shared by every Serialize call on this instance: each public entry point sets it to true
        /// and it is cleared when the first row is finished. While it is true, each cell written to
        /// a row also writes its title to the header buffer.
        /// </summary>
        private bool _buildTitle;
        /// <summary>
        /// Kind of row being serialized
        /// </summary>
        private enum ReplicateType               
        {
            /// <summary>
            /// ReplicateAlone marks the final result of a test that has no replicates and shows "-"
            /// in the replicate column. Replicate rows show "R" plus their number. Final rows show
            /// the localized final label and replace per-measurement values such as amounts,
            /// durations, temperature and equivalence point with "-".
            /// </summary>
            ReplicateAlone,
            Replicate,
            Final
        }
        
        /// <summary>
        /// Used only to fetch the blank result that a sample result refers to by its database id.
        /// </summary>
        private readonly IResultsRepository _resultsRepository;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resultsRepository">Access to the results database</param>
        public ResultsSerializer(IResultsRepository resultsRepository)
        {
            //store parameters as attributes
            _resultsRepository = resultsRepository;
        }

        /// <summary>
        /// Serialize results in the special format
        /// </summary>
        /// <param name="results">Results to serialize</param>
        /// <param name="serialisationType">Type of serialisation (csv, xml)</param>
        /// <returns>Serialised results in the special format</returns>
        public string Serialize(IEnumerable<ToutatisResult> results, SerialisationType serialisationType)
        {
            switch (serialisationType)
            {
                // For each result, its replicates are written first, numbered from 1, and then its
                // final result. A result with three replicates gives rows R1, R2, R3 and a Final
                // row, while a result with no replicates gives a single row marked as standing
                // alone.
                case SerialisationType.Csv:
                    {
                        var buf = new StringBuilder();
                        var bufTitle = new StringBuilder();
                        // Resetting the flag makes the first row written during this call also
                        // produce the header line, even if an earlier call on this instance
                        // already cleared it.
                        _buildTitle = true;
                        foreach (ToutatisResult toutatisResult in results)
                        {
                            int replicateNumber = 1;
                            foreach (SampleAnalysisResults currentReplicate in toutatisResult.AnalysisResults.Replicates)
                            {
                                // The post-increment passes 1, 2, 3 and so on, and leaves
                                // replicateNumber one past the count of replicates. The next line
                                // relies on that value.
                                SaveSampleAnalysisResults(toutatisResult, currentReplicate, buf, bufTitle, ReplicateType.Replicate, replicateNumber++);
                            }
                            // If replicateNumber is still 1, the loop above ran zero times, so the
                            // final result is the only row and is labeled as standing alone. The
                            // -1 is never printed, because only Replicate rows show their number.
                            SaveSampleAnalysisResults(toutatisResult, toutatisResult.AnalysisResults.Final, buf, bufTitle, replicateNumber == 1 ? ReplicateType.ReplicateAlone : ReplicateType.Final, -1);
                        }
                        // The header is prepended to the data. When no row was written, both
                        // buffers are empty and the method returns an empty string.
                        return bufTitle.Append(buf).ToString();
                    }
                case SerialisationType.Xml:
                    {
                        return string.Empty;
                    }
            }

            // Reached only for serialisation types other than CSV and XML.
            return null;
        }

        /// <summary>
        /// Serialize results in the special format
        /// </summary>
        /// <param name="results">Results to serialize</param>
        /// <param name="serialisationType">Type of serialisation (csv, xml)</param>
        /// <param name="electrodeName">Electrode name</param>
        /// <returns>Serialised results in the special format</returns>
        public string Serialize(List<ElectrodeCalibrationHistory> results, SerialisationType serialisationType, string electrodeName)
        {
            switch (serialisationType)
            {
                case SerialisationType.Csv:
                    {
                        var buf = new StringBuilder();
                        var bufTitle = new StringBuilder();
                        _buildTitle = true;
                        // All histories are written in one call, and that call also builds the
                        // header from the first entry.
                        SaveElectrodeCalibrationResults(results, buf, bufTitle, electrodeName);
                        return bufTitle.Append(buf).ToString();
                    }
                case SerialisationType.Xml:
                    {
                        return string.Empty;
                    }
            }

            return null;
        }

        /// <summary>
        /// Serialize syringe test results
        /// </summary>
        /// <param name="results">Results to serialize</param>
        /// <param name="serialisationType">Type of serialisation (csv, xml)</param>
        /// <returns>Serialised results in the special format</returns>
        public string Serialize(IEnumerable<SyringeTestResults> results, SerialisationType serialisationType)
        {
            switch (serialisationType)
            {
                case SerialisationType.Csv:
                    {
                        var buf = new StringBuilder();
                        var bufTitle = new StringBuilder();
                        _buildTitle = true;
                        // Each syringe test result may hold several volume results. Each volume
                        // result gives one summary row, followed by one row per replicate
                        // measurement when there are any.
                        foreach (SyringeTestResults result in results)
                        {
                            foreach (var testResult in result._syringeTestVolumeResults)
                            {
                                // results
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("ResultId");
                                }
                                // The summary row carries the id, syringe type, date, time and
                                // target volume plus the computed statistics. Its replicate,
                                // dispensed volume and temperature columns hold "-".
                                buf.AddInCsv(testResult.DatabaseId.ToString(CultureInfo.CurrentCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("SyringeId");
                                }
                                buf.AddInCsv(testResult.SyringeType.ToString());
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Date");
                                }
                                // Date and time use the current culture's short date and long time
                                // patterns, so the text differs between device locales.
                                buf.AddInCsv(testResult.DateTime.ToShortDateString());
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Time");
                                }
                                buf.AddInCsv(testResult.DateTime.ToLongTimeString());
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("TargetVolume");
                                }
                                buf.AddInCsv(testResult.CurrentVolume.ToString(CultureInfo.CurrentCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Replicate");
                                }
                                // NonApplicable is already a string, so ToString with a culture
                                // returns it unchanged as "-".
                                buf.AddInCsv((NonApplicable).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Dispensed Volume(mL)");
                                }
                                buf.AddInCsv((NonApplicable).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Temperature");
                                }
                                buf.AddInCsv(NonApplicable.ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Average Measurement(mL)");
                                }
                                // Statistics are rounded before being formatted with the invariant
                                // culture: four decimals for the average volume, two for
                                // percentages and one for microlitre values. For example, 12.34567
                                // becomes 12.3457 at four decimals and 12.3 at one.
                                buf.AddInCsv(Math.Round(testResult.AverageVolume, 4).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Systematic error(%)");
                                }
                                buf.AddInCsv(Math.Round(testResult.AverageSystematicErrorLimitInPer, 2).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Systematic error(uL)");
                                }
                                buf.AddInCsv(Math.Round(testResult.AverageSystematicErrorLimitInuL, 1).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Random error(%)");
                                }
                                buf.AddInCsv(Math.Round(testResult.RandomErrorInPer, 2).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Random error(uL)");
                                }
                                buf.AddInCsv(Math.Round(testResult.RandomErrorInuL, 1).ToString(CultureInfo.InvariantCulture));
                                if (_buildTitle)
                                {
                                    bufTitle.AddInCsv("Status");
                                }
                                buf.AddInCsv(testResult.TestStatus.ToString());
                                buf.AppendLine();
                                // Clearing the flag here means only the first summary row
                                // contributes titles. The header line itself is not ended here; it
                                // is ended after all loops finish.
                                _buildTitle = false;
                                // Replicate rows are written only when the list exists and is
                                // non-empty. Their numbering restarts at 1 for every volume
                                // result.
                                if (testResult.SyringeTestOneReplicateResults != null && testResult.SyringeTestOneReplicateResults.Count > 0)
                                {
                                    int replicate = 1;
                                    foreach (var replicateResult in testResult.SyringeTestOneReplicateResults)
                                    {
                                        // test results
                                        _buildTitle = false;
                                        // The flag was cleared just above, so none of these title
                                        // writes run. The replicate rows use the same fourteen
                                        // columns, in the same order, as the summary row, which
                                        // keeps their cells under the header built from it.
                                        if (_buildTitle) bufTitle.AddInCsv("ResultId");
                                        buf.AddInCsv(NonApplicable.ToString(CultureInfo.CurrentCulture));
                                        if (_buildTitle) bufTitle.AddInCsv("SyringeId");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Date");
                                        buf.AddInCsv(NonApplicable.ToString(CultureInfo.InvariantCulture));
                                        if (_buildTitle) bufTitle.AddInCsv("Time");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("TargetVolume");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("replicate");
                                        buf.AddInCsv(replicate.ToString(CultureInfo.InvariantCulture));
                                        if (_buildTitle) bufTitle.AddInCsv("Dispensed Volume");
                                        // The dispensed volume is rounded to four decimals.
                                        // ProbeTemperature is passed to AddInCsv as it is, with no
                                        // rounding or unit conversion here.
                                        buf.AddInCsv(Math.Round((replicateResult.DispensedVolume).Value, 4).ToString(CultureInfo.InvariantCulture));
                                        if (_buildTitle) bufTitle.AddInCsv("Temperature");
                                        buf.AddInCsv(replicateResult.ProbeTemperature);
                                        if (_buildTitle) bufTitle.AddInCsv("Average Measurement");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Systematic error(%)");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Systematic error(uL)");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Random error(%)");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Random error(uL)");
                                        buf.AddInCsv("-");
                                        if (_buildTitle) bufTitle.AddInCsv("Status");
                                        buf.AddInCsv("-");
                                        buf.AppendLine();
                                        replicate++;
                                    }
                                }
                            }
                        }
                        // The header line is ended here, after all rows, because the summary-row
                        // code never appends a line break to the title buffer. With no volume
                        // results, the header is just a line break. Setting and testing the flag
                        // around it has no other effect, and the flag is left cleared.
                        _buildTitle = true;
                        if (_buildTitle)
                        {
                            bufTitle.AppendLine();
                        }
                        _buildTitle = false;
                        return bufTitle.Append(buf).ToString();
                    }
                case SerialisationType.Xml:
                    {
                        return string.Empty;
                    }
            }

            return null;
        }

        /// <summary>
        /// Update the serializer with the right temperature unit
        /// </summary>
        public TemperatureUnit TemperatureUnit { get; set; }
        
        /// <summary>
        /// Save a result as text in a StringBuilder
        /// 
        /// Typical result"
        /// <pre>
        ///    *  Result Id             : ID
        ///    *  DATE                  : 02.04.2012,
        ///    *  TIME                  : 09:42:30,
        ///    *  APPLICATION NAME      : Ammonium N-1
        ///    *  USER                  : ADMIN
        ///    *  ACTION                : Titration
        ///    *  REPLICATE             : -
        ///    *  STANDARD NAME         : Medium
        ///    *  STANDARD AMOUNT       : 300
        ///    *  CONCENTRATION VALUE   : 10
        ///    *  CONCENTRATION VALUNIT : mg/lN
        ///    *  DURATION              : 1800000
        ///    *  OPERATION DURATION    : 1800000
        ///    *  ELECTRODE             : Electrode1
        ///    *  ELECTRODE VALUE       : -638.9
        ///    *  ELECTRODE UNIT        : mV
        ///    *  TITRANT               : NH4Cl - 05906-932-POUDRE-1g
        ///    *  TITRANT TITER         : 38.686
        ///    *  TITRANT TITER UNIT    : mg/L
        ///    *  BLANK VALUE           : 12
        ///    *  BLANK UNIT            : mg/l
        ///    *  TEMPERATURE           : 20.0
        ///    *  TEMPERATURE UNIT      : °C
        ///    *  ALARMS                : odv
        ///    *  NAME                  : NH4
        ///    *  RESULT VALUE          : 14.565
        ///    *  RESULT UNIT           : mg/NH4
        ///    *  STANDARD DEVIATION    : 96
        ///    *  STANDARD DEVIATION UNIT  : mg/NH4
        ///    *  RELATIVE STANDARD DEVIATION : 12 
        ///    *  EQUIV. POINT VOLUME   : 0.5054859
        ///    *  EQUIV. POINT VOLUME UNIT : mL
        ///    *  EQUIV. POINT ORDINATE : -635.7
        ///    *  EQUIV. POINT ORDINATE UNIT  : mV
        ///    *  STATE                 : NH4 1.3
        ///    *  CALIBRATION STATE     : Rejected
        /// </pre>
        /// </summary>
        /// <param name="result">Every information concerning the test</param>
        /// <param name="sampleAnalysisResult">Every information concerning a specific replicate or the final result</param>
        /// <param name="sb">Text an Stringbuilder</param>
        /// <param name="sbTitle">Text an Stringbuilder for title</param>
        /// <param name="type">Kind of row (replicate alone, replicate or final)</param>
        /// <param name="replicateNumber">Number of the replicate</param>
        private void SaveSampleAnalysisResults(ToutatisResult result, SampleAnalysisResults sampleAnalysisResult, StringBuilder sb, StringBuilder sbTitle, ReplicateType type, int replicateNumber)
        {
            // Final rows replace values tied to a single measurement with NonApplicable.
            var final = type == ReplicateType.Final;

            // A missing replicate or final result writes no row and leaves the flag unchanged, so
            // the next written row can still build the header.
            if (sampleAnalysisResult == null)
            {
                return;
            }

            // Every operation result inside every sample operation result becomes its own row. A
            // replicate with several operations therefore produces several lines carrying the same
            // result id and replicate label.
            foreach (var sampleOperationResult in sampleAnalysisResult)
            {
                foreach (var operationResult in sampleOperationResult)
                {
                    // calibrationResult stays null for anything that is not a
                    // VolumeCalibrationResult. It is only read in the equivalence point columns,
                    // behind isVolumeCalibrationResult.
                    var calibrationResult = operationResult as VolumeCalibrationResult;
                    bool isVolumeCalibrationResult = (calibrationResult != null);

                    // These flags depend on the type of the whole result, not of the operation.
                    // Titrant calibration drops the titer columns, and both calibration types add
                    // a calibration status column.
                    bool isTitrantCalibration = result.Type == ResultType.TitrantCalibration;
                    bool isTitrantOrVolumeCalibration = isTitrantCalibration || result.Type == ResultType.VolumeCalibration;

                    //Save results
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleResultId); //Result Id                
                    }
                    sb.AddInCsv(result.DatabaseId.ToString(CultureInfo.CurrentCulture));

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleDate); //Date
                    }
                    sb.AddInCsv(result.Date.ToShortDateString());

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTime); // Time
                    }
                    sb.AddInCsv(result.Date.ToLongTimeString());

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleApplication); //Application Name
                    }
                    sb.AddInCsv(result.ApplicationName);

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleUser); // User
                    }
                    sb.AddInCsv(result.User.ToString());

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleAction); // Action
                    }
                    sb.AddInCsv(result.Type.GetDescription()); //Translating Titration result type

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleReplicate); // Replicate
                    }
                    // For example, replicateNumber 2 with type Replicate gives "R2".
                    sb.AddInCsv(final ? WinCEDataResources.SerializationFinal : type == ReplicateType.Replicate ? "R" + replicateNumber : "-");

                    // This is an exact type comparison: only StandardSolution itself takes the
                    // standard branch with concentration columns. Any other solution type,
                    // including a subclass, is written as a sample with name and amount only.
                    if (sampleAnalysisResult.Solution.GetType() == typeof(StandardSolution))
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleStdName); //Standard name
                        }
                        sb.AddInCsv(sampleAnalysisResult.Solution.Name);
                        // Volume calibration results omit the standard amount column altogether,
                        // so their rows have one column fewer in this block.
                        if (!isVolumeCalibrationResult)
                        {
                            if (_buildTitle)
                            {
                                sbTitle.AddInCsv(WinCEDataResources.SerializationStdAmount); //Standard Amount
                            }
                            sb.AddInCsv(final ? "-" : sampleAnalysisResult.Solution.Amount.ToString());
                        }
                        
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleSolutionConcentrationValue); // Concentration Value
                        }
                        // Concentration value and unit are written only for non-final rows. The
                        // cast matches the type already checked above.
                        sb.AddInCsv(!final ? ((StandardSolution)sampleAnalysisResult.Solution).Concentration.Value.ToString(CultureInfo.CurrentCulture) : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleSolutionConcentrationUnit); // Concentration Unit
                        }
                        sb.AddInCsv(!final ? ((StandardSolution)sampleAnalysisResult.Solution).Concentration.Unit.GetDescription() : NonApplicable);
                    }
                    else
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleSample); // Sample name
                        }
                        sb.AddInCsv(sampleAnalysisResult.Solution.Name);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationAmountSample); //Sample Amount
                        }
                        sb.AddInCsv(final ? "-" : sampleAnalysisResult.Solution.Amount.ToString());
                    }
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleDuration); // Duration
                    }
                    // The duration of the whole sample analysis and of this operation are both
                    // formatted with ToHourMinSecond. Final rows show "-".
                    sb.AddInCsv(!final ? sampleAnalysisResult.Duration.ToHourMinSecond() : NonApplicable);
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleOperationDuration); // Operation duration
                    }
                    sb.AddInCsv(!final ? sampleOperationResult.Duration.ToHourMinSecond() : NonApplicable);
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleElectrode); // Electrode
                    }
                    // The electrode name comes from the sample operation result, so different
                    // operations of one replicate may name different electrodes.
                    sb.AddInCsv(sampleOperationResult.ElectrodeName);

                    // Conductivity parameters
                    if (_buildTitle)
                    {
                        // This title is written whatever the result type. The cell holds the
                        // conductivity temperature compensation settings when the result is a
                        // Conductivity measurement, and "-" otherwise.
                        sbTitle.AddInCsv(WinCEDataResources.ConductivityMeasurementParameters);
                    }

                    if (operationResult.Result is Conductivity)
                    {
                        switch ((operationResult.Result as Conductivity).CompensationType)
                        {
                            // Linear compensation also reports the reference temperature and the
                            // temperature coefficient with its unit, all inside one cell. The
                            // other listed types report only the compensation name.
                            case ConductivityTemperatureCompensationType.Linear:
                                sb.AddInCsv(string.Format("{0}: {1}, {2}: {3}, {4}: {5} {6}", WinCEDataResources.CompensationType, (operationResult.Result as Conductivity).CompensationType, WinCEDataResources.ReferenceTemperature, (operationResult.Result as Conductivity).ReferenceTemperature, WinCEDataResources.TemperatureCoefficient, (operationResult.Result as Conductivity).TemperatureCoefficient, WinCEDataResources.TemperatureCoefficientUnit));
                                break;
                            case ConductivityTemperatureCompensationType.NaturalWater25C:
                                sb.AddInCsv(string.Format("{0}: {1}", WinCEDataResources.CompensationType, WinCEDataResources.NaturalWater25C));
                                break;
                            case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                                sb.AddInCsv(string.Format("{0}: {1} ", WinCEDataResources.CompensationType, WinCEDataResources.NaturalWaterGermanDrinkingWaterRegulation20C));
                                break;
                            case ConductivityTemperatureCompensationType.None:
                                sb.AddInCsv(string.Format("{0}: {1}", WinCEDataResources.CompensationType, WinCEDataResources.None));
                                break;
                        }
                    }
                    else // Others results
                    {
                        sb.AddInCsv(NonApplicable);
                    }

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTitrant); // Titrant
                    }
                    // DataHelper.GetTitrantInformation builds the titrant text. Operations without
                    // a titrant show "-".
                    sb.AddInCsv(sampleOperationResult.Titrant != null ? DataHelper.GetTitrantInformation(sampleOperationResult.Titrant) : NonApplicable);

                    // Titrant calibration rows leave out the titer value and titer unit columns.
                    if (!isTitrantCalibration)
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTitrantTiter); // Titrant Titer
                        }
                        // The titer value uses the titer's own resolution. The unit comes from the
                        // titrant's nominal concentration and falls back to "-" when either the
                        // titrant or that concentration is null.
                        sb.AddInCsv(sampleOperationResult.Titrant != null ? sampleOperationResult.Titrant.Titer.Value.ToString(sampleOperationResult.Titrant.Titer.Resolution) : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTitrantTiterUnit); // Titrant Titer Unit   
                        }
                        sb.AddInCsv(sampleOperationResult.Titrant != null && sampleOperationResult.Titrant.NominalConcentration != null ? sampleOperationResult.Titrant.NominalConcentration.UnitDescription : NonApplicable);
                    }
                    // Both blank titles are written before their cells because every branch below
                    // writes exactly two cells, value then unit.
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.AnalysisType_Blank); // Blank Value
                    }
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleUnit); // Blank Unit
                    }
                    // A blank id of 0 means no blank is linked to this result.
                    if (result.BlankDatabaseId != 0)
                    {
                        // The lookup runs again for every row of the result. A null answer means
                        // the referenced blank is no longer in the database, and the same message
                        // then fills both cells.
                        var blankResult = _resultsRepository.GetItemById(result.BlankDatabaseId);
                        if (blankResult == null)
                        {
                            sb.AddInCsv(WinCEDataResources.DetailBlankRemovedFromDatabase); // Blank has been removed from the database
                            sb.AddInCsv(WinCEDataResources.DetailBlankRemovedFromDatabase); // Blank has been removed from the database
                        }
                        else
                        {
                            // The blank's final analysis result, read through GetAsBlankVolume,
                            // supplies the value, formatted with its own resolution, and the unit
                            // description.
                            var blankMeasurementMagnitude = (blankResult.AnalysisResults.Final.GetAsBlankVolume());
                            sb.AddInCsv(blankMeasurementMagnitude.Value.ToString(blankMeasurementMagnitude.Resolution));
                            sb.AddInCsv(blankMeasurementMagnitude.Unit.GetDescription());
                        }
                    }
                    else
                    {
                        sb.AddInCsv(NonApplicable);
                        sb.AddInCsv(NonApplicable);
                    }

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTemperature); // Temperature
                    }
                    // The temperature is formatted in the serializer's TemperatureUnit, which is a
                    // property set by the caller.
                    sb.AddInCsv(!final ? operationResult.Temperature.ToString(TemperatureUnit) : NonApplicable);

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleAlarms); // Alarms
                    }
                    // An alarm value of zero is printed through its description. Any other value
                    // is printed as the localized names returned by GetLocalizedValues.
                    sb.AddInCsv(((int)operationResult.Alarms) == 0 ? operationResult.Alarms.GetDescription() : operationResult.Alarms.GetLocalizedValues(true)); // none or list of alarms

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleName); // Name
                    }
                    sb.AddInCsv(operationResult.Name);
                    
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleResultValue); // Result Value
                    }
                    // The result value uses its own resolution. The standard deviation below
                    // reuses the result's resolution and unit, while the relative standard
                    // deviation always uses two decimals.
                    sb.AddInCsv(operationResult.Result.Value.ToString(operationResult.Result.Resolution));
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleResultUnit); // Result Unit
                    }
                    sb.AddInCsv(operationResult.Result.UnitDescription);
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleStandardDeviation); // Standard Deviation
                    }
                    sb.AddInCsv(operationResult.StandardDeviation != null ? operationResult.StandardDeviation.Value.ToString(operationResult.Result.Resolution) : NonApplicable);
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleStandardDeviationUnit); // Standard Deviation Unit
                    }
                    sb.AddInCsv(operationResult.StandardDeviation != null ? operationResult.Result.UnitDescription : NonApplicable);
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.SerializationTitleRelativeStandardDeviation); // Relative Standard Deviation
                    }
                    sb.AddInCsv(operationResult.RelativeStandardDeviation != null ? operationResult.RelativeStandardDeviation.Value.ToString(Resolution.TwoDecimals) : NonApplicable);

                    // Titration results supply their own equivalence point. Other results use the
                    // volume calibration equivalence point when there is one, and "-" otherwise.
                    // Both branches write the same four titles, so the column set stays the same.
                    var titrationResult = operationResult as TitrationResult;
                    if (titrationResult != null)
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPVolumeValue); // Equivalence Point's Volume
                        }
                        // Final rows show "-" in all four equivalence point cells.
                        sb.AddInCsv(!final ? titrationResult.EquivalencePoint.Volume.Value.ToString(titrationResult.EquivalencePoint.Volume.Resolution) : "-");
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPVolumeUnit); // Equivalence Point's Volume Unit
                        }
                        sb.AddInCsv(!final ? titrationResult.EquivalencePoint.Volume.Unit.GetDescription() : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPOrdinateValue); // Equivalence Point's Ordinate
                        }
                        sb.AddInCsv(!final ? titrationResult.EquivalencePoint.Ordinate.Value.ToString(titrationResult.EquivalencePoint.Ordinate.Resolution) : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPOrdinateUnit); // Equivalence Point's Ordinate Unit
                        }
                        sb.AddInCsv(!final ? titrationResult.EquivalencePoint.Ordinate.UnitDescription : NonApplicable);
                    }
                    else
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPVolumeValue); // Equivalence Point's Volume
                        }
                        // Non-titration rows get real equivalence point values only when the
                        // operation is a volume calibration and the row is not final.
                        sb.AddInCsv(isVolumeCalibrationResult && !final ? calibrationResult.EquivalencePoint.Volume.Value.ToString(calibrationResult.EquivalencePoint.Volume.Resolution) : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPVolumeUnit); // Equivalence Point's Volume Unit
                        }
                        sb.AddInCsv(isVolumeCalibrationResult && !final ? calibrationResult.EquivalencePoint.Volume.Unit.GetDescription() : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPOrdinateValue); // Equivalence Point's Ordinate
                        }
                        sb.AddInCsv(isVolumeCalibrationResult && !final ? calibrationResult.EquivalencePoint.Ordinate.Value.ToString(calibrationResult.EquivalencePoint.Ordinate.Resolution) : NonApplicable);
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleEPOrdinateUnit); // Equivalence Point's Ordinate Unit
                        }
                        sb.AddInCsv(isVolumeCalibrationResult && !final ? calibrationResult.EquivalencePoint.Ordinate.UnitDescription : NonApplicable);
                    }

                    if (isTitrantOrVolumeCalibration)
                    {
                        if (_buildTitle)
                        {
                            sbTitle.AddInCsv(WinCEDataResources.SerializationTitleCalibrationStatus); // Calibration Status
                        }
                        // Rejected is read from the replicate or final result being written, so
                        // replicate rows of one result can show different states.
                        sb.AddInCsv(sampleAnalysisResult.Rejected ? WinCEDataResources.SerializationCalibrationRejected : WinCEDataResources.SerializationCalibrationAccepted);
                    }

                    // Each operation result ends its own data line. The title line is ended only
                    // on the first row; after that the flag is cleared, so later rows, including
                    // those from later calls within the same Serialize call, add no titles.
                    sb.AppendLine();
                    if (_buildTitle)
                    {
                        sbTitle.AppendLine();
                    }
                    _buildTitle = false;
                }
            }
        }

        /// <summary>
        /// Save a result as text in a StringBuilder
        /// 
        /// Typical result"
        /// <pre>
        ///    *  Result Id               : 
        ///    *  DATE                    : 02.04.2012
        ///    *  TIME                    : 09:42:30
        ///    *  ELECTRODE               :  Electrode1
        ///    *  Slope or Cell constant  : ---
        ///    *  Offset                  : --- 
        /// </pre>
        /// </summary>
        /// <param name="electrodeCalibrationHistory">Every information concerning the electrode calibration</param>
        /// <param name="sb">Text an Stringbuilder</param>
        /// <param name="sbTitle">Text an Stringbuilder for title</param>
        /// <param name="electrodeName">Electrode name</param>
        private void SaveElectrodeCalibrationResults(List<ElectrodeCalibrationHistory> electrodeCalibrationHistory, StringBuilder sb, StringBuilder sbTitle, string electrodeName)
        {
            // Entries get descending ids starting at the list length, so three entries are
            // numbered 3, 2 and 1. The electrodeName parameter is written in every row.
            int count = electrodeCalibrationHistory.Count;
            foreach (var electrodeHistory in electrodeCalibrationHistory)
            {
                if (_buildTitle)
                {
                    sbTitle.AddInCsv(WinCEDataResources.SerializationTitleResultId); //Result Id
                }
                sb.AddInCsv(count.ToString(CultureInfo.CurrentCulture));

                if (_buildTitle)
                {
                    sbTitle.AddInCsv(WinCEDataResources.SerializationTitleDate); //Date
                }
                sb.AddInCsv(electrodeHistory.CalibrationDate.ToShortDateString());

                if (_buildTitle)
                {
                    sbTitle.AddInCsv(WinCEDataResources.SerializationTitleTime); // Time
                }
                sb.AddInCsv(electrodeHistory.CalibrationDate.ToLongTimeString());

                if (_buildTitle)
                {
                    sbTitle.AddInCsv(WinCEDataResources.SerializationTitleElectrode); // Electrode
                }
                sb.AddInCsv(electrodeName);

                // pH entries add offset and slope, conductivity entries add the cell constant, and
                // any other entry type ends after the electrode column.
                if (electrodeHistory is pHHistory)
                {
                    var pHHistory = (pHHistory)electrodeHistory;
                    
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.CalibrationHistorypHOffset); // Offset
                    }
                    sb.AddInCsv(pHHistory.Offset.ToString());

                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.CalibrationHistorypHSlope); // Slope
                    }
                    // The slope is followed by its sensibility, with one decimal and a percent
                    // sign, in parentheses.
                    sb.AddInCsv(string.Format("{0} ({1} %)", pHHistory.Slope, pHHistory.Slope.Sensibility.ToString(Resolution.OneDecimal)));
                }
                else if (electrodeHistory is ConductivityHistory)
                {
                    var conductivityHistory = (ConductivityHistory)electrodeHistory;
                    if (_buildTitle)
                    {
                        sbTitle.AddInCsv(WinCEDataResources.CalibrationHistoryConductivityCell); // Cell Constant
                    }
                    sb.AddInCsv(conductivityHistory.CellConstant.ToString());
                }

                // As in the other methods, only the first entry ends the header line and adds
                // titles.
                sb.AppendLine();
                if (_buildTitle)
                {
                    sbTitle.AppendLine();
                }
                _buildTitle = false;
                // The guard keeps count from going below zero. Since count starts at the list
                // length, it reaches zero only after the last entry.
                if (count > 0)
                {
                    count--;
                }
            }
        }                
    }
}
