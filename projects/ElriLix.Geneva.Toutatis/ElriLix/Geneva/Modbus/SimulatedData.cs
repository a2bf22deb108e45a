/*
 * Reads simulated probe data from semicolon-separated text lines. A header line names the
 * parameter, the probe and its calibration values, plus optional range limits; measurement lines
 * each hold a value and a temperature. SimulatedDataHeader.Parse and
 * SimulatedDataMeasurement.Parse each turn one line into an object. They return null when the line
 * is null or too short, or when a required number fails to parse. Numbers are read with the
 * invariant culture, so the decimal separator is a dot. SimulatedData only pairs one header with
 * its list of measurements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Modbus
{
	class SimulatedData
	{
		public SimulatedDataHeader Header
		{
			get;
			set;
		}

		public IList<SimulatedDataMeasurement> Measurements
		{
			get;
			set;
		}
	}


	class SimulatedDataHeader
	{
		public ParameterId ParameterId
		{
			get;
			set;
		}

		public string ProbeName
		{
			get;
			set;
		}


		public double ConductivityCellConstant
		{
			get;
			set;
		}

		public double PhSlope
		{
			get;
			set;
		}
		public double PhOffset
		{
			get;
			set;
		}
		public double PhpHIso
		{
			get;
			set;
		}

		/// <summary>
		/// Lower bound for measured values; Parse sets it to negative infinity when the field is
		/// absent or unreadable.
		/// </summary>
		public double MeasurementUnderRange
		{
			get;
			set;
		}

		public double MeasurementOverRange
		{
			get;
			set;
		}

		public double TemperatureUnderRange
		{
			get;
			set;
		}

		public double TemperatureOverRange
		{
			get;
			set;
		}

		/// <summary>
		/// Decimals of the measurement and of the temperature that the simulated probe definition
		/// declares; not read from the file.
		/// </summary>
		public ushort MeasurementResolution
		{
			get;
			set;
		}

		public ushort TemperatureResolution
		{
			get;
			set;
		}

		/// <summary>
		/// Device id of the probe's serial number (262: the legacy probe adapter); the field after the four limits, 111
		/// when absent or unreadable.
		/// </summary>
		public ushort DeviceId
		{
			get;
			set;
		}

		/// <summary>
		/// Field order is parameter id, probe name, the values specific to that parameter, then up
		/// to four optional limits: measurement under, measurement over, temperature under,
		/// temperature over, then the optional device id. Example: "Conductivity;P1;0.475" gives cell constant
		/// 0.475, all four limits infinite and device id 111.
		/// </summary>
		public static SimulatedDataHeader Parse(string line)
		{
			if (line == null)
			{
				return null;
			}

			string[] values = line.Split(';');

			if (values.Length < 2)
			{
				return null;
			}

			int valuesIndex = 0;


			SimulatedDataHeader simulatedDataHeader = new SimulatedDataHeader();

			// Both sides are lowercased before each comparison, so the parameter id matches
			// regardless of case.
			string parameterId = values[valuesIndex].ToLower();

			double d;
			if (parameterId == ParameterId.Conductivity.ToString().ToLower())
			{
				simulatedDataHeader.ParameterId = ParameterId.Conductivity;
				// The earlier check for at least two fields keeps this probe-name index inside the
				// array.
				simulatedDataHeader.ProbeName = values[++valuesIndex];



				// The cell constant needs a third field, so a line with only the id and name fails
				// here.
				if (values.Length < 3)
				{
					return null;
				}

				if (!ParseHelper.TryParse(values[++valuesIndex], out d, CultureInfo.InvariantCulture))
				{
					return null;
				}

				simulatedDataHeader.ConductivityCellConstant = d;

			}
			else if (parameterId == ParameterId.pH.ToString().ToLower())
			{
				simulatedDataHeader.ParameterId = ParameterId.pH;
				simulatedDataHeader.ProbeName = values[++valuesIndex];



				// Slope, offset and PhpHIso occupy fields three to five, so all three must be
				// present and must parse.
				if (values.Length < 5)
				{
					return null;
				}

				if (!ParseHelper.TryParse(values[++valuesIndex], out d, CultureInfo.InvariantCulture))
				{
					return null;
				}

				simulatedDataHeader.PhSlope = d;

				if (!ParseHelper.TryParse(values[++valuesIndex], out d, CultureInfo.InvariantCulture))
				{
					return null;
				}

				simulatedDataHeader.PhOffset = d;

				if (!ParseHelper.TryParse(values[++valuesIndex], out d, CultureInfo.InvariantCulture))
				{
					return null;
				}

				simulatedDataHeader.PhpHIso = d;
			}
			else if (parameterId == ParameterId.Temp.ToString().ToLower())
			{
				simulatedDataHeader.ParameterId = ParameterId.Temp;
				simulatedDataHeader.ProbeName = values[++valuesIndex];
			}
			else if (parameterId == ParameterId.Generic.ToString().ToLower())
			{
				simulatedDataHeader.ParameterId = ParameterId.Generic;
				simulatedDataHeader.ProbeName = values[++valuesIndex];
			}
			else if (parameterId == ParameterId.PtPt.ToString().ToLower())
			{
				simulatedDataHeader.ParameterId = ParameterId.PtPt;
				simulatedDataHeader.ProbeName = values[++valuesIndex];
			}
			else if ((parameterId == ParameterId.CurrentInput1to20mA.ToString().ToLower())
				|| (parameterId == ParameterId.CurrentInput4to20mA.ToString().ToLower()))
			{
				// Enum.Parse with ignoreCase set maps the lowercased text back to the matching
				// member.
				simulatedDataHeader.ParameterId = (ParameterId)Enum.Parse(typeof(ParameterId), parameterId, true);
				simulatedDataHeader.ProbeName = values[++valuesIndex];
			}
			else if ((parameterId == ParameterId.VoltageInput0to5V.ToString().ToLower())
				|| (parameterId == ParameterId.VoltageInput0to10V.ToString().ToLower()))
			{
				simulatedDataHeader.ParameterId = (ParameterId)Enum.Parse(typeof(ParameterId), parameterId, true);
				simulatedDataHeader.ProbeName = values[++valuesIndex];
			}
			else
			{
				// An unknown id throws instead of returning null, unlike every other failure in
				// this method.
				throw new NotImplementedException("Unrecognized parameter id");
			}

			// The index is incremented before the length test on every limit. Each limit therefore
			// comes from its own fixed position, even when an earlier one was missing or
			// unparsable. A bad or absent field becomes an infinite bound on that side.
			if ((values.Length > ++valuesIndex) && ParseHelper.TryParse(values[valuesIndex], out d, CultureInfo.InvariantCulture))
			{
				simulatedDataHeader.MeasurementUnderRange = d;
			}
			else
			{
				simulatedDataHeader.MeasurementUnderRange = Double.NegativeInfinity;
			}


			if ((values.Length > ++valuesIndex) && ParseHelper.TryParse(values[valuesIndex], out d, CultureInfo.InvariantCulture))
			{
				simulatedDataHeader.MeasurementOverRange = d;
			}
			else
			{
				simulatedDataHeader.MeasurementOverRange = Double.PositiveInfinity;
			}


			if ((values.Length > ++valuesIndex) && ParseHelper.TryParse(values[valuesIndex], out d, CultureInfo.InvariantCulture))
			{
				simulatedDataHeader.TemperatureUnderRange = d;
			}
			else
			{
				simulatedDataHeader.TemperatureUnderRange = Double.NegativeInfinity;
			}

			if ((values.Length > ++valuesIndex) && ParseHelper.TryParse(values[valuesIndex], out d, CultureInfo.InvariantCulture))
			{
				simulatedDataHeader.TemperatureOverRange = d;
			}
			else
			{
				simulatedDataHeader.TemperatureOverRange = Double.PositiveInfinity;
			}

			ushort deviceId;
			simulatedDataHeader.DeviceId = (values.Length > ++valuesIndex) && ushort.TryParse(values[valuesIndex], NumberStyles.Integer, CultureInfo.InvariantCulture, out deviceId) ? deviceId : (ushort)111;

			return simulatedDataHeader;
		}
	}

	class SimulatedDataMeasurement
	{
		public double Measure
		{
			get;
			set;
		}

		public Celsius Temperature
		{
			get;
			set;
		}

		/// <summary>
		/// Expects "value;temperature" with the temperature in °C; any further fields are ignored.
		/// Example: "12.5;21.3" gives Measure 12.5 and Temperature 21.3 °C.
		/// </summary>
		internal static SimulatedDataMeasurement Parse(string line)
		{
			if (line == null)
			{
				return null;
			}

			string[] values = line.Split(';');
			if (values.Length < 2)
			{
				return null;
			}

			int valuesIndex = 0;


			SimulatedDataMeasurement simulatedDataMeasurement = new SimulatedDataMeasurement();

			double parsedValue;
			if (!ParseHelper.TryParse(values[valuesIndex], out parsedValue, CultureInfo.InvariantCulture))
			{
				return null;
			}

			simulatedDataMeasurement.Measure = parsedValue;

			if (!ParseHelper.TryParse(values[++valuesIndex], out parsedValue, CultureInfo.InvariantCulture))
			{
				return null;
			}

			simulatedDataMeasurement.Temperature = new Celsius(parsedValue);

			return simulatedDataMeasurement;
		}
	}
}
