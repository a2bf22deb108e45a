using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Services
{
	/// <summary>
	/// Encapsulates all communications with a serial scale.
	/// </summary>
	public class WeightProvider : IWeightProvider, IBalanceSerialPort
	{
		#region Constructor

		public WeightProvider(ILogger logger, IBalanceSerialPort port)
		{
            if (logger == null)
			{
			    throw new ArgumentNullException("logger");
			}
			_logger = logger;
			_port = port;
			_weightArgs = new WeightReceivedEventArgs() { WeightMagnitude = new Weight(1.234, WeightUnit.g) };
			_stopAcquisition = false;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Starts the balance measurements in a background thread.
		/// </summary>
		public void StartAquisition()
		{
			_stopAcquisition = false;
			StartBalanceAcquisitionThread();
		}

		/// <summary>
		/// Stops the balance measurements and waits for the acquisition thread to end.
		/// </summary>
		public void StopAquisition()
		{
			_stopAcquisition = true;
			var balanceThread = _balanceThread;
			if (balanceThread != null)
			{
				balanceThread.Join();
			}
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Starts the acquisition thread.
		/// </summary>
		private void StartBalanceAcquisitionThread()
		{
			if (_balanceThread != null)
			{
				// Prevent several starts of the acquisition thread.
				return;
			}

			_balanceThread = new Thread(BalanceAcquisitionThread) { Name = "Balance", IsBackground = true, Priority = ThreadPriority.Lowest };
			_isMonitoringThreadAlive.Reset();
			_balanceThread.Start();

			_isMonitoringThreadAlive.WaitOne(100 /* msec*/, false);
			Thread.Sleep(1);
		}

		/// <summary>
		/// Runs in a separate thread to perform the balance measurements.
		/// </summary>
		private void BalanceAcquisitionThread()
		{
			_logger.Log(LoggerSeverity.Debug, "Balance.BalanceAcquisitionThread: Balance Aquisition Thread Started", "BALANCE");
			_isMonitoringThreadAlive.Set();

			do
			{
				// get balance measurements and fire weight event for listeners 
				GetBalanceMeasurement();
                Thread.Sleep(200);

			} while (!_stopAcquisition);

			_balanceThread = null;
		}

		private void OnMeasureReceived()
		{
			EventHandler<WeightReceivedEventArgs> handler = WeightReceived; // copy to prevent null errors
			if(handler != null)
			{
				handler(this, _weightArgs);
			}
		}

		/// <summary>
		/// Reads one balance measurement and notifies the listeners.
		/// </summary>
		private void GetBalanceMeasurement()
		{
			_weightArgs.BalanceConnectionStatus = BalanceStatus.Connected;
			string data = Read();
			_weightArgs.RawWeight = data;
			
			// no data on the serial port: assume balance was unplugged without closing port
			if (string.IsNullOrEmpty(data))
			{
				_weightArgs.BalanceConnectionStatus = BalanceStatus.Disconnected;
				OnMeasureReceived();
				return;
			}

			_weightArgs.WeightMagnitude = FormatValue(data);
			if (_weightArgs.WeightMagnitude == null)
			{
				_weightArgs.BalanceConnectionStatus = BalanceStatus.WrongFormat;
			}
			OnMeasureReceived();
		}


		public Weight FormatValue(string data)
		{
			var re = new Regex(".*[0-9]+.?\\s*(g|mg|kg){1}.?.*[\\r|\\n|\\r\\n]");
			if (string.IsNullOrEmpty(data) || !re.IsMatch(data))
			{
				return null; //no new data (callback next second)
			}

			Weight res;
			try
			{
				string compactData = Regex.Replace(data, @"\s+", "");
				Match mat = Regex.Match(compactData, @"[-+]?[0-9]+[.|,]?[0-9]*(g|mg|kg){1}");
				if (mat.ToString().Contains(","))
					return null;
				Match matmag = Regex.Match(mat.ToString(), @"[-+]?\d*\.?\d*");
				Match matun = Regex.Match(mat.ToString(), @"[A-Za-z]+");

				res = new Weight { Value = Double.Parse(matmag.Value, CultureInfo.InvariantCulture), 
					Unit = (WeightUnit)Enum.Parse(typeof(WeightUnit), matun.ToString(), true) };
			}
			catch (Exception ex)
			{
				_logger.Log(LoggerSeverity.Error, "Balance", "{0}", ex);
				return null;
			}
			return res;
		}

		#endregion

		#region Lab interface

		/// <summary>
		/// Opens the serial port.
		/// </summary>
		public bool Open()
		{
			return _port.Open();
		}
		public void Close()
		{
			_port.Close();
		}

		public string Read()
		{
			return _port.Read();
		}

		public event EventHandler<WeightReceivedEventArgs> WeightReceived;
		#endregion

		#region Members

		private Thread _balanceThread;

		private readonly ManualResetEvent _isMonitoringThreadAlive = new ManualResetEvent(initialState: false);

		private readonly WeightReceivedEventArgs _weightArgs;
		private readonly ILogger _logger;
		private readonly IBalanceSerialPort _port;
		private bool _stopAcquisition;


		#endregion
	}
}
