/*
 * Fakes a serial Modbus probe for one channel. A static factory numbers each instance and loads
 * that channel's CSV data sets. Connect builds an in-memory register map from the first set's
 * parameter. UseNextSimulationData (re)starts a background thread that copies one set's
 * measurements into the measurement registers every 500 ms, looping until stopped, and reads share
 * one lock with that thread. Holding-register reads come from the map. File reads come from files
 * the instrument wrote earlier, or else from content generated for the parameter. File writes are
 * kept beside the first CSV, while coil and register writes are discarded.
 */
namespace ElriLix.Geneva.Modbus
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Ports;
	using System.Linq;
	using System.Threading;
	using ElriLix.Geneva.Common.Data;
	using ElriLix.Geneva.Measurement;
	using ElriLix.Geneva.WinCE.Tools;

	/// <summary>
	///   Simulated Modbus serial master for the A-sensors.
	/// </summary>
	internal class SimulatedModbusMasterSerial : IModbusMasterSerial
	{
		#region Constants and Fields

		/// <summary>
		/// Relative subfolder, combined in GetSimulationPath with the device or application root.
		/// </summary>
		private const string Folder = "Simulated data\\";

		/// <summary>
		/// Prefix and extension form the search pattern CH&lt;channel&gt;_*.csv.
		/// </summary>
		private const string PrefixFile = "CH";

		private const string FileExtension = ".csv";

		/// <summary>
		/// Each CSV row stays in the registers this long before the next row is copied in.
		/// </summary>
		private const int SimulationPeriod = 500; // ms

		/// <summary>
		/// Two-word scratch buffers for float encoding. Only UpdateRegisters on the simulation
		/// thread touches them, and they are copied into the map under the lock.
		/// </summary>
		private readonly ushort[] _measurementValueRegisters = new ushort[2];

		private readonly ushort[] _measurementTemperatureRegisters = new ushort[2];

		private readonly ushort[] _measurementTimeRegisters = new ushort[2];

		/// <summary>
		/// Register map keyed by address; a read that hits any absent address fails as a whole.
		/// </summary>
		private readonly Dictionary<int, ushort> _registers = new Dictionary<int, ushort>();

		/// <summary>
		/// Shared by the simulation thread in UpdateRegisters and by callers of
		/// ReadHoldingRegisters and Connect.
		/// </summary>
		private readonly object _registersLock = new object();
		/// <summary>
		/// Data sets from the channel's files in name order. Element 0 alone supplies the
		/// parameter, header and device id used everywhere.
		/// </summary>
		private IList<SimulatedData> _packOfSimulationData;

		/// <summary>
		/// -1 means no set is chosen yet; StartSimulationThread will not run until
		/// UseNextSimulationData moves this to 0.
		/// </summary>
		private int _currentSimulationDataIndex = -1;

		/// <summary>
		/// Checked by the thread before each row and after each full pass over a set.
		/// </summary>
		private bool _endSimulationThreadRequest;

		/// <summary>
		/// Set by the thread as it exits; StopSimulationThread waits on it.
		/// </summary>
		private readonly ManualResetEvent _endSimulationThreadEvent = new ManualResetEvent(false);

		private bool _simulationThreadStarted;

		/// <summary>
		/// Static, so it counts factory calls across all instances. It also advances when the
		/// factory returns null, which keeps channel numbers tied to call order.
		/// </summary>
		private static int _channelIndex;

		private string _writtenFilesPath; // the channel's first simulation file: the files the instrument writes to the probe are kept beside it, <file>.<file number>

		private bool _legacyAdapterReset; // a VpH probe definition was written (Intellical.ResetLegacyAdapter), and no other probe definition since

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Instances come only from the factory, which fills the data sets.
		/// </summary>
		private SimulatedModbusMasterSerial() {}

		#endregion

		#region Interface Methods

		public static SimulatedModbusMasterSerial CreateSimulatedModbusMasterSerial()
		{
			_channelIndex++; // first channel will use index of 1
			var simulationFiles = GetSimulationFiles(_channelIndex);

			if (simulationFiles == null)
			{
				return null;
			}

			var returnValue = new SimulatedModbusMasterSerial { _packOfSimulationData = new List<SimulatedData>() };

			foreach (var file in simulationFiles)
			{
				// Files that yield no data are skipped; they do not change the channel number.
				var simulatedData = SimulationFile.GetSimulatedData(file);
				if (simulatedData != null)
				{
					// Only the first file that loads becomes the base path for written files.
					returnValue._writtenFilesPath = returnValue._writtenFilesPath ?? file.FullName;
					returnValue._packOfSimulationData.Add(simulatedData);
				}
			}

			// A channel whose files all fail to load is treated like a missing channel.
			return returnValue._packOfSimulationData.Count == 0 ? null : returnValue;
		}

		private void StartSimulationThread()
		{
			// Prevents a second thread and refuses to start before any set is chosen.
			if (this._simulationThreadStarted || this._currentSimulationDataIndex < 0)
			{
				return;
			}

			this._simulationThreadStarted = true;
			this._endSimulationThreadRequest = false;
			// Reset before the thread starts, so a signal left by an earlier run cannot end the
			// next stop's wait early.
			this._endSimulationThreadEvent.Reset();

			new Thread(() =>
				{
					// The set is chosen once per thread; switching sets needs a stop and a new
					// start, as UseNextSimulationData does.
					var simulatedData = this._packOfSimulationData[this._currentSimulationDataIndex];

					// Simulation implemented with CSV
					do
					{
						// TakeWhile ends a pass at the next row once a stop is requested;
						// otherwise the outer loop replays the set from its first row.
						foreach (var measurement in simulatedData.Measurements.TakeWhile(
							measurement => !this._endSimulationThreadRequest))
						{
							UpdateRegisters(measurement);
							Thread.Sleep(SimulationPeriod);
						}
					} while (!this._endSimulationThreadRequest);

					// The signal lets StopSimulationThread return before its timeout. The thread
					// is a background thread, so it does not hold the process open.
					this._endSimulationThreadEvent.Set();
				}) { Name = "FAKE Modbus Serial", IsBackground = true }.Start();
		}

		private void StopSimulationThread()
		{
			if (!this._simulationThreadStarted)
			{
				return;
			}

			this._endSimulationThreadRequest = true;
			// The wait is bounded to one second, longer than one 500 ms sleep; the started flag is
			// cleared either way.
			this._endSimulationThreadEvent.WaitOne(1000, false);
			this._simulationThreadStarted = false;
		}

		#endregion

		#region Instance Methods

		private void InitRegisters(ParameterId parameterId)
		{
			lock (this._registersLock)
			{
				// Cleared first so a repeated Connect rebuilds the map instead of failing on
				// duplicate keys in Add.
				this._registers.Clear();

				// Version
				this._registers.Add(4, 0 + 99);
				this._registers.Add(5, 200 + 0);

				// Communication
				this._registers.Add(6, (0xf2 << 8) + 0x03); // Baudrate max
				// Words are packed as (high byte << 8) + low byte; (0xf2 << 8) + 0x03 gives
				// 0xF203.
				this._registers.Add(7, (0xf2 << 8) + 0x07); // Datastopbits max

				// Probe definition
				this._registers.Add(8, GetProbeDefinitionVersion(parameterId));
				// Word 8 above gets the parameter's definition version, for example 21 for pH;
				// word 9 is all ones.
				this._registers.Add(9, 0xffff);

				// Parameter status
				this._registers.Add(10, 0);
				this._registers.Add(11, 0);

				// Active parameter
				this._registers.Add(12, 0);
				this._registers.Add(13, 0);
				this._registers.Add(14, 0);

				// Config
				this._registers.Add(15, 0);
				this._registers.Add(16, 0);
				this._registers.Add(17, 0);
				// Setting bit 14 gives 16384.
				this._registers.Add(18, 1 << 14); // temperature source

				// Measurement
				this._registers.Add(19, 0);
				// Measurement words stay 0 until UpdateRegisters first runs. PtPt gets four more
				// words for a second value/time pair.
				this._registers.Add(20, 0);
				this._registers.Add(21, 0);
				this._registers.Add(22, 0);
				this._registers.Add(23, 0);
				this._registers.Add(24, 0);
				this._registers.Add(25, 0);
				this._registers.Add(26, 0);
				if (parameterId == ParameterId.PtPt)
				{
					this._registers.Add(27, 0);
					this._registers.Add(28, 0);
					this._registers.Add(29, 0);
					this._registers.Add(30, 0);
				}

				// Executor
				this._registers.Add(9956, (0 << 8) + 3);
				this._registers.Add(9957, (0 << 8) + 123);
				this._registers.Add(9992, (0 << 8) + 0x8d);
				// Device id comes from the first data set's header.
				this._registers.Add(9993, this._packOfSimulationData[0].Header.DeviceId);
				this._registers.Add(9994, (0 << 8) + 1);
				this._registers.Add(9996, (0 << 8) + 0);
				// PtPt
				if (parameterId == ParameterId.PtPt)
				{
					// (32 << 8) + 0 puts 32 in the high byte, giving 8192.
					this._registers.Add(31, (32 << 8) + 00);
					this._registers.Add(32, (0 << 8) + 0);
					this._registers.Add(33, (0 << 8) + 0);
					this._registers.Add(41, (0 << 8) + 0);
				}
			}
		}

		private void UpdateRegisters(SimulatedDataMeasurement measurement)
		{
			if (measurement == null)
			{
				return;
			}

			// Each float becomes two register words through DataConverter. Conversion happens
			// outside the lock; only the copy below is locked.
			DataConverter.AddFloatRegister(this._measurementValueRegisters, (float)measurement.Measure, 0);
			DataConverter.AddFloatRegister(this._measurementTemperatureRegisters, (float)measurement.Temperature.Value, 0);
			// Time is seconds since system start, taken from Environment.TickCount in
			// milliseconds: 90500 ms gives 90.5.
			DataConverter.AddFloatRegister(this._measurementTimeRegisters, Environment.TickCount / 1000.0f, 0);

			lock (this._registersLock)
			{
				this._registers[19] = this._measurementValueRegisters[0];
				this._registers[20] = this._measurementValueRegisters[1];
				// The same time pair is written both to 21–22 and to 25–26.
				this._registers[21] = this._measurementTimeRegisters[0];
				this._registers[22] = this._measurementTimeRegisters[1];
				this._registers[23] = this._measurementTemperatureRegisters[0];
				this._registers[24] = this._measurementTemperatureRegisters[1];
				this._registers[25] = this._measurementTimeRegisters[0];
				this._registers[26] = this._measurementTimeRegisters[1];

				// PtPt mirrors the value and time into 27–30; the indexer would add those keys
				// even if InitRegisters had not.
				if (this._packOfSimulationData[0].Header.ParameterId == ParameterId.PtPt)
				{
					this._registers[27] = this._measurementValueRegisters[0];
					this._registers[28] = this._measurementValueRegisters[1];
					this._registers[29] = this._measurementTimeRegisters[0];
					this._registers[30] = this._measurementTimeRegisters[1];
				}
			}
		}
		#endregion

		#region Methods

		private static IEnumerable<FileInfo> GetSimulationFiles(int channelIndex)
		{
			var path = GetSimulationPath();
			if (!Directory.Exists(path))
			{
				return null;
			}

			// Invariant culture keeps the number in plain digits. Channel 2 gives CH2_*.csv, and
			// the underscore keeps channel 1 from matching CH10_ files.
			var search = string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"{0}{1}_*{2}",
				PrefixFile,
				channelIndex,
				FileExtension);
			var fileNames = Directory.GetFiles(path, search);
			// Sorted by full path as strings, so CH1_10 comes before CH1_2.
			var files = (from fileName in fileNames orderby fileName select new FileInfo(fileName)).ToList();
			// Returns null for an empty folder as well as for a missing one.
			return files.Count == 0 ? null : files;
		}

		private static ushort GetProbeDefinitionVersion(ParameterId parameterId)
		{
			switch (parameterId)
			{
				case ParameterId.Conductivity:
					return 23;
				case ParameterId.pH:
					return 21;
				case ParameterId.PtPt:
					return 13;
				case ParameterId.ORP:
				// ORP, Generic and ISE all get version 10; any other value, such as VpH, throws.
				case ParameterId.Generic:
					return 10;
				case ParameterId.ISE:
					return 10;
				default:
					throw new ArgumentOutOfRangeException("parameterId", "parameterId is out of range");
			}
		}

		private static ushort[] CreateProbeDefinitionArray(SimulatedDataHeader header)
		{
			if (header == null)
			{
				throw new ArgumentNullException("header", "header is null");
			}

			// Builds a format 3.0 definition with the header's probe name and the per-parameter
			// version. Forms and board types depend on the parameter.
			var newProbeDefinition = new ProbeDefinition
				{
					FormatVersionMajor = 3,
					FormatVersionMinor = 0,
					ProbeName = header.ProbeName,
					UseNewestVersion = true,
					ProbeDefinitionVersion = GetProbeDefinitionVersion(header.ParameterId)
				};

			var forms = new List<ProbeDefinitionForm>();
			switch (header.ParameterId)
			{
				case ParameterId.Conductivity:
					newProbeDefinition.BoardTypes = new List<ushort> { 2, 0, 0, 0 }; // only index 0 is relevant here
					forms.Add(new ProbeDefinitionForm { MaxResolution = 5, OverRange = 2, UnderRange = 0 }); // mSiemens
					forms.Add(new ProbeDefinitionForm { MaxResolution = 5, OverRange = 42, UnderRange = 0 }); // uSiemens
					forms.Add(
						new ProbeDefinitionForm { MaxResolution = 5, OverRange = 50000000, UnderRange = 0.5F }); // MOhm
					forms.Add(new ProbeDefinitionForm { MaxResolution = 5, OverRange = 50, UnderRange = 0 }); // Salinity
					break;
				case ParameterId.pH:
					newProbeDefinition.BoardTypes = new List<ushort> { 1, 0, 0, 0 }; // only index 0 is relevant here
					forms.Add(new ProbeDefinitionForm { MaxResolution = 3, OverRange = 14, UnderRange = 0 }); // pH
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1200, UnderRange = -1200 }); // mV
					break;
				case ParameterId.PtPt:
					newProbeDefinition.BoardTypes = new List<ushort> { 1, 0, 0, 0 }; // only index 0 is relevant here
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 200000.0F, UnderRange = -200000.0F }); // mOhm
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1500, UnderRange = -1500 }); // degrees
					break;
				case ParameterId.ORP:
				case ParameterId.Generic:
					newProbeDefinition.BoardTypes = new List<ushort> { 1, 0, 0, 0 }; // only index 0 is relevant here
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1200, UnderRange = -1200 }); // mV
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1500, UnderRange = -1500 }); // degrees
					break;
				case ParameterId.ISE:
					newProbeDefinition.BoardTypes = new List<ushort> { 1, 0, 0, 0 }; // only index 0 is relevant here
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1200, UnderRange = -1200 }); // mV
					forms.Add(new ProbeDefinitionForm { MaxResolution = 1, OverRange = 1500, UnderRange = -1500 }); // degrees
					break;
				default:
					throw new ArgumentOutOfRangeException("header", "header is out of range");
			}

			// One parameter with two measurements at locations 1 and 2: the main value and the
			// temperature. Their ranges and resolutions come from the CSV header.
			newProbeDefinition.Parameters = new List<ProbeDefinitionParameter>
				{
					new ProbeDefinitionParameter
						{
							Forms = forms,
							Measurements = new List<ProbeDefinitionMeasurement>
								{
									new ProbeDefinitionMeasurement
										{
											BoardLocation = 1, // only index 0 is relevant here
											MaxResolution = header.MeasurementResolution,
											MeasurementLocation = 1, // index 0
											OverRange = (float)header.MeasurementOverRange,
											UnderRange = (float)header.MeasurementUnderRange
										}, // Conductivity, pH, mOhm, mV
									new ProbeDefinitionMeasurement
										{
											BoardLocation = 1, // only index 0 is relevant here
											MaxResolution = header.TemperatureResolution,
											MeasurementLocation = 2, // index 1
											OverRange = (float)header.TemperatureOverRange,
											UnderRange = (float)header.TemperatureUnderRange
										} // Temperature
								},
							ParameterId = (ushort)header.ParameterId
						}
				};

			return newProbeDefinition.ToUshortArray();
		}

		private static ushort[] CreateSpecificProbeDefinitionArray(ParameterId parameterId)
		{
			switch (parameterId)
			{
				case ParameterId.Conductivity:
					return ConductivitySpecificProbeDefinition.CreateWithHardCodedValues().ToUshortArray();
				case ParameterId.pH:
					return pHSpecificProbeDefinition.CreateWithHardCodedValues().ToUshortArray();
				case ParameterId.PtPt:
					return PtPtSpecificProbeDefinition.CreateWithHardCodedValues().ToUshortArray();
				case ParameterId.ORP:
					return OrpSpecificProbeDefinition.CreateWithHardCodedValues().ToUshortArray();
				// ISE reuses the ORP specific definition; Generic has no case here and falls to
				// the default, which throws.
				case ParameterId.ISE:
					return OrpSpecificProbeDefinition.CreateWithHardCodedValues().ToUshortArray();
				default:
					throw new ArgumentOutOfRangeException("parameterId", "parameterId is out of range");
			}
		}

		private static ushort[] CreateCalibrationResultArray(ParameterId parameterId)
		{
			switch (parameterId)
			{
				case ParameterId.Conductivity:
					return ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues().ToUshortArray();
				case ParameterId.pH:
					return pHIntellicalCalibrationResult.CreateWithHardCodedValues().ToUshortArray();
				case ParameterId.PtPt:
					// When no written copy exists, reading file 22, 23 or 24 on a PtPt channel
					// raises NotSupportedException rather than returning null.
					throw new NotSupportedException("no calibration possible in PtPt");
				case ParameterId.ORP:
				// ReadEntireFile passes this null on as the read result.
				case ParameterId.Generic:
					return null;
				case ParameterId.ISE:
					return null;
				default:
					throw new ArgumentOutOfRangeException("parameterId", "parameterId is out of range");
			}
		}

		private static ushort[] CreateCalibrationHistoryArray(ParameterId parameterId)
		{
			switch (parameterId)
			{
				case ParameterId.Conductivity:
					// Builds a history that holds just the one hard-coded calibration.
					var conductivityHistory = new ConductivityCalibrationHistory();
					conductivityHistory.Add(ConductivityIntellicalCalibrationResult.CreateWithHardCodedValues());
					return conductivityHistory.ToUshortArray();
				case ParameterId.pH:
					var pHHistory = new pHCalibrationHistory();
					pHHistory.Add(pHIntellicalCalibrationResult.CreateWithHardCodedValues());
					return pHHistory.ToUshortArray();
				case ParameterId.ORP:
				case ParameterId.Generic:
					return null;
				case ParameterId.ISE:
					return null;
				case ParameterId.PtPt:
					throw new NotSupportedException("no calibration possible in PtPt");
				default:
					throw new ArgumentOutOfRangeException("parameterId", "parameterId is out of range");
			}
		}

		private static string GetSimulationPath()
		{
			// Windows CE devices look under the \Hard Disk root; elsewhere the folder sits under
			// the application path.
			return Path.Combine(SystemHelper.IsWinCEDevice ? "\\Hard Disk" : PathHelper.GetApplicationPath(), Folder);
		}
		#endregion

		#region IModbusMasterSerial Members

		public void Connect(string port)
		{
			// The port is ignored and the map follows the first data set's parameter. Connect does
			// not start the feed, so measurement words stay 0 until UseNextSimulationData is
			// called.
			this.InitRegisters(this._packOfSimulationData[0].Header.ParameterId);
			this.Connected = true;
		}

		/// <summary>
		/// Serial settings have no effect.
		/// </summary>
		public void Connect(
			ModbusSerialType type, string port, int baudrate, int databits, Parity parity, StopBits stopbits, Handshake handshake)
		{
			this.Connect(port);
		}

		public void Disconnect()
		{
			if (!this.Connected)
			{
				return;
			}

			// The thread is stopped before the flag drops; the register map is kept.
			this.StopSimulationThread();
			this.Connected = false;
		}

		public void UseNextSimulationData()
		{
			this.StopSimulationThread();	// This stops the on going loop (Sensor just reset?)
			this._currentSimulationDataIndex++;	// Go to the next set of data

			// Wraps around: with three sets the index runs -1, 0, 1, 2, 0.
			if (this._currentSimulationDataIndex >= this._packOfSimulationData.Count)
			{
				this._currentSimulationDataIndex = 0;
			}

			this.StartSimulationThread();
		}

		public bool Connected { get; private set; }

		/// <summary>
		/// Fixed at 50 ms; assigned values are discarded.
		/// </summary>
		public int Timeout
		{
			get
			{
				return 50; // ms
			}

			set
			{
				// nothing to do
			}
		}

		public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters)
		{
			// slave address is unused for serial connection

			if (!this.Connected)
			{
				return null;
			}

			// A zero count returns null, not an empty array.
			if (numberOfRegisters == 0)
			{
				return null;
			}

			var readValues = new ushort[numberOfRegisters];
			lock (this._registersLock)
			{
				for (var index = 0; index < numberOfRegisters; index++)
				{
					ushort value;
					// Addresses are summed as int, so start 65535 with count 2 looks up 65536
					// instead of wrapping, and fails. Any gap nulls the whole read: start 25,
					// count 4 on a non-PtPt channel misses 27.
					if (!this._registers.TryGetValue(startAddress + index, out value))
					{
						return null;
					}

					readValues[index] = value;
				}
			}

			return readValues;
		}

		public ushort[] ReadEntireFile(byte slaveAddress, ushort fileNumber, ushort numberOfRecordsInFile, ushort numberOfRecordsInOneRequest)
		{
			// one file simulation:
			if (!this.Connected)
			{
				return null;
			}

			var written = this._writtenFilesPath + "." + fileNumber;
			if (File.Exists(written))
			{
				var bytes = File.ReadAllBytes(written);
				// Bytes become words in machine byte order, the same order WriteEntireFile used.
				var records = new ushort[bytes.Length / 2];
				Buffer.BlockCopy(bytes, 0, records, 0, bytes.Length);
				return records;
			}

			switch (fileNumber)
			{
				case 21:
					return CreateProbeDefinitionArray(this._packOfSimulationData[0].Header); //0021
				case 25:
					return CreateSpecificProbeDefinitionArray(this._packOfSimulationData[0].Header.ParameterId); //0025
				// Files 22 and 23 both return the calibration result.
				case 22:
				case 23:
					return CreateCalibrationResultArray(this._packOfSimulationData[0].Header.ParameterId); //0022
				case 24:
					return CreateCalibrationHistoryArray(this._packOfSimulationData[0].Header.ParameterId); //0024
				default:
					return null;
			}
		}

		/// <summary>
		/// Always NoError, even after a read returned null.
		/// </summary>
		public ModbusError LastError
		{
			get
			{
				return ModbusError.NoError;
			}
		}

		public void WriteEntireFile(byte slaveAddress, ushort fileNumber, ushort[] records, ushort numberOfRecordsInOneRequest)
		{
			// the probe keeps the file (a legacy adapter its settings, a probe its calibration), also after a restart;
			// a legacy adapter reset (a VpH probe definition, then its calibration files) drops what it kept and keeps none of them:
			// it answers again as the adapter before its set-up
			if (fileNumber == 21)
			{
				// Only writes of file 21 change the flag: a VpH definition sets it and any other
				// definition clears it.
				this._legacyAdapterReset = records.ToProbeDefinition().Parameters[0].ParameterId == (ushort)ParameterId.VpH;
			}

			// While the flag is set, every file write deletes stored files 21–25 and stores
			// nothing, so later reads fall back to generated content.
			if (this._legacyAdapterReset)
			{
				for (var file = 21; file <= 25; file++)
				{
					File.Delete(this._writtenFilesPath + "." + file);
				}

				return;
			}

			// Stored as the raw word image, replacing any earlier copy; ReadEntireFile returns it
			// unchanged.
			var bytes = new byte[records.Length * 2];
			Buffer.BlockCopy(records, 0, bytes, 0, bytes.Length);
			File.WriteAllBytes(this._writtenFilesPath + "." + fileNumber, bytes);
		}

		/// <summary>
		/// Coil and register writes are accepted and discarded; the register map does not change.
		/// </summary>
		public void WriteMultipleCoils(byte slaveAddress, ushort startAddress, bool[] values)
		{
		}

		public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] values)
		{
		}

		public void WriteSingleCoil(byte slaveAddress, ushort startAddress, bool value)
		{
		}

		public void WriteSingleRegister(byte slaveAddress, ushort startAddress, ushort value)
		{
		}

		/// <summary>
		/// Unlike the writes above, these read kinds throw.
		/// </summary>
		public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfRegisters)
		{
			throw new NotSupportedException();
		}

		public ushort[] ReadWriteMultipleRegisters(byte slaveAddress, ushort readStartAddress, ushort readNumberOfRegisters, ushort writeStartAddress, ushort[] values)
		{
			throw new NotSupportedException();
		}

		public bool[] ReadCoils(byte slaveAdress, ushort startAddress, ushort numberOfRegisters)
		{
			throw new NotSupportedException();
		}

		public bool[] ReadDiscreteInputs(byte slaveAdress, ushort startAddress, ushort numberOfRegisters)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
