/*
 * Builds the printed report for an electrode calibration by filling the PrintoutContent sections
 * that the Report base class exposes: a bold double-height title, a header of instrument, user and
 * probe lines, one description block per measured point, and a bold final block. Both the
 * description and the final result read only the last entry of the result's ElectrodeCalibrations,
 * and the output branches on whether its specific result is a pH or a conductivity calibration.
 * The rejection flag and the probe, both fixed at construction, decide whether the final block
 * says accepted or lists the probe's existing calibration data.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.Printer
{
	internal class ElectrodeCalibrationReport : Report
	{
		private readonly ToutatisResult _result;

		private readonly string _deviceName = string.Empty;

		private readonly string _instrumentId = string.Empty;

		private readonly ICalibrableSmartProbe _calibrableSmartProbe;

		/// <summary>
		/// Chosen by the caller; when true, the final block prints the probe's current calibration
		/// data instead of the accepted line.
		/// </summary>
		private readonly Boolean _isCalibrationRejected;

		private readonly TemperatureUnit _temperatureUnit;

		internal ElectrodeCalibrationReport(ToutatisResult result, String instrumentId, String deviceName,
			ICalibrableSmartProbe calibrableSmartProbe, Boolean isCalibrationRejected, TemperatureUnit temperatureUnit)
		{
			_result = result;
			_instrumentId = instrumentId;
			_deviceName = deviceName;
			_calibrableSmartProbe = calibrableSmartProbe;
			_isCalibrationRejected = isCalibrationRejected;
			_temperatureUnit = temperatureUnit;
		}

		protected override void AddHeaderName()
		{
			PrintoutContent.HeaderName.Add(new PrintDataContent
			{
				Text = Resources.ElectrodeCalibrationReport,
				IsBold = true,
				IsDoubleHeight = true,
			});
		}

		protected override void AddHeaderContent()
		{
			var stringBuilder = new StringBuilder();

			AddInstrumentInfo(stringBuilder, _instrumentId, _deviceName);
			AddApplicationUserContent(stringBuilder, _result);

			// The probe line is written only when a probe was supplied; a null probe leaves the
			// header with instrument and user lines only, followed by the separator.
			if (_calibrableSmartProbe != null)
			{
				stringBuilder.Append(_calibrableSmartProbe.Name).Append(Environment.NewLine);
			}

			stringBuilder.Append("----------------------------------------------------").Append(Environment.NewLine);
			PrintoutContent.HeaderContent.Add(new PrintDataContent
			{
				Text = stringBuilder.ToString()
			});
		}

		protected override void AddDescription()
		{
			// Only the most recent calibration is printed; with no calibrations at all, the
			// description section stays empty.
			var lastElectrodeResults = _result.ElectrodeCalibrations.GetAllItems().LastOrDefault();

			if (lastElectrodeResults == null)
			{
				return;
			}

			var descriptionResult = new StringBuilder();
			var counter = 1;

			// Null entries are skipped, and each remaining operation result becomes its own
			// PrintDataContent entry, so the printer receives one block per calibration point.
			foreach (var operationResult in
				lastElectrodeResults.OperationResults.Where(
					operationResult => (operationResult != null)))
			{
				// Only pH calibrations number their points, so for two buffers the blocks start
				// with "1 #" and "2 #" followed by the buffer's solution name; the counter
				// advances only here.
				if (lastElectrodeResults.SpecificCalibrationResult is pHElectrodeCalibrationResult)
				{
					descriptionResult
						.Append(Convert.ToString(counter++, CultureInfo.InvariantCulture))
						.Append(" # ")
						.Append(" ")
						.Append(operationResult.SolutionName)
						.Append(" ")
						.Append(" - ");
				}

				descriptionResult.Append(operationResult.Date.ToShortDateString())
					.Append(" - ")
					.Append(operationResult.Date.ToString(Resources.TimeFormat, CultureInfo.InvariantCulture))
					.Append(Environment.NewLine);

				// pH points print the potential (SecondaryResult) before the main result, and
				// conductivity points print the standard name and its solution value; any other
				// calibration type prints neither, only date, temperature and duration.
				if (lastElectrodeResults.SpecificCalibrationResult is pHElectrodeCalibrationResult)
				{
					descriptionResult.Append(Resources.Potential).Append(": ").Append(operationResult.MeasurementResult.SecondaryResult).Append(" - ");
					descriptionResult.Append(operationResult.MeasurementResult.Result).Append(Environment.NewLine);
				}
				else if (lastElectrodeResults.SpecificCalibrationResult is ConductivityElectrodeCalibrationResult)
				{
					descriptionResult.Append(Resources.Standard).Append(": ").Append(operationResult.SolutionName)
						.Append(Environment.NewLine)
						.Append(Resources.Conductivity)
						.Append(" ");

					descriptionResult.Append(operationResult.SolutionValue).Append(Environment.NewLine);
				}

				descriptionResult.Append(Resources.Temp).Append(": ")
					.Append(operationResult.MeasurementResult.Temperature.ToString(_temperatureUnit)).Append(" ")
					.Append(" - ").Append(" ");
				descriptionResult.Append(Resources.Duration).Append(": ").Append(operationResult.MeasurementResult.Duration).Append(Environment.NewLine);

				if ((operationResult.Alarms != ResultAlarms.None))
				{
					descriptionResult.Append(operationResult.Alarms.GetLocalizedValues()).Append(Environment.NewLine);
				}

				PrintoutContent.Description.Add(new PrintDataContent
				{
					Text = descriptionResult.ToString()
				});

				// The builder is reused across points, so clearing it after each entry keeps one
				// point's text out of the next.
				descriptionResult.Clear();
			}
		}

		protected override void AddFinalResult()
		{
			StringBuilder stringBuilder = null;

			// Again only the last calibration counts; if there is none, no final result block is
			// added at all.
			var electrodeCalibration = _result.ElectrodeCalibrations.GetAllItems().LastOrDefault();
			if (electrodeCalibration != null)
			{
				stringBuilder = new StringBuilder();

				// For a specific result of any other type the bold block is still added, holding
				// just the trailing newline.
				if ((electrodeCalibration.SpecificCalibrationResult is pHElectrodeCalibrationResult) ||
					(electrodeCalibration.SpecificCalibrationResult is ConductivityElectrodeCalibrationResult))
				{
					if (electrodeCalibration.SpecificCalibrationResult is pHElectrodeCalibrationResult)
					{
						var phElectrode = (electrodeCalibration.SpecificCalibrationResult) as pHElectrodeCalibrationResult;
						string.Format(CultureInfo.CurrentCulture, "{0}", phElectrode.Slope.Sensibility);
						// The buffer count is the number of operation results, including null ones
						// that the description loop skipped.
						stringBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0} {1} = {2}", Resources.Buffer, Resources.Counter, electrodeCalibration.OperationResults.Count())).Append(Environment.NewLine);
						// The slope is printed both as stored and wrapped in pHSensibility, and
						// the raw offset is wrapped in Voltage so it is formatted by that type.
						stringBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0} : {1} ({2}) - {3} : {4}", Resources.Slope, phElectrode.Slope, new pHSensibility(phElectrode.Slope), Resources.Offset, new Voltage(phElectrode.Offset))).Append(Environment.NewLine);
					}
					else
					{
						var conductivityElectrode = (electrodeCalibration.SpecificCalibrationResult) as ConductivityElectrodeCalibrationResult;

						stringBuilder.Append(Resources.CellConstant)
							.Append(": ")
							.Append(conductivityElectrode.CellConstant)
							.Append(Environment.NewLine)
							.Append(Environment.NewLine);
					}

					if (_isCalibrationRejected)
					{
						stringBuilder.Append(Resources.Rejected).Append(Environment.NewLine).Append(Environment.NewLine)
							.Append(Resources.CurrentCalibrationDataUsed).Append(Environment.NewLine);

						// Each key/value pair of the probe's CalibrationInformation becomes one
						// line; with no probe or no information, only the rejection notice is
						// printed.
						if (_calibrableSmartProbe != null && _calibrableSmartProbe.CalibrationInformation != null)
						{
							foreach (var calibrationInformation in _calibrableSmartProbe.CalibrationInformation)
							{
								stringBuilder.Append(calibrationInformation.Key).Append(": ").Append(calibrationInformation.Value).Append(Environment.NewLine);
							}
						}
					}
					else
					{
						stringBuilder.Append(Resources.Accepted).Append(Environment.NewLine);
					}
				}

				stringBuilder.Append(Environment.NewLine);
			}

			if (stringBuilder != null)
			{
				PrintoutContent.FinalResult.Add(new PrintDataContent { Text = stringBuilder.ToString(), IsBold = true });
			}
		}
	}
}
