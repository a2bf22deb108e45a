/*
 * Holds the fields, constructor, start entry point and diagnostic name of the electrode
 * calibration sequencer, whose steps run in AnalysisProcess. The constructor takes the stirrer and
 * printer from the instrument, keeps the probe connector and numeric input, and creates the
 * CalibrationData object that every run reuses. StartCalibration clears the run's solution, marks
 * a new analysis in the raw data file and starts the run thread. It sets the instrument's current
 * process only when the thread start reports success.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System.Diagnostics;
    using System.Globalization;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.WinCE.Tools;
    using MeasurementResult = ElriLix.Geneva.Toutatis.WinCE.Data.MeasurementResult;
    using ToutatisResult = ElriLix.Geneva.Toutatis.WinCE.Data.ToutatisResult;
    using ElriLix.Geneva.Toutatis.Printer;

    /// <summary>
    ///   Performs electrode calibration
    /// </summary>
    public partial class ElectrodeCalibrationSequencer : AnalysisSequencer
    {
        #region Fields

        /// <summary>
        /// Used to count connected probes, to resolve the calibrable ones and to build
        /// not-connected messages.
        /// </summary>
        private readonly ISmartProbeConnector _probeConnector;

        private readonly IStirrer _stirrer;

        /// <summary>
        /// Chosen during electrode selection, reset in Ready and read by ToString, so log lines
        /// name the probe once it is chosen.
        /// </summary>
        private CalibrableSmartProbeData _selectedSmartProbeData;
        // Analysis 
        private readonly NumericInput<double> _numericInput;
        /// <summary>
        /// Prints the calibration result on both the validation path and the confirmed rejection
        /// path.
        /// </summary>
        private readonly ToutatisPrinter _printer;
        #endregion

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="ElectrodeCalibrationSequencer" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="viewNavigator">The view navigator.</param>
        /// <param name="runContext">The run context.</param>
        /// <param name="instrument">The instrument.</param>
        /// <param name="settingsProvider">The settings provider.</param>
        /// <param name="remoteDebugger">The Debugger</param>
        /// <param name="probeConnector">The probe connector</param>
        /// <param name="numericInput">The numeric input.</param>
        /// <param name="balanceSerial">The balance serial.</param>
        public ElectrodeCalibrationSequencer(ILogger logger,
                                            IViewNavigator viewNavigator,
                                            RunContext runContext,
                                            ISmartProbeConnector probeConnector,
                                            ToutatisInstrument instrument,
                                            NumericInput<double> numericInput,
                                            IRemoteDebugger remoteDebugger,
                                            ISystemSettingsProvider settingsProvider,
                                            IBalanceSerialPort balanceSerial)
            : base(logger, viewNavigator, runContext, instrument, settingsProvider, remoteDebugger, balanceSerial)
        {
            _stirrer = instrument.Stirrer;
            _printer = instrument.Printer;
            _probeConnector = probeConnector;
            // Created once per sequencer. Ready only resets its recognized-solution count, and its
            // other members are overwritten during each run.
            CalibrationData = new ElectrodeCalibrationData();
            _numericInput = numericInput;
        }

        #endregion

        #region Start

        /// <summary>
        ///   Starts the calibration.
        /// </summary>
        public bool StartCalibration()
        {
            RunContext.Solution = null;
            // Start raw data file CE
            Instrument.RawDataFile.Write("RawDataCmd-NewAnalysis");
            // The result of StartRunThread is returned as is; CurrentProcess is set to
            // ElectrodeCalibration only when it is true.
            var result = StartRunThread();
            if (result)
            {
                Instrument.CurrentProcess = ToutatisProcess.ElectrodeCalibration;
            }

            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the calibration data.
        /// </summary>
        /// <value> The calibration data. </value>
        public ElectrodeCalibrationData CalibrationData { get; private set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Every log line formats this object as {0}, producing for example the base text
            // followed by [probe name], or [no sel. probe] before an electrode is chosen; the
            // invariant culture keeps the format the same on every locale.
            var probeName = _selectedSmartProbeData != null && _selectedSmartProbeData.CalibrableSmartProbe != null ? _selectedSmartProbeData.CalibrableSmartProbe.Name : "no sel. probe";
            return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", base.ToString(), probeName);
        }
        #endregion
    }
}
