/*
 * Builds the text of a printed analysis report for one ToutatisResult by filling the base report's
 * header name, header content, description and final-result lists. The description walks each
 * replicate, or the Final result alone when there are no replicates, then each operation result
 * and each single result inside it. It yields one bold timing entry per replicate, one text entry
 * per operation and an optional curve graphic after it. The final-result section appears only for
 * replicated analyses and lists values with standard deviations. Replicate and curve numbering are
 * held in counters that grow while the description is built.
 */
using System;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// Formatting settings are copied once in the constructor, so later changes to SystemSettings
    /// do not alter an existing report.
    /// </summary>
    internal class SampleAnalysisReport : Report
    {
        #region Attributes

        private readonly ToutatisResult _result;
        private readonly string _modelName;
        private readonly string _deviceName;
        /// <summary>
        /// Zero-based replicate number; AddDescription prints it plus one and increments it after
        /// each replicate, and nothing here resets it.
        /// </summary>
        private int _sampleAnalysisResultIndex;
        private readonly IResultsRepository _resultsRepository;
        private readonly bool _printMeasurementCurve;
        private readonly bool _printDerivativeCurve;
        private readonly Common.Data.TemperatureUnit _temperatureUnit;

        #endregion

        /// <summary>
        /// Counts toward the average header only replicates whose Rejected flag is false, e.g.
        /// three replicates with one rejected prints 2.
        /// </summary>
        static Func<SampleAnalysisResults, bool> OneReplicatesAndHiddenPredicate = sar => !sar.Rejected;

        #region Constructors

        /// <summary>
        /// Copies the model name, instrument type, both curve flags and the temperature unit out of
        /// the parameter objects, so modelParameters and systemSettings must be non-null; the
        /// result and repository are kept for the section builders.
        /// </summary>
        public SampleAnalysisReport(ToutatisResult result, IResultsRepository resultsRepository, IModelParameters modelParameters, string deviceName, SystemSettings systemSettings)
        {
            _result = result;

            _deviceName = deviceName;
            _modelName = modelParameters.ModelName;
            InstrumentType = modelParameters.InstrumentType;

            _printMeasurementCurve = systemSettings.PrintMeasurmentCurve;
            _printDerivativeCurve = systemSettings.PrintDerivativeCurve;

            _temperatureUnit = systemSettings.TemperatureUnit;

            _resultsRepository = resultsRepository;
        }

        #endregion

        #region Methods

        protected override void AddHeaderName()
        {
            // The title is a single bold, double-height entry.
            PrintoutContent.HeaderName.Add(new PrintDataContent { Text = Resources.AnalysisReport, IsBold = true, IsDoubleHeight = true });
        }

        protected override void AddHeaderContent()
        {
            var sensorDescription = new StringBuilder();
            // Instrument, user, probe and titrant sections are written only when model name,
            // device name and result are all present; otherwise the header holds just the
            // separator line.
            if ((_modelName != null) && (_deviceName != null) && (_result != null))
            {
                sensorDescription = new StringBuilder();
                AddInstrumentInfo(sensorDescription, _modelName, _deviceName);
                AddApplicationUserContent(sensorDescription, _result);
                AddProbeContent(sensorDescription, _result);
                AddTitrantContent(sensorDescription, _result, _resultsRepository, true, false);
            }
            // The dashed separator is always appended and closes the header block.
            _ = sensorDescription.Append("----------------------------------------------------").Append(Environment.NewLine);

            PrintoutContent.HeaderContent.Add(new PrintDataContent { Text = sensorDescription.ToString() });
        }

        protected override void AddDescription()
        {
            var equivalencePointBuilder = new StringBuilder();
            var resultValuesBuilder = new StringBuilder();
            var images = string.Empty;

            // Any replicate switches to the per-replicate layout; otherwise Final is printed alone
            // as a one-item list.
            var isReplicated = _result.AnalysisResults.Replicates.Any();
            var counter = 0;

            var sampleAnalysisResults = new System.Collections.Generic.List<SampleAnalysisResults>();
            if (isReplicated)
            {
                sampleAnalysisResults = _result.AnalysisResults.Replicates.ToList();
            }
            else
            {
                sampleAnalysisResults.Add(_result.AnalysisResults.Final);
            }

            var allTogetherInOneBuilderTimings = new StringBuilder();
            var normalSizeStringBuilder = new StringBuilder();

            // The result type label and the solution name are separate entries so that only the
            // name is bold.
            normalSizeStringBuilder.Append(_result.Type.ToLabel()).Append(": ");
            PrintoutContent.Description.Add(new PrintDataContent { Text = normalSizeStringBuilder.ToString() });

            normalSizeStringBuilder.Clear();

            // Takes the solution name from the first listed result, falling back to Final only
            // when that first entry is null.
            PrintoutContent.Description.Add(sampleAnalysisResults.FirstOrDefault() != null ? new PrintDataContent { Text = sampleAnalysisResults.First().Solution.Name, IsBold = true } : new PrintDataContent { Text = _result.AnalysisResults.Final.Solution.Name, IsBold = true });

            allTogetherInOneBuilderTimings.Append(Environment.NewLine);

            // add blank display
            if (_result.BlankDatabaseId != 0)
            {
                // A nonzero blank id triggers a repository lookup, and a removed-from-database
                // text is printed if the blank is no longer stored. This line shares the builder
                // with the first replicate's timing line, so both print in that first bold entry.
                var blank = _resultsRepository.GetItemById(_result.BlankDatabaseId);
                _ = allTogetherInOneBuilderTimings.Append(Resources.Blank).Append(": ")
                    .Append(blank?.AnalysisResults.Final.ToBlankDisplay() ?? Resources.DetailBlankRemovedFromDatabase).Append(Environment.NewLine);
            }

            foreach (var sampleAnalysisResult in sampleAnalysisResults)
            {
                _ = allTogetherInOneBuilderTimings.Append(Environment.NewLine);
                if (isReplicated)
                {
                    // Replicates are labelled by number, e.g. the second as Replicate 2; a single
                    // result is labelled with Date instead.
                    _ = allTogetherInOneBuilderTimings.Append(Resources.DetailReplicate).Append(" ").Append(_sampleAnalysisResultIndex + 1).Append(": ");
                }
                else
                {
                    _ = allTogetherInOneBuilderTimings.Append(Resources.Date).Append(": ");
                }
                // The timestamp comes from the first operation result: short date in the current
                // culture, then the time formatted with Resources.TimeFormat in the invariant
                // culture.
                _ = allTogetherInOneBuilderTimings.Append(sampleAnalysisResult[0].Date.ToShortDateString()).Append(" - ").AppendLine(Convert.ToString(sampleAnalysisResult[0].Date.ToString(Resources.TimeFormat, System.Globalization.CultureInfo.InvariantCulture)));

                PrintoutContent.Description.Add(new PrintDataContent {Text = allTogetherInOneBuilderTimings.ToString(), IsBold = true});
                // Clearing here lets the same builder start the first operation's text with the
                // sample amount.
                allTogetherInOneBuilderTimings.Clear();
                // The amount line is skipped when the amount value is NaN.
                if (!double.IsNaN(sampleAnalysisResult.Solution.Amount.Value))
                {
                    allTogetherInOneBuilderTimings.AppendLine(sampleAnalysisResult.Solution.Amount.CompleteRepresentation);

                }

                // Each operation result becomes its own description entry; the amount prefixes
                // only the first one because the builder is replaced at the end of every
                // operation.
                foreach (var operationResult in sampleAnalysisResult)
                {
                    var equivalencePointIndexes = new System.Collections.Generic.List<int>();
                    foreach (var result in operationResult)
                    {
                        if (result is EquivalencePointResult)
                        {
                            // Equivalence point text is gathered even for hidden results, since
                            // this call comes before the Hide check; a fresh index list is used
                            // per operation.
                            AddEquivalencePointDescription(equivalencePointBuilder, result as EquivalencePointResult, equivalencePointIndexes);
                        }

                        if (!result.Hide)
                        {
                            // not conductivity
                            if ((result is MeasurementResult) && !double.IsNaN(result.Temperature.Value) && !(result.Result is Common.Data.Conductivity))
                            {
                                // A non-conductivity measurement with a known temperature prints
                                // name and value with any alarms on the same line, then a line
                                // with temperature and operation duration.
                                resultValuesBuilder.Append(result.Name).Append(": ").Append(" ").Append(result.Result.ToString());
                                if (result.Alarms != ResultAlarms.None)
                                    resultValuesBuilder.Append(" - ").Append(result.Alarms.GetLocalizedValues());
                                resultValuesBuilder.Append(Environment.NewLine);
                                resultValuesBuilder.AppendKeyValue(Resources.Temp, result.Temperature.ToString(_temperatureUnit)).Append(" - ").AppendLine(operationResult.Duration.CompleteRepresentation);
                            }
                            else
                            {
                                // Every other visible result prints as key and value, with any
                                // alarms appended after a dash.
                                resultValuesBuilder.AppendKeyValue(result.Name, result.Result);
                                if (result.Alarms != ResultAlarms.None)
                                    resultValuesBuilder.Append(" - ").AppendLine(result.Alarms.GetLocalizedValues());

                                if ((result is MeasurementResult) && !double.IsNaN(result.Temperature.Value) && (result.Result is Common.Data.Conductivity))
                                {
                                    // Conductivity adds two lines: the first names the temperature
                                    // the value refers to and the second always gives the measured
                                    // temperature. No compensation shows the measured temperature,
                                    // Linear the conductivity's reference temperature, the two
                                    // natural-water modes the Temp25C and Temp20C resource texts,
                                    // and any other type adds nothing.
                                    switch ((result.Result as Common.Data.Conductivity).CompensationType)
                                    {
                                        case Common.Data.ConductivityTemperatureCompensationType.None:
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1} {2})", Resources.Temp, result.Name, result.Temperature.ToString(_temperatureUnit)));
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1})", Resources.MeasuredTemp, result.Temperature.ToString(_temperatureUnit)));
                                            break;

                                        case Common.Data.ConductivityTemperatureCompensationType.Linear:
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1} {2})", Resources.Temp, result.Name, (result.Result as Common.Data.Conductivity).ReferenceTemperature.ToString(_temperatureUnit)));
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1})", Resources.MeasuredTemp, result.Temperature.ToString(_temperatureUnit)));
                                            break;

                                        case Common.Data.ConductivityTemperatureCompensationType.NaturalWater25C:
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1} {2})", Resources.Temp, result.Name, Resources.Temp25C));
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1})", Resources.MeasuredTemp, result.Temperature.ToString(_temperatureUnit)));
                                            break;

                                        case Common.Data.ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1} {2})", Resources.Temp, result.Name, Resources.Temp20C));
                                            resultValuesBuilder.AppendLine(string.Format("{0} ({1})", Resources.MeasuredTemp, result.Temperature.ToString(_temperatureUnit)));
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                resultValuesBuilder.Append(Environment.NewLine);
                            }
                        }
                    }

                    // Operation-level lines (initial pH, curve, equivalence points, temperature
                    // and duration) are produced only when the operation's first result is an
                    // equivalence point result.
                    if (operationResult.FirstOrDefault() is EquivalencePointResult)
                    {
                        if (operationResult.Curve != null && CurveOrdinateType.pH == operationResult.Curve.OrdinateType)
                        {
                            // The initial pH is the first ordinate of the curve, printed only when
                            // the curve's ordinates are pH.
                            allTogetherInOneBuilderTimings.AppendLineKeyValue(Resources.Initial, new Common.Data.pH(operationResult.Curve.Ordinates.First()));
                        }

                        if (operationResult.Curve != null)
                        {
                            // counter is not reset per replicate, so curve titles run on across
                            // the report, e.g. two replicates with one curve each give titles
                            // ending in 1 and 2.
                            counter++;
                            var avgImage = new PrinterGraphic();
                            images = avgImage.CreateGraph(operationResult, Resources.ReplicateCurve + counter.ToString(System.Globalization.CultureInfo.InvariantCulture), _printMeasurementCurve, _printDerivativeCurve, InstrumentType);
                        }

                        // Equivalence point text reaches the printout only on AT instruments; for
                        // others it is gathered and then dropped by the clear at the end of the
                        // operation.
                        if (InstrumentType == InstrumentType.AT)
                        {
                            allTogetherInOneBuilderTimings.Append(equivalencePointBuilder);
                        }

                        // Search for temperature
                        var temperature = operationResult.Temperature.ToString(_temperatureUnit);
                        // Temperature and a dash are printed only when the formatted temperature
                        // is non-empty; the duration always follows.
                        if (temperature.Length > 0)
                            _ = allTogetherInOneBuilderTimings.AppendKeyValue(Resources.Temp, temperature).Append(" - ");
                        var drift = operationResult.Duration.CompleteRepresentation;
                        _ = allTogetherInOneBuilderTimings.Append(drift).Append(Environment.NewLine);
                    }
                    // Order within each operation entry: amount (first operation only), initial
                    // pH, equivalence points, temperature and duration, then result values.
                    allTogetherInOneBuilderTimings.Append(resultValuesBuilder);
                    normalSizeStringBuilder.Append((allTogetherInOneBuilderTimings));

                    PrintoutContent.Description.Add(new PrintDataContent { Text = normalSizeStringBuilder.ToString() });

                    // The graph follows its text as a separate entry flagged IsCurve; images is
                    // reset so that a later operation without a curve does not repeat it.
                    if (images != string.Empty)
                    {
                        PrintoutContent.Description.Add(new PrintDataContent { Text = images, IsCurve = true });
                    }
                    images = string.Empty;
                    //If either derivate or measurment print curve is enable, add an extra line feed at the end
                    if (_printDerivativeCurve || _printMeasurementCurve)
                    {
                        // The extra line feed depends only on the settings, so it is added even
                        // when this operation produced no graph.
                        PrintoutContent.Description.Add(new PrintDataContent { Text = Environment.NewLine });
                    }

                    // All per-operation builders are reset so nothing carries over into the next
                    // operation entry.
                    normalSizeStringBuilder = new StringBuilder();
                    equivalencePointBuilder.Clear();
                    resultValuesBuilder.Clear();
                    allTogetherInOneBuilderTimings = new StringBuilder();
                }

                normalSizeStringBuilder = new StringBuilder();
                // Advances the replicate number; the value stays in the field across calls.
                _sampleAnalysisResultIndex++;
            }
        }

        protected override void AddFinalResult()
        {
            // Nothing is added when the result or its analysis results are missing.
            if ((_result == null) || (_result.AnalysisResults == null))
                return;

            var stringBuilder = new StringBuilder();
            // Statistics are read from Final, but the section is skipped entirely for a single
            // analysis with no replicates.
            var sampleAnalysisResult = _result.AnalysisResults.Final;

            // replicates
            if (!_result.AnalysisResults.Replicates.Any())
                return;

            // The header line shows how many non-rejected replicates the average covers.
            _ = stringBuilder.Append(Environment.NewLine).Append(Resources.Average + " ").Append(Resources.Counter + "= ").Append(_result.AnalysisResults.Replicates.Count(OneReplicatesAndHiddenPredicate)).Append(Environment.NewLine);

            foreach (var operationResult in sampleAnalysisResult)
            {
                foreach (var result in operationResult)
                {
                    // Only results carrying both standard deviation and relative standard
                    // deviation, and not hidden, are listed.
                    if (result.RelativeStandardDeviation.HasValue && result.StandardDeviation.HasValue)
                    {
                        if (!result.Hide)
                        {
                            // Standard deviation uses the result's own resolution and unit, while
                            // the relative value is fixed at two decimals with a percent sign.
                            var standardDeviation = ResolutionHelper.ToString(result.StandardDeviation.Value, result.Result.Resolution, result.Result.UnitDescription);
                            var standardDeviationRelative = ResolutionHelper.ToString(result.RelativeStandardDeviation.Value, Resolution.TwoDecimals, "%");
                            _ = stringBuilder.AppendLineKeyValue(result.Name, result.Result).Append("    ")
                                .AppendKeyValue(Resources.StandardDeviation, standardDeviation).Append(" - ")
                                .AppendLineKeyValue(Resources.RelativeStandardDeviation, standardDeviationRelative);

                            if (result.Alarms != ResultAlarms.None)
                            {
                                // Alarms go on their own indented line under the statistics.
                                _ = stringBuilder.Append("    ").Append(result.Alarms.GetLocalizedValues()).Append(Environment.NewLine);
                            }
                        }
                    }
                }
            }

            // The whole section is added as one bold entry.
            PrintoutContent.FinalResult.Add(new PrintDataContent { Text = stringBuilder.ToString(), IsBold = true });
        }

        #endregion
    }
}
