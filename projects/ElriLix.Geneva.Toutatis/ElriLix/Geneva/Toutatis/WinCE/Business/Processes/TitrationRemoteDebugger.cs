/*
 * Turns a titration run into log lines and string drawing commands for a remote debugger, all sent
 * through the IRemoteDebuggerWriter taken from the debugger given to the protected constructor. An
 * Initialize method, chosen by the kind of detection parameters, opens and configures charts and
 * their pens. The matching Draw methods then stream points into those pens as measurements arrive,
 * and Terminate ends a run with an optional save. Chart commands are plain strings such as
 * "A2;Add;x;y": the letter names a chart opened with "Open", and letter plus digit names one of
 * the pens counted by "SetPens". Two fields carry state between calls: the last stability flag
 * used for point colouring, and whether the stability chart has been built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.MathExtension;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	/// <summary>
	/// Has only a protected constructor, so instances come from a derived class. Nothing here locks
	/// the two state fields, so calls for one run are made in sequence.
	/// </summary>
	internal class TitrationRemoteDebugger
	{
		/// <summary>
		/// Four-decimal pattern passed to TitrationTools.Format for volumes and ordinates in Add,
		/// VLine and HLine commands where the extra precision is wanted.
		/// </summary>
		private const string DefaultFormat = "0.0000";


		#region Internal properties

		/// <summary>
		/// Destination of every log line and command; read once from IRemoteDebugger.Writer in the
		/// constructor and never replaced.
		/// </summary>
		protected readonly IRemoteDebuggerWriter RemoteWriter;

		#endregion
		#region Private fields

		/// <summary>
		/// Stability flag of the last point drawn on pen A2, shared by both point drawers so a
		/// Color command is sent only when stability flips. Both detection-curve initialisers reset
		/// it to false.
		/// </summary>
		private bool _lastStabFlag;
		/// <summary>
		/// Makes InitializeTitrationAdditionCurve build chart D once per run; only Terminate clears
		/// it, either directly or through InitializeKFRegulationCurves.
		/// </summary>
		private bool _additionCurveInitialized;
		/// <summary>
		/// Invariant culture for String.Format, so numbers written with format specifiers use a dot
		/// and stay clear of the semicolons that separate command fields.
		/// </summary>
		private readonly CultureInfo _culture;

		#endregion

		#region Protected constructors

		/// <summary>
		/// Dereferences remoteDebugger at once, so a null argument throws here rather than at the
		/// first log call.
		/// </summary>
		protected TitrationRemoteDebugger(IRemoteDebugger remoteDebugger)
		{
			RemoteWriter = remoteDebugger.Writer;
			_culture = CultureInfo.InvariantCulture;
		}

		#endregion

		#region Public methods

		public void LogClear()
		{
			// Same log-clear command the detection initialisers send before rebuilding their
			// charts.
			RemoteWriter.SendCommand("L;Clear");
		}

		public void LogMessage(String message)
		{
			RemoteWriter.Log(message);
		}

		/// <summary>
		/// Formats with the invariant culture; a format string that does not match args raises
		/// FormatException, which is caught, so the call logs nothing instead of interrupting the
		/// titration.
		/// </summary>
		public void LogMessage(String format, params Object[] args)
		{
			try
			{
				String message = String.Format(CultureInfo.InvariantCulture, format, args);
				RemoteWriter.Log(message);
			}
			catch (FormatException)
			{
				
			}
		}

		public void LogDetectionType(AnalysisMethod method)
		{
			// Label text comes from GetDetectionType, which maps the detection parameter class to
			// a short tag.
			RemoteWriter.Log("Detection method", GetDetectionType(method));
		}

		/// <summary>
		/// Writes one labelled line per setting of an incremental addition; which lines appear
		/// depends on predose type and addition mode, and the block ends with a dashed separator
		/// and ClearIndent.
		/// </summary>
		public void LogIncrementalAdditionParameters(TitrationMeasurementType measurementType, IncrementalAdditionParameters parameters, Double syringeSize)
		{
			RemoteWriter.Log("Syringe size", TitrationTools.Format(syringeSize, "0") + "mL");
			RemoteWriter.Log("Curve direction", parameters.TitrationDirection.ToString());
			// The unit is appended straight after the formatted ordinate limits, with no space.
			String unit = GetTitrationMeasurementUnit(measurementType);
			RemoteWriter.Log("Min. ordinate", TitrationTools.Format(parameters.OrdinateScale.Minimum, "0.000") + unit);
			RemoteWriter.Log("Max. ordinate", TitrationTools.Format(parameters.OrdinateScale.Maximum, "0.000") + unit);
			
			RemoteWriter.Log("Predose type", parameters.Predose.Type.ToString());

			// A volume is logged only for a volume predose; other predose types log just the type.
			if (parameters.Predose.Type == PredoseType.Volume)
			{
				RemoteWriter.Log("Predose volume", TitrationTools.Format(parameters.Predose.Volume, DefaultFormat) + "mL");
			}

			RemoteWriter.Log("Delay", TitrationTools.Format(parameters.Delay, "0.0") + "s");

			RemoteWriter.Log("Incremental addition mode", parameters.AdditionMode.ToString());

			// Monotonic mode uses one fixed increment size; any other mode is logged with the
			// increment limits and the slope-angle range that regulate the step.
			if (parameters.AdditionMode == IncrementalAdditionMode.Monotonic)
			{
				RemoteWriter.Log("Increment size", TitrationTools.Format(parameters.IncrementSize, DefaultFormat) + "mL");
			}
			else
			{
				RemoteWriter.Log("Min. increment volume", TitrationTools.Format(parameters.IncrementLimit.Minimum, DefaultFormat) + "mL");
				RemoteWriter.Log("Max. increment volume", TitrationTools.Format(parameters.IncrementLimit.Maximum, DefaultFormat) + "mL");
				RemoteWriter.Log("Regulation min. slope angle", TitrationTools.Format(parameters.RegulationSlopeAngle.Minimum, "0") + "^");
				RemoteWriter.Log("Regulation max. slope angle", TitrationTools.Format(parameters.RegulationSlopeAngle.Maximum, "0") + "^");
			}

			RemoteWriter.Log("Min. stabilization delay", TitrationTools.Format(parameters.StabilizationDelay.Minimum, "0.0") + "s");
			RemoteWriter.Log("Max. stabilization delay", TitrationTools.Format(parameters.StabilizationDelay.Maximum, "0.0") + "s");
			// These two use the writer's value-plus-format overload instead of a preformatted
			// string and get no unit suffix, since the label already lists the possible units.
			RemoteWriter.Log("Stability criteria (mV/min or mpH/min)", parameters.StabilityCriteria, "0.000");
			RemoteWriter.Log("Max. volume", TitrationTools.Format(parameters.StopMode.MaximumVolume, "0.000") + "mL");
			RemoteWriter.Log("Stop point (mV, pH or uA)", parameters.StopMode.StopPoint, "0.000");

			RemoteWriter.Log("-------------------------------");
			RemoteWriter.ClearIndent();
		}

		public void LogTitrationEQP(EquivalencePoint equivalencePoint)
		{
			// Blank lines before and after set the EQP apart; the point itself is written through
			// its ToString.
			RemoteWriter.Log(String.Empty);
			RemoteWriter.LogNewParagraph("EQP found");
			RemoteWriter.Log("--> EQP: " + equivalencePoint);
			RemoteWriter.Log(String.Empty);
		}

		public void LogIncrementalSamplePoint(TitrationMeasurementType measurementType, CurvePoint point, Double incrementSize)
		{
			// Logs Environment.NewLine as a message of its own, which leaves an empty line before
			// each sample.
			RemoteWriter.Log(Environment.NewLine);

			String unit = GetTitrationMeasurementUnit(measurementType);

			// Placeholders are used out of argument order: {6}, the increment size, comes before
			// {5}, so the Stable or Unstable word ends the line.
			String message = String.Format(
					_culture,
					"Sampled pt: {0:0.0000}mL, {1}{2}, {3:0.0}s, {4}^, inc={6:0.0000}mL, {5}",
					TitrationTools.Format(point.Volume),
					TitrationTools.Format(point.Ordinate),
					unit,
					point.Time,
					TitrationTools.Format(point.Angle),
					point.Stable ? "Stable" : "Unstable",
					incrementSize);

			RemoteWriter.Log(message);
		}

		public void LogAllValidEP(IEnumerable<EquivalencePoint> equivalencePoints)
		{
			// No callback, so only the EQP lines are written.
			LogAllEQP(equivalencePoints, null);
		}

		public void LogAllValidIP(IList<Range> ipOrdinates, IEnumerable<EquivalencePoint> equivalencePoints)
		{
			// The callback runs before each EQP line and writes the ordinate range for that EQP's
			// index, so every range line precedes its EQP. ipOrdinates needs an entry at every
			// non-negative EQPIndex; a negative index adds nothing.
			LogAllEQP(equivalencePoints, (equivalencePoint, index) =>
				                             {
					                             if (index < 0)
					                             {
						                             return;
					                             }

					                             // Index is zero-based and the label adds one, so
					                             // EQPIndex 0 prints as "1: [min ... max]".
					                             Range orderRange = ipOrdinates[index];
					                             String s = String.Format(
							                             _culture,
							                             "{2}: [{0} ... {1}]",
							                             TitrationTools.Format(orderRange.Minimum),
							                             TitrationTools.Format(orderRange.Maximum),
							                             index + 1);
					                             RemoteWriter.Log(s);
				                             });
		}

		/// <summary>
		/// Writes a 50-dash separator and a heading, then one line per EQP numbered EQPIndex + 1.
		/// An empty sequence leaves only the separator and heading; callback may be null.
		/// </summary>
		private void LogAllEQP(IEnumerable<EquivalencePoint> equivalencePoints, Action<EquivalencePoint, int> callback)
		{
			String separator = new String('-', 50);
			RemoteWriter.Log(separator);
			RemoteWriter.LogNewParagraph("List of valid EQPs");

			foreach (EquivalencePoint equivalencePoint in equivalencePoints)
			{
				// Numbering comes from the EQP's stored index, not from its position in the
				// sequence, so gaps or reordering keep the stored numbers.
				Int32 index = equivalencePoint.EQPIndex;

				if (callback != null)
				{
					callback(equivalencePoint, index);
				}

				String s = String.Format(_culture, "{0}: {1}", index + 1, equivalencePoint);
				RemoteWriter.Log(s);
			}
		}

		public void LogBuretteFilling()
		{
			RemoteWriter.LogNewParagraph("-----> Burette filling");
		}

		public void LogKFEndOfJob(String header, Double value, Double threshold)
		{
			// Only writes the text; the comparison it states is not checked here. For example
			// header "Drift", value 12.34 and threshold 20 give "Drift, value (12.3) < threshold
			// (20.0)".
			String message = String.Format(_culture, "{0}, value ({1:0.0}) < threshold ({2:0.0})", header, value, threshold);
			RemoteWriter.Log(message);
		}

		public void LogKFTitrationResult(Double equivalenceVolume, Double waterWeight, Double driftWeight, Double duration)
		{
			RemoteWriter.Log(String.Empty);

			// Arguments are passed as water, drift, volume, duration to match the placeholders,
			// not in parameter order. Duration uses "0", so 95.6 prints as 96s.
			String message = String.Format(_culture,
			                               "Titration result: Water weight= {0:0.000}mg, drift weight={1:0.000mg}, EQP vol.={2:0.000}mL, duration= {3:0}s",
			                               waterWeight, driftWeight, equivalenceVolume, duration);

			RemoteWriter.Log(message);
		}

		/// <summary>
		/// Must run before DrawTitrationCurvePoint for the same method, which dispatches on the
		/// same types: Angle gets the curvature layout, KF gets nothing here (its charts come from
		/// InitializeKFRegulationCurves), and every other detection, EP and IP included, gets the
		/// EQP layout.
		/// </summary>
		public void InitializeTitrationDetectionCurves(AnalysisMethod method)
		{
			DetectionParameters parameters = method.Detection;

			if (parameters is AngleDetectionParameters)
			{
				InitializeAngleDetectionCurves(method);
				return;
			}

			if (parameters is KFDetectionParameters)
			{
				return;
			}

			InitializeEQPDetectionCurves(method);
		}

		/// <summary>
		/// Rebuilds chart A (titration curve) and chart B (tangent angle) for EQP detection after
		/// clearing L and H. Both x axes run from 0 to the stop mode's maximum volume. On A, A1
		/// holds measurements, A2 raw points, A3 the interpolated line and A4 the first derivative;
		/// A0 carries EQP and threshold lines.
		/// </summary>
		private void InitializeEQPDetectionCurves(AnalysisMethod method)
		{
			_lastStabFlag = false;

			RemoteWriter.SendCommand("L;Clear");
			RemoteWriter.SendCommand("H;Clear");

			RemoteWriter.SendCommand("A;Open;Titration curve");
			RemoteWriter.SendCommand("A;Clear");
			RemoteWriter.SendCommand("A;NameX;V (ml)");
			RemoteWriter.SendCommand("A;TextX;Volume (ml)");

			AdditionParameters additionParameters = method.Addition;
			Double guessedMinimum = 0.0;
			Double guessedMaximum = additionParameters.StopMode.MaximumVolume;

			String xScaleCommand = String.Format(_culture, "A;XScale;{0};{1}", TitrationTools.Format(guessedMinimum), TitrationTools.Format(guessedMaximum));
			RemoteWriter.SendCommand(xScaleCommand);
			// Five pens, A0 through A4, matching the pen commands that follow.
			RemoteWriter.SendCommand("A;SetPens;5");


			RemoteWriter.SendCommand("A0;Trace;Line");
			RemoteWriter.SendCommand("A0;YScale;4");


			xScaleCommand = String.Format(_culture, "A1;YScale;-200;200");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("A1;Name;Meas. (mV)");
			RemoteWriter.SendCommand("A1;TextY;Measurements (mV)");
			RemoteWriter.SendCommand("A1;Color;Null");
			RemoteWriter.SendCommand("A1;Trace;Point");
			Double minimum = additionParameters.OrdinateScale.Minimum;
			Double maximum = additionParameters.OrdinateScale.Maximum;
			// A2's vertical range comes from the method's ordinate scale.
			xScaleCommand = String.Format(_culture, "A2;YScale;{0};{1};5", TitrationTools.Format(minimum), TitrationTools.Format(maximum));
			RemoteWriter.SendCommand(xScaleCommand);
			String unit = GetTitrationMeasurementUnit(method.MeasurementType);
			RemoteWriter.SendCommand("A2;Name;Points (" + unit + ")");
			RemoteWriter.SendCommand("A2;TextY;Titration curve (" + unit + ")");
			RemoteWriter.SendCommand("A2;Color;Blue;40");
			RemoteWriter.SendCommand("A2;Trace;Point");


			RemoteWriter.SendCommand("A3;YScale;2");
			RemoteWriter.SendCommand("A3;Name;Titr. curve (" + unit + ")");
			RemoteWriter.SendCommand("A3;TextY;Titration curve (" + unit + ")");
			RemoteWriter.SendCommand("A3;Color;Blue;40");
			RemoteWriter.SendCommand("A3;Trace;Line");


			RemoteWriter.SendCommand("A4;YScale;-1;10");
			RemoteWriter.SendCommand("A4;Name;dY/dV");
			RemoteWriter.SendCommand("A4;TextY;1st derivative dY/dV");
			RemoteWriter.SendCommand("A4;Color;Red;40");
			RemoteWriter.SendCommand("A4;Trace;Line");

			// Leaves A2 as the selected pen on chart A.
			RemoteWriter.SendCommand("A2;SelectPen");
			RemoteWriter.SendCommand("A;Repaint");

			RemoteWriter.SendCommand("B;Open;Tangent angle");

			RemoteWriter.SendCommand("B;Clear");
			RemoteWriter.SendCommand("B;NameX;V (ml)");
			RemoteWriter.SendCommand("B;TextX;Volume (ml)");

			guessedMinimum = 0.0;
			guessedMaximum = additionParameters.StopMode.MaximumVolume;

			xScaleCommand = String.Format(_culture, "B;XScale;{0};{1}", TitrationTools.Format(guessedMinimum), TitrationTools.Format(guessedMaximum));
			RemoteWriter.SendCommand(xScaleCommand);
			// Three pens, B0 for guide lines, B1 for the tangent angle and B2 for the anticipated
			// angle.
			RemoteWriter.SendCommand("B;SetPens;3");

			RemoteWriter.SendCommand("B0;Trace;Line");
			RemoteWriter.SendCommand("B0;YScale;1");


			RemoteWriter.SendCommand("B1;YScale;-10;90");
			RemoteWriter.SendCommand("B1;Name;Angle (°)");
			RemoteWriter.SendCommand("B1;TextY;Tangent angle (°)");
			RemoteWriter.SendCommand("B1;Color;Blue;40");
			RemoteWriter.SendCommand("B1;Trace;Point");


			RemoteWriter.SendCommand("B2;YScale;1");
			RemoteWriter.SendCommand("B2;Name;Anticip. (°)");
			RemoteWriter.SendCommand("B2;TextY;Anticipated angle (°)");
			RemoteWriter.SendCommand("B2;Color;Orange;40");
			RemoteWriter.SendCommand("B2;Trace;Point");

			RemoteWriter.SendCommand("B;Repaint");

			// Slope-angle guide lines are drawn only for incremental additions. The maximum uses
			// the overload without a colour, so it keeps the Orange;60 set on B0 for the minimum.
			var incrementalAdditionParameters = additionParameters as IncrementalAdditionParameters;
			
			if (incrementalAdditionParameters != null)
			{
				Double mini = incrementalAdditionParameters.RegulationSlopeAngle.Minimum;
				DrawHorizontalLine("B0", "Orange;60", mini);
				mini = incrementalAdditionParameters.RegulationSlopeAngle.Maximum;
				DrawHorizontalLine("B0", mini);
			}
		}

		/// <summary>
		/// Angle-detection layout: chart A shows current points on A2, resampled points on A3 and a
		/// derivative pen A4 with Color Null; chart B holds a single curvature pen B1 scaled from
		/// -4 to 4.
		/// </summary>
		private void InitializeAngleDetectionCurves(AnalysisMethod method)
		{
			_lastStabFlag = false;
			RemoteWriter.SendCommand("L;Clear");
			RemoteWriter.SendCommand("H;Clear");

			RemoteWriter.SendCommand("A;Open;Titration curve");
			RemoteWriter.SendCommand("A;Clear");
			RemoteWriter.SendCommand("A;NameX;V (mL)");
			RemoteWriter.SendCommand("A;TextX;Volume (mL)");

			AdditionParameters additionParameters = method.Addition;
			Double guessedMinimum = 0.0;
			Double guessedMaximum = additionParameters.StopMode.MaximumVolume;
			String xScaleCommand = String.Format(_culture, "A;XScale;{0};{1}", TitrationTools.Format(guessedMinimum), TitrationTools.Format(guessedMaximum));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("A;SetPens;5");


			RemoteWriter.SendCommand("A0;Trace;Line");
			RemoteWriter.SendCommand("A0;YScale;2");


			RemoteWriter.SendCommand("A1;YScale;2");
			RemoteWriter.SendCommand("A1;Name;Meas. (uA)");
			RemoteWriter.SendCommand("A1;TextY;Measurement (uA)");
			RemoteWriter.SendCommand("A1;Color;Null");
			RemoteWriter.SendCommand("A1;Trace;Point");
			Double minimum = additionParameters.OrdinateScale.Minimum;
			Double maximum = additionParameters.OrdinateScale.Maximum;
			xScaleCommand = String.Format(_culture, "A2;YScale;{0};{1};5", TitrationTools.Format(minimum), TitrationTools.Format(maximum));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("A2;Name;Points (uA)");
			RemoteWriter.SendCommand("A2;TextY;Titration curve (uA)");
			RemoteWriter.SendCommand("A2;Color;Blue;40");
			RemoteWriter.SendCommand("A2;Trace;PointLine");

			RemoteWriter.SendCommand("A3;YScale;2");
			RemoteWriter.SendCommand("A3;Name;Resampled (uA)");
			RemoteWriter.SendCommand("A3;TextY;Resampled points (uA)");
			RemoteWriter.SendCommand("A3;Color;Green;40");
			RemoteWriter.SendCommand("A3;Trace;Point");

			RemoteWriter.SendCommand("A4;YScale;-1;10");
			RemoteWriter.SendCommand("A4;Name;dY/dV");
			RemoteWriter.SendCommand("A4;TextY;1st derivative dY/dV");
			RemoteWriter.SendCommand("A4;Color;Null");
			RemoteWriter.SendCommand("A4;Trace;Line");

			RemoteWriter.SendCommand("A2;SelectPen");
			RemoteWriter.SendCommand("A;Repaint");

			RemoteWriter.SendCommand("B;Open;Curvature curve");

			RemoteWriter.SendCommand("B;Clear");
			RemoteWriter.SendCommand("B;NameX;V (mL)");
			RemoteWriter.SendCommand("B;TextX;Volume (mL)");

			guessedMinimum = 0.0;
			guessedMaximum = additionParameters.StopMode.MaximumVolume;
			xScaleCommand = String.Format(_culture, "B;XScale;{0};{1}", TitrationTools.Format(guessedMinimum), TitrationTools.Format(guessedMaximum));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B;SetPens;2");

			RemoteWriter.SendCommand("B0;Trace;Line");
			RemoteWriter.SendCommand("B0;YScale;1");

			RemoteWriter.SendCommand("B1;YScale;-4;4");
			RemoteWriter.SendCommand("B1;Name;Curvature");
			RemoteWriter.SendCommand("B1;TextY;Curvature");
			RemoteWriter.SendCommand("B1;Color;Blue;40");
			RemoteWriter.SendCommand("B1;Trace;PointLine");

			RemoteWriter.SendCommand("B;Repaint");

			// The direct cast relies on the caller having checked for AngleDetectionParameters, as
			// InitializeTitrationDetectionCurves does; any other type throws InvalidCastException.
			var angleParameters = (AngleDetectionParameters)method.Detection;
			// Gray lines on A0 mark the EQP ordinate window; orange and green lines on B0 mark the
			// detection and linearity thresholds on the curvature chart.
			DrawHorizontalLine("A0", "Gray;50", angleParameters.EQPOrdinate.Minimum);
			DrawHorizontalLine("A0", "Gray;50", angleParameters.EQPOrdinate.Maximum);
			DrawHorizontalLine("B0", "Orange;40", angleParameters.DetectionThreshold);
			DrawHorizontalLine("B0", "Green;40", angleParameters.LinearityThreshold);
		}

		/// <summary>
		/// Builds chart D, plotted against time, once per run; later calls return at once until
		/// Terminate clears the flag, so their parameters are ignored.
		/// </summary>
		public void InitializeTitrationAdditionCurve(TitrationMeasurementType measurementType, IncrementalAdditionParameters parameters, Double syringeSize)
		{
			if (_additionCurveInitialized)
			{
				return;
			}

			_additionCurveInitialized = true;

			var xRange = new Range();
			var yRange = new Range();


			RemoteWriter.SendCommand("D;Open;Stability evaluation");
			RemoteWriter.SendCommand("D;Clear");
			RemoteWriter.SendCommand("D;NameX;t (s)");
			RemoteWriter.SendCommand("D;TextX;Time (s)");
			xRange.Minimum = 0.0;

			// Axis length is the expected point count times the longest stabilisation wait, with
			// the mean increment weighted 70/30 toward the minimum limit. Limits 0.01 and 0.1 mL
			// give 0.037 mL; a 10 mL syringe then gives about 270 points, and a 30 s maximum delay
			// an axis of about 8108 s.
			Double incrementMean = 0.7 * parameters.IncrementLimit.Minimum + 0.3 * parameters.IncrementLimit.Maximum;
			Double pointMean = syringeSize / incrementMean;
			xRange.Maximum = pointMean * parameters.StabilizationDelay.Maximum;

			String xScaleCommand = String.Format(_culture, "D;XScale;{0};{1}", TitrationTools.Format(xRange.Minimum), TitrationTools.Format(xRange.Maximum));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("D;SetPens;4");

			RemoteWriter.SendCommand("D0;Trace;Line");
			RemoteWriter.SendCommand("D0;YScale;3");


			// D1 plots the measured ordinate over time, within the method's ordinate scale.
			xScaleCommand = String.Format(_culture, "D1;YScale;{0};{1};5", TitrationTools.Format(parameters.OrdinateScale.Minimum), TitrationTools.Format(parameters.OrdinateScale.Maximum));
			RemoteWriter.SendCommand(xScaleCommand);
			String unit = GetTitrationMeasurementUnit(measurementType);
			RemoteWriter.SendCommand("D1;Name;Meas. (" + unit + ")");
			RemoteWriter.SendCommand("D1;TextY;Measurements (" + unit + ")");
			RemoteWriter.SendCommand("D1;Color;Gray;40");
			RemoteWriter.SendCommand("D1;Trace;PointLine");


			yRange.Minimum = 0.0;
			yRange.Maximum = parameters.StopMode.MaximumVolume;

			// D2 plots dispensed volume over time, from 0 to the maximum volume.
			xScaleCommand = String.Format(_culture, "D2;YScale;{0};{1};5", TitrationTools.Format(yRange.Minimum), TitrationTools.Format(yRange.Maximum));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("D2;Name;Vol. (mL)");
			RemoteWriter.SendCommand("D2;TextY;Volume (mL)");
			RemoteWriter.SendCommand("D2;Color;Blue;40");
			RemoteWriter.SendCommand("D2;Trace;PointLine");


			yRange.Minimum = parameters.OrdinateScale.Minimum;
			yRange.Maximum = parameters.OrdinateScale.Maximum;

			String derivativeUnit = GetTitrationDerivativeUnit(measurementType);

			RemoteWriter.SendCommand("D3;Name;dY/dt (" + derivativeUnit + ")");
			RemoteWriter.SendCommand("D3;TextY;dY/dt (" + derivativeUnit + ")");

			// The dY/dt pen's range depends on the measurement: ±240 for mV, ±400 for uA, and
			// ±4000 for everything else, pH and conductivity included.
			if (measurementType == TitrationMeasurementType.mV)
			{
				RemoteWriter.SendCommand(
					String.Format(
						_culture, "D3;YScale;{0};{1};3",
						TitrationTools.Format(-240), TitrationTools.Format(240)));
			}
			else if (measurementType == TitrationMeasurementType.uA)
			{
				RemoteWriter.SendCommand(
					String.Format(
						_culture, "D3;YScale;{0};{1};4",
						TitrationTools.Format(-400), TitrationTools.Format(400)));
			}
			else
			{
				RemoteWriter.SendCommand(
					String.Format(
						_culture, "D3;YScale;{0};{1};5",
						TitrationTools.Format(-4000), TitrationTools.Format(4000)));
			}

			RemoteWriter.SendCommand("D3;Color;Red;60");
			RemoteWriter.SendCommand("D3;Trace;PointLine");

			RemoteWriter.SendCommand("D;Repaint");

			// Two orange lines on D0 at plus and minus the stability criterion bracket the dY/dt
			// trace; a criterion of 20 draws lines at 20 and -20.
			RemoteWriter.SendCommand("D0;Color;Orange;60");
			Double threshold = parameters.StabilityCriteria;
			xScaleCommand = String.Format(_culture, "D0;HLine;{0}", TitrationTools.Format(threshold));
			RemoteWriter.SendCommand(xScaleCommand);
			xScaleCommand = String.Format(_culture, "D0;HLine;{0}", TitrationTools.Format(-threshold));
			RemoteWriter.SendCommand(xScaleCommand);
		}

		/// <summary>
		/// Starts a KF run: Terminate first saves L and H when save is true and resets the
		/// addition-curve flag. H is then cleared, L is not, and charts A (potential and volume), B
		/// (PID terms and speed) and C (drift statistics) are rebuilt on a 0 to 120 s time axis.
		/// </summary>
		public void InitializeKFRegulationCurves(String regulationTitle, Boolean save)
		{
			Terminate(save);

			RemoteWriter.SendCommand("H;Clear");

			RemoteWriter.SendCommand("A;Open;" + regulationTitle);
			RemoteWriter.SendCommand("A;Clear");
			RemoteWriter.SendCommand("A;NameX;t (s)");
			RemoteWriter.SendCommand("A;TextX;Time (s)");

			String xScaleCommand = String.Format(_culture, "A;XScale;{0};{1}", TitrationTools.Format(0), TitrationTools.Format(120));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("A;SetPens;3");
			RemoteWriter.SendCommand("A0;Trace;Line");
			RemoteWriter.SendCommand("A0;YScale;1");


			RemoteWriter.SendCommand("A1;YScale;0;650");
			RemoteWriter.SendCommand("A1;Name;Meas. (mV)");
			RemoteWriter.SendCommand("A1;TextY;Measurements (mV)");
			RemoteWriter.SendCommand("A1;Color;Blue;40");
			RemoteWriter.SendCommand("A1;Trace;PointLine");


			RemoteWriter.SendCommand("A2;YScale;0;0.5");
			RemoteWriter.SendCommand("A2;Name;Volume (ml)");
			RemoteWriter.SendCommand("A2;TextY;Volume (ml)");
			RemoteWriter.SendCommand("A2;Color;Gray;70");
			RemoteWriter.SendCommand("A2;Trace;PointLine");

			RemoteWriter.SendCommand("A1;SelectPen");
			RemoteWriter.SendCommand("A;Repaint");

			RemoteWriter.SendCommand("B;Open;PID Regulation data");

			RemoteWriter.SendCommand("B;Clear");
			RemoteWriter.SendCommand("B;NameX;t (s)");
			RemoteWriter.SendCommand("B;TextX;Time (s)");

			xScaleCommand = String.Format(_culture, "B;XScale;{0};{1}", TitrationTools.Format(0), TitrationTools.Format(120));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B;SetPens;5");

			RemoteWriter.SendCommand("B0;Trace;Line");
			RemoteWriter.SendCommand("B0;YScale;1");

			xScaleCommand = String.Format(_culture, "B1;YScale;-5;5");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B1;Name;P (ml/min)");
			RemoteWriter.SendCommand("B1;TextY;P (ml/min)");
			RemoteWriter.SendCommand("B1;Color;Blue;40");
			RemoteWriter.SendCommand("B1;Trace;PointLine");

			xScaleCommand = String.Format(_culture, "B2;YScale;1");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B2;Name;I (ml/min)");
			RemoteWriter.SendCommand("B2;TextY;I (ml/min)");
			RemoteWriter.SendCommand("B2;Color;Green;60");
			RemoteWriter.SendCommand("B2;Trace;PointLine");

			xScaleCommand = String.Format(_culture, "B3;YScale;-0.5;10");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B3;Name;D (ml/min)");
			RemoteWriter.SendCommand("B3;TextY;D (ml/min)");
			RemoteWriter.SendCommand("B3;Color;Red;40");
			RemoteWriter.SendCommand("B3;Trace;PointLine");

			xScaleCommand = String.Format(_culture, "B4;YScale;1");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("B4;Name;Speed (ml/min)");
			RemoteWriter.SendCommand("B4;TextY;Addition speed (ml/min)");
			RemoteWriter.SendCommand("B4;Color;Gray;70");
			RemoteWriter.SendCommand("B4;Trace;PointLine");

			RemoteWriter.SendCommand("B4;SelectPen");
			RemoteWriter.SendCommand("B;Repaint");


			RemoteWriter.SendCommand("C;Open;Stability");
			RemoteWriter.SendCommand("C;Clear");
			RemoteWriter.SendCommand("C;NameX;t (s)");
			RemoteWriter.SendCommand("C;TextX;Time (s)");

			xScaleCommand = String.Format(_culture, "C;XScale;{0};{1}", TitrationTools.Format(0), TitrationTools.Format(120));
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("C;SetPens;4");

			RemoteWriter.SendCommand("C0;Trace;Line");
			RemoteWriter.SendCommand("C0;YScale;1");


			xScaleCommand = String.Format(_culture, "C1;YScale;-10;150");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("C1;Name;Cell drift (ug/min)");
			RemoteWriter.SendCommand("C1;TextY;Drift (ug/min)");
			RemoteWriter.SendCommand("C1;Color;Blue;85");
			RemoteWriter.SendCommand("C1;Trace;PointLine");

			xScaleCommand = String.Format(_culture, "C2;YScale;-10;110");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("C2;Name;Std.dev (ug/min)");
			RemoteWriter.SendCommand("C2;TextY;Std.dev. (ug/min)");
			RemoteWriter.SendCommand("C2;Color;Green;85");
			RemoteWriter.SendCommand("C2;Trace;PointLine");

			xScaleCommand = String.Format(_culture, "C3;YScale;-5;105");
			RemoteWriter.SendCommand(xScaleCommand);
			RemoteWriter.SendCommand("C3;Name;Stability (%)");
			RemoteWriter.SendCommand("C3;TextY;Stab. (%)");
			RemoteWriter.SendCommand("C3;Color;Red;85");
			RemoteWriter.SendCommand("C3;Trace;PointLine");

			RemoteWriter.SendCommand("C1;SelectPen");
			RemoteWriter.SendCommand("C;Repaint");
		}

		/// <summary>
		/// Ends a run: clears the addition-curve flag so the next InitializeTitrationAdditionCurve
		/// rebuilds chart D, and sends save commands for L and H when save is true. No chart is
		/// cleared here.
		/// </summary>
		public void Terminate(Boolean save)
		{
			_additionCurveInitialized = false;

			if (save)
			{
				RemoteWriter.SendCommand("L;Save");
				RemoteWriter.SendCommand("H;Save");
			}
		}

		/// <summary>
		/// Sends one measured point to several pens: A1 gets volume, ordinate, temperature, time
		/// and speed; D1 and D2 get ordinate and volume against time; D3 gets drift only when it is
		/// not NaN. The D pens are those set up by InitializeTitrationAdditionCurve.
		/// </summary>
		public void DrawMeasurementPoint(TitrationMeasurementType measurementType, CurvePoint point)
		{
			String command = String.Format(_culture, "A1;Add;{0};{1};{2};{3};{4}",
				   TitrationTools.Format(point.Volume),
				   TitrationTools.Format(point.Ordinate),
				   TitrationTools.Format(point.Temperature),
				   TitrationTools.Format(point.Time),
				   TitrationTools.Format(point.Speed));
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "D1;Add;{0};{1}",
				TitrationTools.Format(point.Time), TitrationTools.Format(point.Ordinate));
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "D2;Add;{0};{1}",
				TitrationTools.Format(point.Time), TitrationTools.Format(point.Volume));
			RemoteWriter.SendCommand(command);


			if (!Double.IsNaN(point.Drift))
			{
				command = String.Format(_culture, "D3;Add;{0};{1}",
				TitrationTools.Format(point.Time), TitrationTools.Format(point.Drift));
				RemoteWriter.SendCommand(command);
			}

			String unit = GetTitrationMeasurementUnit(measurementType);
			String derivativeUnit = GetTitrationDerivativeUnit(measurementType);
			// The status line always includes drift, so a NaN drift shows as NaN in the text even
			// though D3 skipped it.
			command = String.Format(_culture, "S;{0}ml  {1}{2}  {3:0.0}°C  {4:0.0}s  Drift= {5:0.0}{6}",
				TitrationTools.Format(point.Volume), TitrationTools.Format(point.Ordinate), unit, point.Temperature, point.Time, point.Drift, derivativeUnit);

			RemoteWriter.SendCommand(command);
		}

		/// <summary>
		/// Draws the newest point for EQP detection: the raw point on A2, an interpolated stretch
		/// on A3, the tangent angle on B1, and the anticipated angle on B2 when it is a number. A
		/// null NewPoint draws nothing.
		/// </summary>
		private void DrawEQPTitrationCurvePoint(TitrationCurve titrationCurve, TitrationData titrationData)
		{
			Double xa = 0.0;
			Double ya = 0.0;

			CurvePoint point = titrationData.NewPoint;

			if (point == null)
			{
				return;
			}

			if (point.Stable != _lastStabFlag)
			{
				RemoteWriter.SendCommand(String.Format(_culture, "A2;Color;{0};50", point.Stable ? "Blue" : "Red"));
				_lastStabFlag = point.Stable;
			}

			RemoteWriter.SendCommand(String.Format(_culture, "A2;Add;{0};{1}", TitrationTools.Format(point.Volume, DefaultFormat), TitrationTools.Format(point.Ordinate, DefaultFormat)));

			// The curve's interpolation base is configured from the TitrationCurve before the
			// Point_ItoV sampling below.
			titrationCurve.Curve.Base.BaseType = titrationCurve.InterpolationBaseType;
			titrationCurve.Curve.Base.W_Coef = titrationCurve.InterpolationBaseWCoef;

			// The sampled span runs from i to j, where j is the last index minus the base offset.
			// LineBound 10 with offset 2 gives j = 8 and i = 7, about eleven samples at step 0.1;
			// LineBound 3 with offset 1 gives i = 1, which is pulled down to 0 so the curve is
			// drawn from its start.
			Int32 lastPtIndex = titrationCurve.Curve.LineBound;
			Double j = lastPtIndex - titrationCurve.InterpolationBaseOffset;
			Double i = j - 1;

			// A negative i means too few points for the base, so only the raw point and the angle
			// are drawn.
			if (i >= 0)
			{
				if (i < 1.01)
				{
					i = 0.0;
				}

				// On a terminate request the upper end moves just past the last index, so the tail
				// held back by the offset is drawn as well.
				if (titrationData.TerminateRequest)
				{
					j = lastPtIndex + 0.01;
				}

				// Fractional index steps of 0.1 ask Point_ItoV for values between stored points, x
				// from column 0 and y from column 1.
				for (Double indx = i; indx <= j; indx += 0.1)
				{
					titrationCurve.Curve.Point_ItoV(0, indx, ref xa);
					titrationCurve.Curve.Point_ItoV(1, indx, ref ya);
					RemoteWriter.SendCommand(String.Format(_culture, "A3;Add;{0};{1}", TitrationTools.Format(xa, DefaultFormat), TitrationTools.Format(ya, DefaultFormat)));
				}
			}

			RemoteWriter.SendCommand(String.Format(_culture, "B1;Add;{0};{1}", TitrationTools.Format(point.Volume), TitrationTools.Format(point.Angle)));

			// A NaN anticipated angle means there is none, so B2 gets no point.
			if (Double.IsNaN(point.AnticipatedAngle))
			{
				return;
			}

			RemoteWriter.SendCommand(String.Format(_culture, "B2;Add;{0};{1}",
												   TitrationTools.Format(point.Volume),
												   TitrationTools.Format(point.AnticipatedAngle)));
		}

		/// <summary>
		/// Angle detection streams only the raw point to A2, blue when stable and violet when not;
		/// curvature goes through DrawTitrationCurvatureCurvePoints.
		/// </summary>
		private void DrawAngleTitrationCurvePoint(TitrationData titrationData)
		{
			CurvePoint point = titrationData.NewPoint;

			if (point == null)
			{
				return;
			}

			if (point.Stable != _lastStabFlag)
			{
				String s = String.Format(_culture, "A2;Color;{0}", point.Stable ? "Blue;40" : "Violet;50");
				RemoteWriter.SendCommand(s);
				_lastStabFlag = point.Stable;
			}

			String c = String.Format(
				_culture,
				"A2;Add;{0};{1}",
				TitrationTools.Format(point.Volume, DefaultFormat),
				TitrationTools.Format(point.Ordinate, DefaultFormat));

			RemoteWriter.SendCommand(c);
		}

		public void DrawTitrationCurvePoint(TitrationCurve titrationCurve, TitrationData titrationData, AnalysisMethod method)
		{
			// Dispatch mirrors InitializeTitrationDetectionCurves, so points go to the pens that
			// initialiser built; KF methods draw nothing here and use DrawKFCurvePoint.
			var detectionParameters = method.Detection;

			if (detectionParameters is AngleDetectionParameters)
			{
				DrawAngleTitrationCurvePoint(titrationData);
				return;
			}

			if (detectionParameters is KFDetectionParameters)
			{
				// DO NOTHING...
				return;
			}

			DrawEQPTitrationCurvePoint(titrationCurve, titrationData);
		}

		public void DrawKFCurvePoint(Double time, Double potential, Double volume, Double temperature)
		{
			// Status line first, then potential on A1 and volume on A2 against time, the pens
			// built by InitializeKFRegulationCurves. Potential uses "0.", so 412.6 shows as 413mV;
			// volume uses default formatting.
			String message = String.Format(_culture, "S;{0:0.0}s {1:0.}mV {2}ml {3:0.0}°C", time, potential, volume, temperature);
			RemoteWriter.SendCommand(message);
			DrawPoint("A1", time, potential);
			DrawPoint("A2", time, volume);
		}

		public void DrawVolumeIncrementStart()
		{
			// D2 turns violet while an increment is dispensing; DrawVolumeIncrementCompleted
			// restores the Blue;40 set in InitializeTitrationAdditionCurve.
			RemoteWriter.SendCommand("D2;Color;Violet;50");
		}

		public void DrawVolumeIncrementCompleted()
		{
			RemoteWriter.SendCommand("D2;Color;Blue;40");
		}

		public void DrawTitrationEQP(EquivalencePoint equivalencePoint)
		{
			// Marks the EQP volume with a blue vertical line on A0, the guide pen of chart A.
			RemoteWriter.SendCommand("A0;Color;Blue;40");
			Double x = equivalencePoint.Volume.Value;
			
			String command = String.Format(_culture, "A0;VLine;{0}", TitrationTools.Format(x, DefaultFormat));
			RemoteWriter.SendCommand(command);
		}

		public void DrawFirstDerivativeThreshold(Double threshold)
		{
			Double y = threshold;
			// Leaves A0 orange, so later A0 lines drawn without a colour keep orange.
			RemoteWriter.SendCommand("A0;Color;Orange;40");
			
			String command = String.Format(_culture, "A0;HLine;{0}", TitrationTools.Format(y, DefaultFormat));
			RemoteWriter.SendCommand(command);
		}

		/// <summary>
		/// Uses the same index window as the A3 interpolation in DrawEQPTitrationCurvePoint, but on
		/// the first-derivative curve with its own base and offset, sending to A4. Nothing is sent
		/// while from is negative. On a terminate request the window reaches past the last index
		/// only when indexCurrent is within 0.99 of indexLast.
		/// </summary>
		public void DrawTitrationFirstDerivativeCurvePoints(FirstDerivativeCurve derivativeCurve, TitrationData titrationData, Double indexCurrent, Double indexLast)
		{
			Double xf = 0.0;
			Double yf = 0.0;

			derivativeCurve.Curve.Base.BaseType = derivativeCurve.BaseType;
			derivativeCurve.Curve.Base.W_Coef = derivativeCurve.BaseWCoef;

			Int32 lastPtIndex = derivativeCurve.Curve.LineBound;
			Double i = lastPtIndex - derivativeCurve.BaseOffset;
			Double from = i - 1;

			if (from < 0)
			{
				return;
			}

			if (from < 1.01)
			{
				from = 0.0;
			}

			if (titrationData.TerminateRequest && indexCurrent > indexLast - 0.99 && indexCurrent > indexLast - 0.99)
			{
				i = lastPtIndex + 0.01;
			}

			for (Double j = from; j <= i; j += 0.1)
			{
				derivativeCurve.Curve.Point_ItoV(0, j, ref xf);
				derivativeCurve.Curve.Point_ItoV(1, j, ref yf);
				String s = String.Format(_culture, "A4;Add;{0};{1}", TitrationTools.Format(xf, DefaultFormat), TitrationTools.Format(yf, DefaultFormat));
				RemoteWriter.SendCommand(s);
			}
		}


		/// <summary>
		/// Sends stored curvature points from indexBegin to indexEnd inclusive to B1, x from column
		/// 0 and y from column 1; equal indexes send one point, and a reversed range sends none.
		/// </summary>
		public void DrawTitrationCurvatureCurvePoints(CurvatureCurve curvatureCurve, Int32 indexBegin, Int32 indexEnd)
		{
			if (indexEnd < indexBegin)
			{
				return;
			}

			for (Int32 i = indexBegin; i <= indexEnd; ++i)
			{
				Double xval = curvatureCurve.Curve.GetArray(i, 0);
				Double yval = curvatureCurve.Curve.GetArray(i, 1);
				String command = String.Format(_culture, "B1;Add;{0};{1}", TitrationTools.Format(xval, DefaultFormat), TitrationTools.Format(yval, DefaultFormat));
				RemoteWriter.SendCommand(command);
			}
		}

		/// <summary>
		/// One time stamp shared by the drift, standard deviation and stability pens of chart C.
		/// </summary>
		public void DrawKFCellDrift(Double time, Double drift, Double standardDeviation, Double stability)
		{
			DrawPoint("C1", time, drift);
			DrawPoint("C2", time, standardDeviation);
			DrawPoint("C3", time, stability);
		}

		public void DrawKFRegulation(Double time, Double proportional, Double integral, Double derivative, Double speed)
		{
			// Time is formatted once and reused for all four pens, B1 to B4.
			String t = TitrationTools.Format(time, DefaultFormat);
			RemoteWriter.SendCommand(String.Format(_culture, "B1;Add;{0};{1}", t, TitrationTools.Format(proportional, DefaultFormat)));
			RemoteWriter.SendCommand(String.Format(_culture, "B2;Add;{0};{1}", t, TitrationTools.Format(integral, DefaultFormat)));
			RemoteWriter.SendCommand(String.Format(_culture, "B3;Add;{0};{1}", t, TitrationTools.Format(derivative, DefaultFormat)));
			RemoteWriter.SendCommand(String.Format(_culture, "B4;Add;{0};{1}", t, TitrationTools.Format(speed, DefaultFormat)));
		}

		public void DrawPoint(String penId, Double x, Double y)
		{
			// penId is written as-is as the command prefix.
			String command = String.Format(_culture, "{0};Add;{1};{2}", penId, TitrationTools.Format(x, DefaultFormat), TitrationTools.Format(y, DefaultFormat));
			RemoteWriter.SendCommand(command);
		}

		/// <summary>
		/// Switches the pen to point tracing and sends Up before the Add; the pen keeps this colour
		/// and trace mode for later points.
		/// </summary>
		public void DrawSingularPoint(String penId, String colorId, Double x, Double y)
		{
			String command = String.Format(_culture, "{0};Color;{1}", penId, colorId);
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Trace;Point", penId);
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Up", penId);
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Add;{1};{2}", penId, TitrationTools.Format(x), TitrationTools.Format(y));
			RemoteWriter.SendCommand(command);
		}

		/// <summary>
		/// The pen keeps the new colour after the line is drawn.
		/// </summary>
		public void DrawVerticalLine(String penId, String colorId, Double x)
		{
			String command = String.Format(_culture, "{0};Color;{1}", penId, colorId);
			RemoteWriter.SendCommand(command);

			DrawVerticalLine(penId, x);
		}

		public void DrawVerticalLine(String penId, Double x)
		{
			String command = String.Format(_culture, "{0};VLine;{1}", penId, TitrationTools.Format(x));
			RemoteWriter.SendCommand(command);
		}

		/// <summary>
		/// Helpers for the initialisers' guide lines; the overload without a colour keeps whatever
		/// colour the pen last received.
		/// </summary>
		private void DrawHorizontalLine(String penId, String colorId, Double y)
		{
			String command = String.Format(_culture, "{0};Color;{1}", penId, colorId);
			RemoteWriter.SendCommand(command);

			DrawHorizontalLine(penId, y);
		}

		private void DrawHorizontalLine(String penId, Double y)
		{
			String command = String.Format(_culture, "{0};HLine;{1}", penId, TitrationTools.Format(y));
			RemoteWriter.SendCommand(command);
		}

		public void DrawRectangle(String penId, String colorId, Double x, Double y, Double width, Double height)
		{
			String command = String.Format(_culture, "{0};Color;{1}", penId, colorId);
			RemoteWriter.SendCommand(command);

			DrawRectangle(penId, x, y, width, height);
		}

		/// <summary>
		/// Sends Trace;Line before the rectangle, leaving the pen in line mode.
		/// </summary>
		private void DrawRectangle(String penId, Double x, Double y, Double width, Double height)
		{
			String command = String.Format(_culture, "{0};Trace;Line", penId);
			RemoteWriter.SendCommand(command);

			command = String.Format(
					_culture, "{0};Rectangle;{1};{2};{3};{4}",
					penId, TitrationTools.Format(x), TitrationTools.Format(y), TitrationTools.Format(width), TitrationTools.Format(height));
			RemoteWriter.SendCommand(command);
		}

		public void DrawLine(String penId, String colorId, Double x0, Double y0, Double x1, Double y1)
		{
			String command = String.Format(_culture, "{0};Color;{1}", penId, colorId);
			RemoteWriter.SendCommand(command);
			DrawLine(penId, x0, y0, x1, y1);
		}

		/// <summary>
		/// Sends Trace;Line and Up, then both end points as consecutive Adds, leaving the pen in
		/// line mode.
		/// </summary>
		public void DrawLine(String penId, Double x0, Double y0, Double x1, Double y1)
		{
			String command = String.Format(_culture, "{0};Trace;Line", penId);
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Up", penId);
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Add;{1};{2}", penId, TitrationTools.Format(x0), TitrationTools.Format(y0));
			RemoteWriter.SendCommand(command);

			command = String.Format(_culture, "{0};Add;{1};{2}", penId, TitrationTools.Format(x1), TitrationTools.Format(y1));
			RemoteWriter.SendCommand(command);
		}

		#endregion

		#region Private class methods

		/// <summary>
		/// Checks the parameter classes in this order and returns the first match; anything else
		/// falls back to the runtime type name of the method object itself.
		/// </summary>
		private static String GetDetectionType(AnalysisMethod method)
		{
			if (method.Detection is EPDetectionParameters)
			{
				return "EP";
			}

			if (method.Detection is IPDetectionParameters)
			{
				return "IP";
			}

			if (method.Detection is AngleDetectionParameters)
			{
				return "Angle";
			}

			if (method.Detection is KFDetectionParameters)
			{
				return "KF";
			}

			return method.GetType().Name;
		}

		/// <summary>
		/// An unknown enum value produces "? (" plus the value's name or number, so labels still
		/// show the raw type.
		/// </summary>
		private static String GetTitrationMeasurementUnit(TitrationMeasurementType measurementType)
		{
			switch (measurementType)
			{
				case TitrationMeasurementType.pH:
					return "pH";
				case TitrationMeasurementType.mV:
					return "mV";
				case TitrationMeasurementType.uA:
					return "uA";
				case TitrationMeasurementType.uSperCm:
					return "uS/cm";
				default:
					return "? (" + measurementType + ")";
			}
		}

		/// <summary>
		/// Per-minute units that pair with GetTitrationMeasurementUnit, with pH using mpH/min; they
		/// label D3 and the drift field of the status line.
		/// </summary>
		private static String GetTitrationDerivativeUnit(TitrationMeasurementType measurementType)
		{
			switch (measurementType)
			{
				case TitrationMeasurementType.pH:
					return "mpH/min";
				case TitrationMeasurementType.mV:
					return "mV/min";
				case TitrationMeasurementType.uA:
					return "uA/min";
				case TitrationMeasurementType.uSperCm:
					return "uS/cm/min";
				default:
					return "? (" + measurementType + ")";
			}
		}

		#endregion
	}
}
