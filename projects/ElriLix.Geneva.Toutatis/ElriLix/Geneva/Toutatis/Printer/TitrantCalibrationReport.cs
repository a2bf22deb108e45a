/*
 * Builds the printed titrant calibration report from one ToutatisResult. The header lists
 * instrument, user, probe and titrant data. The description has one block per replicate, or one
 * block for the final result when there are no replicates; each block holds dates, amounts,
 * equivalence point details and a rendered curve. The final section holds replicate statistics and
 * whether the calibration was accepted or rejected. Each override fills one section of the
 * PrintoutContent inherited from Report, and all of them read settings captured by the
 * constructor.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ElriLix.Geneva.Toutatis.Printer
{
	internal class TitrantCalibrationReport : Report
	{
		private readonly ToutatisResult _result;

		private readonly string _deviceName = string.Empty;

		private readonly string _instrumentId = string.Empty;

		private readonly CalibrationData _currentCalibrationData;

		private readonly bool _isCalibrationRejected;

		private readonly TemperatureUnit _temperatureUnit;

		private readonly IResultsRepository _resultsRepository;

		private readonly bool _printMeasurementCurve;

		private readonly bool _printDerivativeCurve;

		private readonly StandardSolution _standardSolution;

		/// <summary>
		/// Starts at 1 and is never reset, so a second AddDescription call on the same instance
		/// continues the replicate numbering.
		/// </summary>
		private int _titrationResultCounter = 1;

		/// <summary>
		/// modelParameters and systemSettings are dereferenced at once, so passing either as null
		/// throws here. The other arguments are stored as given.
		/// </summary>
		public TitrantCalibrationReport(ToutatisResult result, IResultsRepository resultsRepository, CalibrationData currentCalibrationData, IModelParameters modelParameters, string deviceName, bool isCalibrationRejected, StandardSolution standardSolution, SystemSettings systemSettings)
		{
			this._result = result;
			this._deviceName = deviceName;
			this._currentCalibrationData = currentCalibrationData;
			this._isCalibrationRejected = isCalibrationRejected;
			this._resultsRepository = resultsRepository;
			this._instrumentId = modelParameters.ModelName;
			// The instrument type controls the AT-only lines: the initial pH or potential, and the
			// equivalence point descriptions.
			base.InstrumentType = modelParameters.InstrumentType;
			this._standardSolution = standardSolution;
			this._temperatureUnit = systemSettings.TemperatureUnit;
			this._printMeasurementCurve = systemSettings.PrintMeasurmentCurve;
			this._printDerivativeCurve = systemSettings.PrintDerivativeCurve;
		}

		protected override void AddHeaderName()
		{
			this.PrintoutContent.HeaderName.Add(new PrintDataContent
			{
				Text = Resources.TitrantCalibrationReport,
				IsBold = true,
				IsDoubleHeight = true
			});
		}

		protected override void AddHeaderContent()
		{
			StringBuilder headerBuilder = null;
			// Without a result, nothing is added to HeaderContent.
			if (this._result != null)
			{
				headerBuilder = new StringBuilder();
				Report.AddInstrumentInfo(headerBuilder, this._instrumentId, this._deviceName);
				Report.AddApplicationUserContent(headerBuilder, this._result);
				Report.AddProbeContent(headerBuilder, this._result);
				Report.AddTitrantContent(headerBuilder, this._result, this._resultsRepository, false, false);
				// A dashed line closes the header block.
				headerBuilder.Append("----------------------------------------------------").Append(Environment.NewLine);
			}
			if (headerBuilder != null)
			{
				this.PrintoutContent.HeaderContent.Add(new PrintDataContent
				{
					Text = headerBuilder.ToString()
				});
			}
		}

		protected override void AddDescription()
		{
			// replicateNumber numbers curves across all blocks. curveFilePath holds the path of
			// the last graph drawn.
			int replicateNumber = 0;
			string curveFilePath = string.Empty;
			bool areReplicatesPresent = this._result.AnalysisResults.Replicates.Any<SampleAnalysisResults>();
			List<SampleAnalysisResults> sampleAnalysisResults = new List<SampleAnalysisResults>();
			// With replicates, each replicate becomes its own block. Otherwise the single Final
			// result forms the only block.
			if (areReplicatesPresent)
			{
				sampleAnalysisResults = Enumerable.ToList<SampleAnalysisResults>(this._result.AnalysisResults.Replicates);
			}
			else
			{
				sampleAnalysisResults.Add(this._result.AnalysisResults.Final);
			}
			StringBuilder descriptionBuilder = new StringBuilder();
			// The standard line goes only into the first block, because the builder is replaced
			// after each block.
			descriptionBuilder.AppendLineKeyValue(Resources.Standard, this._standardSolution.DescriptionForPrint()).Append(' ');
			foreach (SampleAnalysisResults sampleAnalysisResult in sampleAnalysisResults)
			{
				descriptionBuilder.Append(Environment.NewLine);
				foreach (SampleOperationResults sampleOperationResult in Enumerable.ToList<SampleOperationResults>(sampleAnalysisResult))
				{
					// Only operation groups whose first result is a TitrationResult print a date,
					// amount and titration details. Any group with a curve is still graphed below.
					if (Enumerable.FirstOrDefault<OperationResult>(Enumerable.ToList<OperationResult>(sampleOperationResult)) is TitrationResult)
					{
						if (areReplicatesPresent)
						{
							// Labels read, for example, "Replicate 1: ", numbered from the shared
							// counter.
							descriptionBuilder.Append(Resources.DetailReplicate).Append(' ').Append(this._titrationResultCounter++).Append(": ");
						}
						else
						{
							descriptionBuilder.Append(Resources.Date).Append(": ");
						}
						// The time uses the resource format string with the invariant culture, so
						// it does not depend on the device culture.
						descriptionBuilder.Append(sampleOperationResult.Date.ToShortDateString()).Append(" - ").AppendLine(sampleOperationResult.Date.ToString(Resources.TimeFormat, CultureInfo.InvariantCulture))
							.AppendLineKeyValue(Resources.Amount, sampleAnalysisResult.Solution.Amount);
						if (base.InstrumentType == InstrumentType.AT)
						{
							// The initial value is the first curve ordinate. ElementAt(0) throws
							// if Ordinates is empty. Ordinate types other than pH and Potential
							// print no initial line.
							double initialOrdinate = sampleOperationResult.Curve.Ordinates.ElementAt(0);
							switch (sampleOperationResult.Curve.OrdinateType)
							{
							case CurveOrdinateType.pH:
								descriptionBuilder.AppendLineKeyValue(Resources.Initial, new pH(initialOrdinate));
								break;
							case CurveOrdinateType.Potential:
								descriptionBuilder.AppendLineKeyValue(Resources.Initial, new Voltage(initialOrdinate));
								break;
							}
						}
						descriptionBuilder.Append(this.GetTitrationDescription(sampleOperationResult));
					}
					if (sampleOperationResult.Curve != null)
					{
						replicateNumber++;
						PrinterGraphic printerGraphic = new PrinterGraphic();
						// The graph title is the curve resource plus the running number. If
						// several groups in a block have curves, only the last path is kept for
						// that block.
						curveFilePath = printerGraphic.CreateGraph(sampleOperationResult, Resources.ReplicateCurve + replicateNumber.ToString(CultureInfo.InvariantCulture), this._printMeasurementCurve, this._printDerivativeCurve, base.InstrumentType);
					}
				}
				// The rejected marker is printed only in replicate mode. A rejected single result
				// is reported in AddFinalResult instead.
				if (sampleAnalysisResult.Rejected && areReplicatesPresent)
				{
					descriptionBuilder.Append(Resources.Rejected).Append(Environment.NewLine);
				}
				this.PrintoutContent.Description.Add(new PrintDataContent
				{
					Text = descriptionBuilder.ToString()
				});
				// Each block adds its text entry followed by a curve entry flagged IsCurve, which
				// carries the graph file path.
				this.PrintoutContent.Description.Add(new PrintDataContent
				{
					Text = curveFilePath,
					IsCurve = true
				});
				// A new builder keeps each block's text from repeating in the next block.
				descriptionBuilder = new StringBuilder();
			}
		}

		protected override void AddFinalResult()
		{
			// Nothing is printed when the final result holds no operation groups.
			if (this._result.AnalysisResults.Final.Count <= 0)
			{
				return;
			}
			SampleAnalysisResults final = this._result.AnalysisResults.Final;
			if (final == null)
			{
				return;
			}
			StringBuilder finalResultBuilder = new StringBuilder();
			if (this._result.AnalysisResults.Replicates.Any<SampleAnalysisResults>())
			{
				// The counter counts only replicates that were not rejected. For example, 3
				// replicates with 1 rejected print "= 2".
				finalResultBuilder.Append(Environment.NewLine).Append(Resources.Average + " ").Append(Resources.Counter + "= ")
					.Append(this._result.AnalysisResults.Replicates.Count((SampleAnalysisResults sar) => !sar.Rejected))
					.Append(Environment.NewLine);
				foreach (TitrationResult operationResult in Enumerable.SelectMany<SampleOperationResults, TitrationResult>(final, (SampleOperationResults operationResults) => operationResults.OfType<TitrationResult>()).ToList<TitrationResult>())
				{
					// Titration results lacking either the standard deviation or the relative
					// standard deviation are skipped entirely.
					if (operationResult.StandardDeviation.HasValue && operationResult.RelativeStandardDeviation.HasValue)
					{
						double standardDeviationValue = operationResult.StandardDeviation.Value;
						string standardDeviationString = ResolutionHelper.ToString(standardDeviationValue, operationResult.Result.Resolution, operationResult.Result.UnitDescription);
						// The relative standard deviation always uses four decimals and a "%"
						// unit, whatever the result's own resolution.
						string relativeStandardDeviationString = ResolutionHelper.ToString(operationResult.RelativeStandardDeviation.Value, Resolution.FourDecimals, "%");
						// Writes "name: result" on one line, then an indented line with the
						// deviation and relative deviation.
						finalResultBuilder.AppendLineKeyValue(operationResult.Name, operationResult.Result).Append("    ").AppendKeyValue(Resources.StandardDeviation, standardDeviationString)
							.Append(" - ")
							.AppendLineKeyValue(Resources.RelativeStandardDeviation, relativeStandardDeviationString);
						if (operationResult.Alarms != ResultAlarms.None)
						{
							finalResultBuilder.Append("    ").Append(operationResult.Alarms.GetLocalizedValues()).Append(Environment.NewLine);
						}
					}
				}
			}
			if (this._isCalibrationRejected)
			{
				finalResultBuilder.Append(Resources.Rejected);
				finalResultBuilder.Append(Environment.NewLine).Append(Environment.NewLine);
				finalResultBuilder.Append(Resources.CurrentCalibrationDataUsed);
				finalResultBuilder.Append(Environment.NewLine);
				if (this._currentCalibrationData != null)
				{
					// First cannot fail here because Final was checked to be non-empty above. The
					// current titrant value is printed next to the solution name.
					finalResultBuilder.Append(Enumerable.First<SampleOperationResults>(final).Titrant.SolutionName).Append(": ").Append(this._currentCalibrationData.Titrant);
				}
				finalResultBuilder.Append(Environment.NewLine);
			}
			else
			{
				finalResultBuilder.Append(Resources.Accepted).Append(Environment.NewLine);
			}
			// The whole final block is printed in bold.
			this.PrintoutContent.FinalResult.Add(new PrintDataContent
			{
				Text = finalResultBuilder.ToString(),
				IsBold = true
			});
		}

		/// <summary>
		/// Builds text for each equivalence point result in one operation group. Each entry holds
		/// an optional AT detail, the temperature in the configured unit, the duration, the
		/// result's own text and any alarms. A null group gives an empty string.
		/// </summary>
		private string GetTitrationDescription(IEnumerable<OperationResult> sampleOperationResult)
		{
			StringBuilder titrationDescriptionBuilder = new StringBuilder();
			if (sampleOperationResult == null)
			{
				return titrationDescriptionBuilder.ToString();
			}
			// The same list is passed for every point in this call, so it accumulates across the
			// group's equivalence points.
			List<int> additionNumbers = new List<int>();
			foreach (EquivalencePointResult equivalencePointResult in sampleOperationResult.OfType<EquivalencePointResult>())
			{
				// Points whose status is 0 get no extra description, even on AT instruments.
				if (base.InstrumentType == InstrumentType.AT && equivalencePointResult.EquivalencePoint.Status != 0)
				{
					AddEquivalencePointDescription(titrationDescriptionBuilder, equivalencePointResult, additionNumbers);
				}
				titrationDescriptionBuilder.Append(Resources.Temperature).Append(": ").Append(" ")
					.Append(equivalencePointResult.Temperature.ToString(this._temperatureUnit))
					.Append(" ")
					.Append(" - ")
					.Append(Resources.Duration)
					.Append(": ")
					.Append(equivalencePointResult.Duration)
					.Append(Environment.NewLine)
					.Append(equivalencePointResult);
				if (equivalencePointResult.Alarms != ResultAlarms.None)
				{
					// Alarms are appended on the same line as the result, after " - ".
					titrationDescriptionBuilder.Append(' ').Append(" - ").Append(' ')
						.Append(equivalencePointResult.Alarms.GetLocalizedValues());
				}
				titrationDescriptionBuilder.Append(Environment.NewLine);
			}
			return titrationDescriptionBuilder.ToString();
		}
	}
}
