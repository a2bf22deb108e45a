using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Services
{
	/// <summary>
	/// A class that can share electrode or balance values with a COM port for debugging
	/// to a remote computer.
	/// </summary>
	public class COMGraphRemoteDebugger : IRemoteDebugger
	{
		#region Constants and members

		private const double InitialTimeScaleSeconds = 30.0;
		private const double RefreshScaleFrequencySeconds = 15.0;

		private const int NumberMaxOfGraph = 4;
		private int _graphCounter;
		private readonly ILogger _logger;
		private readonly string[] _colors = new string[NumberMaxOfGraph] {"Red", "Blue", "Green", "Orange"};
		private double _lastTimeElapsed;

		private readonly double[] _initialTimestamp = new double[NumberMaxOfGraph];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="COMGraphRemoteDebugger"/> class.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="logger">The logger used to report errors.</param>
		public COMGraphRemoteDebugger(IRemoteDebuggerWriter writer, ILogger logger)
		{
			_logger = logger;
			Writer = writer;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Opens the serial port.
		/// </summary>
		public void Open()
		{
			Writer.Open();
		}

		/// <summary>
		/// Closes the serial port.
		/// </summary>
		public void Close()
		{
			Writer.Dispose();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the writer.
		/// </summary>
		/// <value>
		/// The writer.
		/// </value>
		public IRemoteDebuggerWriter Writer { get; private set; }

		#endregion

		#region IRemoteDebugger Members

		/// <summary>
		/// Initializes this instance WITHOUT data graphes.
		/// </summary>
		public void Initialize(int numberOfGraphs)
		{
			if (numberOfGraphs > NumberMaxOfGraph)
				throw new ArgumentOutOfRangeException("numberOfGraphs", numberOfGraphs + " graphes asked > limit= " + NumberMaxOfGraph);

			_graphCounter = 0;
			for (int i = 0; i < _initialTimestamp.Length; i++)
				_initialTimestamp[i] = -1.0;

			Writer.SendCommand("L;Clear"); // clear first log graph
			Writer.SendCommand("H;Clear"); // clear second log graph
			Writer.SendCommand("C;Open;Measurement"); // create a graph with the same name as used by the logger
			Writer.SendCommand("C;Clear");
			Writer.SendCommand("C;NameX;t (s)");
			Writer.SendCommand("C;TextX;time (s)");
			Writer.SendCommand(string.Format(CultureInfo.InvariantCulture,
											 "C;SetPens;{0}", numberOfGraphs + 1)); // one pen slot is used by balance
			Writer.SendCommand(string.Format(CultureInfo.InvariantCulture,
											 "C;XScale;0.0;{0}", InitialTimeScaleSeconds));
			// default time range for graph on X axis
			// C;YScale , C;Color, C;Trace, C;Name, C;TextY are sent at InitializeValueGraph
		}

		/// <summary>
		/// Initializes a value graph.
		/// </summary>
		/// <param name="electrodeType">The type of electrode.</param>
		/// <returns>the ordinal of the graph (first graph if "1")</returns>
		/// C;YScale , C;Color, C;Trace, C;Name, and C;TextY for Y Axis
		public int InitializeValueGraph(ParameterId electrodeType)
		{
			// do nothing if graph overflow
			if (_graphCounter >= NumberMaxOfGraph)
				return -1;

			// increment graph counter
			++_graphCounter;

			// set Y axis scales and naming
			double yMin;
			double yMax;
			string magnitudeName;
			string magnitudeUnit;
			switch (electrodeType)
			{
				case ParameterId.ORP:
				case ParameterId.ORP_1:
					yMin = -500.0;
					yMax = 500.0;
					magnitudeName = "Potential";
					magnitudeUnit = "mV";
					break;
				case ParameterId.Conductivity:
					yMin = 0.0;
					yMax = 100.0;
					magnitudeName = "Conductance";
					magnitudeUnit = "mS";
					break;
				default:
					yMin = 0.0;
					yMax = 100.0;
					magnitudeName = "Unknown probe type";
					magnitudeUnit = "Unknown";
					break;
			}

			Writer.SendCommand(string.Format("C{0};Trace;Line", _graphCounter));
			Writer.SendCommand(string.Format("C{0};Color;{1};50", _graphCounter, _colors[(_graphCounter - 1) % _colors.Length]));
			Writer.SendCommand(string.Format("C{0};YScale;{1};{2}", _graphCounter, yMin, yMax));
			Writer.SendCommand(string.Format("C{0};Name;{1} ({2})", _graphCounter, magnitudeName, magnitudeUnit));
			Writer.SendCommand(string.Format("C{0};TextY;{1} ({2})", _graphCounter, magnitudeName, magnitudeUnit));

			Writer.SendCommand("C;Repaint"); //Serial command api spec: output pen 0 and redraw

			return _graphCounter;
		}

		/// <summary>
		/// Sends the value to remote computer for running charting and logging.
		/// </summary>
		/// <param name="time">The measurement timestamp in seconds.</param>
		/// <param name="value">The value.</param>
		/// <param name="auxiliaryValue">The auxiliary value (temperature or rolling average)</param>
		public void SendValue(double time, double value, double auxiliaryValue)
		{
			SendValue(1, time, value, auxiliaryValue);
		}

		/// <summary>
		/// Sends the value to remote computer for running charting and logging.
		/// </summary>
		/// <param name="graphNumber">The graph number.</param>
		/// <param name="time">The measurement timestamp in seconds.</param>
		/// <param name="value">The value.</param>
		/// <param name="temperature">The auxiliary value (temperature or rolling average)</param>
		/// "C;Add" plot primitive graph.
		public void SendValue(int graphNumber, double time, double value, double temperature)
		{
			if (graphNumber > _graphCounter || graphNumber < 1)
			{
				_logger.Log(LoggerSeverity.Error, "serialDebugChart.SendValue: Bad graph Number =" + graphNumber);
				return;
			}
			if (MathHelper.AlmostEqual(_initialTimestamp[graphNumber - 1], -1.0))
				_initialTimestamp[graphNumber - 1] = time;

			string commandToSend = string.Format(CultureInfo.InvariantCulture, "C{0};Add;{1};{2};{3}", graphNumber, time - _initialTimestamp[graphNumber - 1], value, temperature);
			Writer.SendCommand(commandToSend);

			// update axis every RefreshScaleFrequencySeconds seconds
			if (graphNumber == 1 &&
				(time - _initialTimestamp[0]) > InitialTimeScaleSeconds &&
				(time - _lastTimeElapsed) > RefreshScaleFrequencySeconds)
			{
				_lastTimeElapsed = time;

				Writer.SendCommand("C;XScale;0;" + (time - _initialTimestamp[0] + RefreshScaleFrequencySeconds).ToString(CultureInfo.InvariantCulture));
				Writer.SendCommand("C;Repaint"); //Serial command api spec: output pen 0 and redraw
			}
		}

		/// <summary>
		/// Terminates this instance, saving the graph to the PC.
		/// </summary>
		public void Terminate()
		{
			Writer.SendCommand("L;Save"); // saves graph in first log
			Writer.SendCommand("H;Save"); // saves graph in second log
		}

		#endregion
	}
}
