/*
 * Builds the printed report for a volume calibration, filling the title, header, description and
 * final-result sections of PrintoutContent from one ToutatisResult. The description walks the
 * replicates, or the single final analysis when there are none. For each one it writes the date,
 * initial curve value, equivalence-point text and result line, then adds a chart path entry
 * produced by PrinterGraphic. The final block summarises replicate statistics and states
 * acceptance or rejection. AddDescription and AddFinalResult share the mutable fields
 * _resultCounter and _resultName, so the rejection text in the final block depends on the
 * description having run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.Printer
{
	internal class VolumeCalibrationReport : Report
	{
		private readonly string _deviceSerialNumber = string.Empty;

		private readonly string _instrumentId = string.Empty;

		private readonly ToutatisResult _result;

		private readonly IResultsRepository _resultsRepository;

		private readonly Boolean _isCalibrationRejected;
		private readonly TemperatureUnit _temperatureUnit;
		private readonly bool _printMeasurementCurve;
		private readonly bool _printDerivativeCurve;
		private readonly Amount _previousAmount;
		/// <summary>
		/// Replicate numbering starts at 1 and is never reset, so each replicate line gets the next
		/// number for the life of this report object.
		/// </summary>
		private Int32 _resultCounter = 1;
		/// <summary>
		/// Set by GetVolumeCalibrationResultContent to the name of the last result described, and
		/// read by AddFinalResult as the label of the previous amount; it stays empty until a
		/// description has been built.
		/// </summary>
		private String _resultName = string.Empty;

		public VolumeCalibrationReport(ToutatisResult result, IResultsRepository resultsRepository,
			IModelParameters modelParameters, String deviceSerialNumber, SystemSettings systemSettings,
			Boolean isCalibrationRejected, Amount previousAmount)
		{
			_result = result;
			_resultsRepository = resultsRepository;
			_deviceSerialNumber = deviceSerialNumber;
			// The instrument line uses the model name, and the temperature unit and both curve
			// flags are read from the settings once, here.
			_instrumentId = modelParameters.ModelName;
			_isCalibrationRejected = isCalibrationRejected;
			_temperatureUnit = systemSettings.TemperatureUnit;
			_printMeasurementCurve = systemSettings.PrintMeasurmentCurve;
			_printDerivativeCurve = systemSettings.PrintDerivativeCurve;
			_previousAmount = previousAmount;
		}

		protected override void AddHeaderName()
		{
			PrintoutContent.HeaderName.Add(new PrintDataContent
			{
				Text = Resources.VolumeCalibrationReport,
				IsBold = true,
				IsDoubleHeight = true,
			});
		}

		protected override void AddHeaderContent()
		{
			StringBuilder content = null;

			// With no result, the header section gets no entry at all, not even the separator
			// line.
			if (_result != null)
			{
				content = new StringBuilder();

				AddInstrumentInfo(content, _instrumentId, _deviceSerialNumber);
				AddApplicationUserContent(content, _result);
				AddProbeContent(content, _result);
				AddTitrantContent(content, _result, _resultsRepository, true, false);

				content.Append("----------------------------------------------------").Append(Environment.NewLine);
			}

			if (content != null)
			{
				PrintoutContent.HeaderContent.Add(new PrintDataContent
				{
					Text = content.ToString()
				});
			}
		}

		protected override void AddDescription()
		{
			var descriptionResult = new StringBuilder();
			var counterEquivalencePoint = 0;
			var chartFullPath = string.Empty;
			var isSolutionTypeAdded = false;

			// Replicates take precedence: when any exist, the Final analysis is not described;
			// otherwise Final is described as a single step.
			bool replicate = _result.AnalysisResults.Replicates.Any();

			var sampleAnalysisList = new List<SampleAnalysisResults>();
			if ( replicate)
			{
				sampleAnalysisList.AddRange(_result.AnalysisResults.Replicates);
			}
			else
			{
				sampleAnalysisList.Add(_result.AnalysisResults.Final);
			}

			// The standard line is written once, from the first step's Solution, so it appears
			// only at the top of the first description block.
			descriptionResult.AppendLineKeyValue(Resources.Standard, sampleAnalysisList.First().Solution);

			foreach (var analysisStep in sampleAnalysisList)
			{
				// Only the first operation result of each step, and its first result cast to
				// VolumeCalibrationResult, are described; any further results in the step are not
				// printed here.
				var sampleOperationResultUnderAnalyse = analysisStep[0];
				var equivalencePointResult = (VolumeCalibrationResult)sampleOperationResultUnderAnalyse[0];
				var volumeCalibrationResult = new StringBuilder();

				if (equivalencePointResult != null)
				{
					var equivalencePointList = new List<int>();
					AddEquivalencePointDescription( volumeCalibrationResult, equivalencePointResult, equivalencePointList);
				}

				// The solution type is taken from the first step only and lands in the first
				// description block, since the builder is replaced after each step.
				if (!isSolutionTypeAdded)
				{
					isSolutionTypeAdded = true;
					descriptionResult.AppendLineKeyValue(Resources.SolutionType, equivalencePointResult.SolutionType.GetDescription());
				}

				descriptionResult.Append(Environment.NewLine);

				// With replicates, each block is labelled with its running number, e.g. "… 1: "
				// then "… 2: "; a single final analysis is labelled with the date caption instead.
				if (replicate)
				{
					descriptionResult.Append(Resources.DetailReplicate).Append(" ").Append(_resultCounter++).Append(": ");
				}
				else
				{
					descriptionResult.Append(Resources.Date).Append(": ");
				}

				descriptionResult.Append(sampleOperationResultUnderAnalyse.Date.ToShortDateString()).Append(" - ").
					AppendLine(sampleOperationResultUnderAnalyse.Date.ToString(Resources.TimeFormat, CultureInfo.InvariantCulture));

				if (sampleOperationResultUnderAnalyse.Curve != null)
				{
					// The initial value is the curve's first ordinate, printed as pH or as a
					// voltage depending on the ordinate type; other ordinate types add no initial
					// line.
					var initialValue = sampleOperationResultUnderAnalyse.Curve.Ordinates.ElementAt(0);
					switch (sampleOperationResultUnderAnalyse.Curve.OrdinateType)
					{
						case CurveOrdinateType.pH:
							descriptionResult.AppendLineKeyValue(Resources.Initial, new pH(initialValue));
							break;
						case CurveOrdinateType.Potential:
							descriptionResult.AppendLineKeyValue(Resources.Initial, new Voltage(initialValue));
							break;
					}
				}

				descriptionResult.Append(volumeCalibrationResult);
				descriptionResult.Append(GetVolumeCalibrationResultContent(equivalencePointResult, analysisStep.Rejected));

				// Graphs are numbered separately from replicates: the counter grows only for steps
				// that have a curve, and its value is appended to the ReplicateCurve title.
				if (sampleOperationResultUnderAnalyse.Curve != null)
				{
					counterEquivalencePoint++;
					var printerGraphic = new PrinterGraphic();
					chartFullPath = printerGraphic.CreateGraph(sampleOperationResultUnderAnalyse, Resources.ReplicateCurve + counterEquivalencePoint.ToString(CultureInfo.InvariantCulture), _printMeasurementCurve,_printDerivativeCurve, InstrumentType.KF);
				}

				PrintoutContent.Description.Add(new PrintDataContent
				{
					Text = descriptionResult.ToString()
				});

				// Every step adds a curve entry after its text; for a step without a curve it
				// carries the path from the previous step's graph, or an empty string if no graph
				// was made yet.
				PrintoutContent.Description.Add(new PrintDataContent
				{
					Text = chartFullPath,
					IsCurve = true
				});

				descriptionResult = new StringBuilder();
			}
		}

		protected override void AddFinalResult()
		{
			// Without any final analysis results, the final block is omitted entirely.
			if (_result.AnalysisResults.Final.Count <= 0)
			{
				return;
			}

			var stringBuilder = new StringBuilder();
			var finalResult = _result.AnalysisResults.Final;

			if (_result.AnalysisResults.Replicates.Any())
			{
				// The average counter counts only non-rejected replicates; three replicates with
				// one rejected print 2.
				stringBuilder.Append(Environment.NewLine)
					.Append(Resources.Average + " ").Append(Resources.Counter + "= ").Append(_result.AnalysisResults.Replicates.Count(sar => !sar.Rejected)).Append(Environment.NewLine);

				// Every VolumeCalibrationResult across all final operation results is listed, but
				// those lacking either the standard deviation or the relative standard deviation
				// are skipped.
				foreach (var sampleOperationResult in finalResult.SelectMany(operationResults => operationResults.OfType<VolumeCalibrationResult>()))
				{
					if (sampleOperationResult.StandardDeviation == null ||
						sampleOperationResult.RelativeStandardDeviation == null)
					{
						continue;
					}
					// The standard deviation uses the result's own resolution and unit, while the
					// relative one always uses two decimals and a percent sign.
					var sValueStandardDeviation = ResolutionHelper.ToString((Double)sampleOperationResult.StandardDeviation, sampleOperationResult.Result.Resolution, sampleOperationResult.Result.UnitDescription);
					var sValueRelativeStandardDeviation = ResolutionHelper.ToString((Double)sampleOperationResult.RelativeStandardDeviation, Resolution.TwoDecimals, "%");

					stringBuilder.AppendLineKeyValue((sampleOperationResult).Name, sampleOperationResult.Result)
						.Append("    ")
						.AppendKeyValue(Resources.StandardDeviation, sValueStandardDeviation).Append(" - ")
						.AppendLineKeyValue(Resources.RelativeStandardDeviation, sValueRelativeStandardDeviation);

					if (sampleOperationResult.Alarms != ResultAlarms.None)
					{
						stringBuilder.Append("    ").Append(sampleOperationResult.Alarms.GetLocalizedValues()).Append(Environment.NewLine);
					}
				}
			}

			if (_isCalibrationRejected)
			{
				stringBuilder.Append(Environment.NewLine).Append(Resources.Rejected);
				stringBuilder.Append(Environment.NewLine).Append(Environment.NewLine);
				stringBuilder.Append(Resources.CurrentCalibrationDataUsed);
				stringBuilder.Append(Environment.NewLine);

				// On rejection, the previous amount is printed under _resultName, the name of the
				// last result described by AddDescription.
				stringBuilder.AppendLineKeyValue(_resultName, _previousAmount);
				stringBuilder.Append(Environment.NewLine);
			}
			else
			{
				stringBuilder.Append(Environment.NewLine).Append(Resources.Accepted).Append(Environment.NewLine);
			}

			PrintoutContent.FinalResult.Add(new PrintDataContent
			{
				Text = stringBuilder.ToString(),
				IsBold = true
			});
		}

		private string GetVolumeCalibrationResultContent(
			VolumeCalibrationResult volumeResult, Boolean rejected)
		{
			var calibrationResultContent = new StringBuilder();
			// Recording the name here is what gives AddFinalResult its label, so the last call
			// wins.
			_resultName = volumeResult.Name;

			calibrationResultContent
				.Append(Resources.Temperature).Append(": ").Append(volumeResult.Temperature.ToString(_temperatureUnit))
				.Append(" - ").Append(Resources.Duration).Append(": ").Append(volumeResult.Duration)
				.Append(Environment.NewLine)
				.Append(volumeResult);

			if (volumeResult.Alarms != ResultAlarms.None)
			{
				calibrationResultContent
					.Append(" ").Append(" - ").Append(" ")
					.Append(volumeResult.Alarms.GetLocalizedValues());
			}

			calibrationResultContent.Append(Environment.NewLine);

			// This per-step rejection mark comes from the analysis step itself and is independent
			// of the overall _isCalibrationRejected flag.
			if (rejected)
			{
				calibrationResultContent
					.Append(Resources.Rejected)
					.Append(Environment.NewLine);
			}

			return calibrationResultContent.ToString();
		}
	}
}
