/*
 * Starts the instrument application and builds the dependency-injection container that creates its
 * views, presenters, services, repositories and hardware objects. Main reads a key held at
 * power-on to choose simulation mode and shows a splash screen. It configures the container,
 * upgrades the database and loads settings, then starts supervisors and, outside simulation, the
 * serial electrode detection, burette fill and PC server before running the first view. The
 * container's factory methods read the model files beside the executable and use the static
 * logger, so they must be resolved only after Main has fetched ILogger. An unhandled-exception
 * handler shows an error form and then exits the application.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Properties;
using Ninject;
using Ninject.Activation;
using Brightness = ElriLix.Geneva.Toutatis.WinCE.Hardware.Brightness; 
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Entry point static class.
    /// </summary>
    static class Program
    {
        #region Constants

        /// <summary>
        /// Read by both GetModelName and CreateModelParameters; only the first line of this file is
        /// used as the model name.
        /// </summary>
        private const string ModelFileName = "Model.txt";
        /// <summary>
        /// Cached model parameters; CreateModelParameters rebuilds this file from the model name
        /// when it is absent or unreadable.
        /// </summary>
        private const string ModelParametersFileName = "ModelParameters.xml";
        private const string SyringesDefinitionsFileName = "SyringesDefinitions.xml";
        private const string ClassName = "Program";
        /// <summary>
        /// Combined with the traces folder to give the path handed to the log file writer.
        /// </summary>
        private const string LogFilePrefix = "Trace";

        #endregion

        #region Fields

        /// <summary>
        /// Cache for GetCurrentSoftwareVersion; an empty value means the version string has not
        /// been built yet.
        /// </summary>
        private static string _applicationVersion = String.Empty;
        /// <summary>
        /// Assigned in Main from the container and read by the container factory methods and the
        /// exception handler, which falls back to Trace while it is still null.
        /// </summary>
        private static ILogger _logger;

        #endregion

        #region Static Methods

        /// <summary>
        /// Windows CE core library import; the returned short has its high bit set while the
        /// queried key is physically held down.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern short GetAsyncKeyState(int virtualKey);

        /// <summary>
        /// Application entry point.
        /// </summary>
        [MTAThread]
        static void Main()
        {

            // Sampled before anything else, so the key must be held while the application starts.
            var downArrow = GetAsyncKeyState(38);
            // Tests bit 15 of the key state: for example, 0x8000 (or any value with that bit set)
            // gives true, while 0x0001 gives false.
            var IsForSimulation = (downArrow & (1 << 15)) == (1 << 15);

            // The name lets this thread be told apart in traces from the supervisor and pool
            // threads started below.
            Thread.CurrentThread.Name = "UI";
            // Registered before any other work so that failures during startup also reach the
            // error form; it is removed again at the end of Main.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            Native.SetCursorPos(640, 480);

            // Get model name
            string modelName = GetModelName();

            // Start splash form as early as possible
            SplashForm splashForm = new SplashForm(GetCurrentSoftwareVersion(), modelName);
            splashForm.Show();
            // Pumps pending messages so the splash paints before the slow container and database
            // work blocks this thread.
            Application.DoEvents();

            Messenger.Reset();

            // The simulation flag selects fake model parameters and fake repositories inside the
            // container.
            IKernel kernel = ConfigureDependencyInjectionContainer(IsForSimulation);

            // After this assignment, the container factories that log through the static field can
            // be resolved.
            _logger = kernel.Get<ILogger>();
            _logger.Log(LoggerSeverity.Trace, "SYSTEM", "{0}.Main - Start Toutatis V{1} {2}", ClassName, _applicationVersion, "=======================================================>>");

            // Upgrade the database (created at first start) before anything reads it
            if (!kernel.Get<IDatabaseVersionManager>().UpdateDatabaseToLastVersion())
                MessageBox.Show("Database corrupted or database version unknown by the user software (may be too recent), impossible to use it, please contact service to import a valid database");

            // Load settings
            _logger.Log(LoggerSeverity.Trace, "Program.Main: initialize system settings", "SYSTEM");
            // The provider is a singleton, so SystemSettings resolved later through the container
            // reads the CurrentSettings that Load fills here.
            var settingsProvider = kernel.Get<ISystemSettingsProvider>();
            settingsProvider.Load();

            // Load syringe definitions
            _logger.Log(LoggerSeverity.Trace, "Program.Main: initialize syringe configuration", "SYSTEM");
            var syringeTestConfigurationProvider = kernel.Get<ISyringeTestConfigurationProvider>();
            syringeTestConfigurationProvider.Load();

			// Update system settings
            if (settingsProvider.CurrentSettings.SeverityLevelValidity >= DateTime.Now)
                _logger.MinimumLoggerSeverity = settingsProvider.CurrentSettings.SeverityLevel;

            // Set brightness
            _logger.Log(LoggerSeverity.Trace, "Program.Main: Set brightness", "SYSTEM");
            // Resolving the instrument is what first triggers CreateModelParameters and the
            // hardware bindings, via its dependencies.
            var instrument = kernel.Get<ToutatisInstrument>();
            // Re-applies the stored brightness level to the display hardware by writing back the
            // value just read.
            instrument.Brightness.SetBrightness(instrument.Brightness.GetBrightness());

            // Show main form
            _logger.Log(LoggerSeverity.Trace, "Program.Main: get first presenter.", "SYSTEM");
            var navigationManager = kernel.Get<NavigationManager>();
            // Returns the presenter whose view becomes the application's main form in
            // Application.Run below.
            var firstPresenter = navigationManager.Initialize(IsForSimulation);


            // Launch Supervisor thread
            _logger.Log(LoggerSeverity.Trace, "Program.Main: create and start supervisor thread.", "SYSTEM");
            // The supervisor receives the same singleton instances that the UI uses, so both work
            // on shared run context, instrument and settings.
            Supervisor.Launch(_logger, kernel.Get<RunContext>(), instrument, settingsProvider.CurrentSettings, navigationManager);

            // Stays null in simulation; the shutdown code guards Stop with the same flag.
            IExternalCommunicationManager toutatisServer = null;
            if (!IsForSimulation)
            {
                // Electrode detection runs on a pool thread so opening the serial ports does not
                // delay the main view.
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    _logger.Log(LoggerSeverity.Trace, "Program.Main: Background start of electrode management.", "SYSTEM");


                    // The order tags are set explicitly and do not follow list order: COM4 is
                    // marked first and COM3 second.
                    List<ComPort> portLocations = new List<ComPort>
                                                                   {
                                                                       new ComPort(ComOrder.Second, "COM3"),
                                                                       new ComPort(ComOrder.First, "COM4")
                                                                   };
                    List<string> portNames = new List<string>();
                    foreach (ComPort p in portLocations)
                    {
                        // The ports are added to the instrument's list inside the pool callback,
                        // so this can happen after the UI is already showing.
                        instrument.ComPorts.Add(p);
                        portNames.Add(p.Name);
                    }
                    var smartProbeConnector = kernel.Get<ISmartProbeConnector>();

                    // Only Modbus connection failures are caught and logged; any other exception
                    // escapes the pool thread and reaches UnhandledExceptionHandler.
                    try
                    {
                        smartProbeConnector.StartElectrodeDetection(portNames);
                    }
                    catch (ModbusConnectionException)
                    {
                        _logger.Log(LoggerSeverity.Error, "Main -> Exception when connecting to serial ports", "MODBUS");
                    }

                    return;
                });


                // Start purging the burette
                _logger.Log(LoggerSeverity.Trace, "Program.Main: start burette filling.", "SYSTEM");                
                // Filling is started on the UI thread before the maintenance schedule and server
                // are set up.
                instrument.Burette.Fill();

                // Load maintenance schedule
                _logger.Log(LoggerSeverity.Trace, "Program.Main: load maintenance schedule", "SYSTEM");
                var maintenanceScheduleProvider = kernel.Get<IMaintenanceScheduleProvider>();
                // Must run before MaintenanceSchedule is resolved, because that binding returns
                // the provider's CurrentMaintenanceSchedule at resolve time.
                maintenanceScheduleProvider.Load();

                // The device is only renamed while it still carries this generic name, so a name
                // set earlier is kept.
                if (RegistryHelper.GetDeviceName() == "WindowsCE")
                    SetDeviceDefaultName(kernel);

                toutatisServer = kernel.Get<IExternalCommunicationManager>();

                // Start server listening
                if ( !toutatisServer.StartListening() )
                {
                    _logger.Log(LoggerSeverity.Warning, "Impossible to start the server for PC communication", "NETWORK");
                }

                // Launch performance monitoring thread
                _logger.Log(LoggerSeverity.Trace, "Program.Main: create and start performance supervisor thread.", "SYSTEM");
                PerformanceSupervisor.Launch(_logger);
            }

            // The splash is removed only after all startup work, just before the main form is
            // shown.
            splashForm.Dispose();
            splashForm.Close();

            _logger.Log(LoggerSeverity.Trace, "Program.Main: Show main view.", "SYSTEM");
            // Blocks until the main form closes; everything after this line is shutdown.
            Application.Run((Form)firstPresenter.BaseView);

            // Exit
            _logger.Log(LoggerSeverity.Trace, "Program.Main: application terminated.", "SYSTEM");
            // Shutdown order: the navigation is terminated, electrode detection is stopped, and
            // the logger is closed; the server is stopped last, after the logger is already
            // closed.
            navigationManager.Terminate();
            kernel.Get<ISmartProbeConnector>().StopElectrodeDetection();
            _logger.Log(LoggerSeverity.Trace, "Application closed.", "SYSTEM");
            _logger.Close();

            if (!IsForSimulation)
                toutatisServer.Stop();

            // Unsubscribed so that exceptions raised while the process is tearing down are not
            // shown in the error form.
            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
        }

        /// <summary>
        /// Builds a registry device name from the model name and the last two groups of the
        /// hyphenated MAC string, for example model X with a MAC ending in -1A-2B becomes X-1A2B.
        /// </summary>
        private static void SetDeviceDefaultName(IKernel kernel)
        {
            // Get mother board information
            var motherBoardInformation = kernel.Get<IMotherBoardInformation>();

            string macAddress = String.Empty;

            string fullMacAddress = motherBoardInformation.MacAddress;

            // With fewer than two hyphens, macAddress stays empty and the resulting name ends in a
            // bare hyphen.
            int lastHyphenIndex = fullMacAddress.LastIndexOf('-');

            if (lastHyphenIndex != -1)
            {
                // Searching only the part before the last hyphen finds the second-to-last hyphen.
                int previousHyphenIndex = fullMacAddress.Substring(0, lastHyphenIndex).LastIndexOf('-');
                if (previousHyphenIndex != -1)
                    macAddress = fullMacAddress.Substring(previousHyphenIndex + 1, lastHyphenIndex - previousHyphenIndex - 1) +  fullMacAddress.Substring(lastHyphenIndex+1);
            }
            // Resolving the instrument here returns the existing singleton, whose model parameters
            // come from CreateModelParameters or from the fake parameters.
            string defaultName = string.Format("{0}-{1}", kernel.Get<ToutatisInstrument>().ModelParameters.ModelName, macAddress);
            
            RegistryHelper.SetDeviceName(defaultName);
        }

        /// <summary>
        /// Container factory for the singleton ILogger. If the trace file cannot be set up, it
        /// still returns a logger, but one without the file listener, after warning the user.
        /// </summary>
        private static ILogger CreateLogger(IContext context)
        {
            var logger = new BasicLogger();
            try
            {
                // A debugger lowers the threshold to Debug; otherwise the threshold is Trace,
                // until Main may override it from the settings.
                logger.MinimumLoggerSeverity = Debugger.IsAttached ? LoggerSeverity.Debug : LoggerSeverity.Trace;
                var fileWriter = new FlashWriter(Path.Combine(PathParameters.ToutatisTracesFolder, LogFilePrefix));
                // Wrapping the flash writer in a buffer means entries reach the file in batches,
                // not one by one.
                var bufferedListener = new BufferedTraceListener(fileWriter, 10);
                logger.Listeners.Add(bufferedListener);
            }
            catch (Exception exception)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "{1}: {0}", exception.Message, exception.GetType().Name);
                MessageBox.Show(message, "Logger configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return logger;
        }

        /// <summary>
        /// Runs before the container exists, so it cannot log and reports failures only by a
        /// message box.
        /// </summary>
        private static string GetModelName()
        {
            string modelName;
            string modelPath = Path.Combine(PathHelper.GetApplicationPath(), ModelFileName);
            try
            {
                using (var streamReader = new StreamReader(modelPath))
                    modelName = streamReader.ReadLine();
            }
            catch (Exception exception)
            {
                // On any read error the localized unknown-model text is used, and startup
                // continues.
                modelName = Resources.UnknownModel;
                MessageBox.Show(String.Format("{0}: {1}", exception.GetType().Name, exception.Message), "Unkmown model name", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            return modelName;
        }

        /// <summary>
        /// Tries three sources in order: the XML parameters file, a model name read from Model.txt
        /// (which also rewrites the XML file), and finally null with an error message. It logs
        /// through the static logger, so it must be resolved after Main has assigned it.
        /// </summary>
        private static IModelParameters CreateModelParameters(IContext context)
        {
            ModelParameters parameters = null;
            string xmlPath = Path.Combine(PathHelper.GetApplicationPath(), ModelParametersFileName);
            // A missing file and a file that CreateFromXmlFile returns null for both fall through
            // to the model-name path.
            if (File.Exists(xmlPath))
                // Load model parameters from XML
                parameters = ModelParameters.CreateFromXmlFile(xmlPath);

            // check the data
            if (parameters != null)
                return parameters;

            _logger.Log(LoggerSeverity.Trace, String.Format("{0}.CreateModelParameters: File '{1}' is absent or corrupted, going to create a new one", ClassName, xmlPath), "SYSTEM");
            // Infer from model name
            string modelPath = Path.Combine(PathHelper.GetApplicationPath(), ModelFileName);

            try
            {
                using (var streamReader = new StreamReader(modelPath))
                {
                    string modelName = streamReader.ReadLine();

                    // The parameters are built from the first line of Model.txt, the same source
                    // that GetModelName reads for the splash.
                    parameters = ModelParameters.CreateFromModel(modelName);
                    // Save it to  ModelParameters.xml
                    if (!parameters.SaveToXmlFile(xmlPath))
                        _logger.Log(LoggerSeverity.Error, String.Format("{0}.CreateModelParameters: Error while saving '{1}'", ClassName, xmlPath), "SYSTEM");
                    // Points the parameters at the XML path even when saving failed.
                    parameters.OriginalFilePath = xmlPath;
                }
            }
            catch (Exception)
            {
                // Any failure while reading the model file or building the parameters discards
                // partial results, so only the error path below remains.
                parameters = null;
            }

            // check the data
            if (parameters != null)
                return parameters;

            _logger.Log(LoggerSeverity.Error, String.Format("{0}.CreateModelParameters: {1}", ClassName, "No valid model parameters found. Impossible launch the software."), "SYSTEM");
            MessageBox.Show("No valid model parameters found. Impossible launch the software.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return null;
        }

        /// <summary>
        /// Builds one Syringe per syringe parameter entry, each with its own IElectrovalve; because
        /// that binding has no scope, every syringe gets a separate valve instance.
        /// </summary>
        private static Burette CreateBurette(IContext context)
        {
            var parameters = context.Kernel.Get<IModelParameters>();
            IList<Syringe> syringes = new List<Syringe>();
            foreach (SyringeParameters syringeParameters in parameters.SyringesParameters)
            {
                var syringe = new Syringe(syringeParameters, context.Kernel.Get<IElectrovalve>());
                syringes.Add(syringe);
            }
            // The syringe list is wrapped read-only, so the burette's set of syringes is fixed
            // once it is created.
            return new Burette(context.Kernel.Get<ILogger>(),  parameters.BuretteParameters, new ReadOnlyCollection<Syringe>(syringes), context.Kernel.Get<IStepperMotor>());
        }

        private static IPumpsContainer CreatePumps(IContext context)
        {
            var parameters = context.Kernel.Get<IModelParameters>();
            // Off a Windows CE device a fake container is returned, so the pump hardware is
            // touched only on the instrument.
            if (!SystemHelper.IsWinCEDevice)
            {
                return new FakePumpsContainer();
            }

            return new PumpsContainer(parameters.PumpsParameters, _logger);
        }

        /// <summary>
        /// Prefers the XML definitions beside the executable and falls back to built-in values when
        /// the file is missing or yields null; the chosen source is logged through the static
        /// logger.
        /// </summary>
        private static ISyringesDefinitions CreateSyringesDefinitions(IContext context)
        {
            ISyringesDefinitions syringesDefinitions = null;
            string xmlPath = Path.Combine(PathHelper.GetApplicationPath(), SyringesDefinitionsFileName);
            if (File.Exists(xmlPath))
                syringesDefinitions = SyringesDefinitions.CreateFromFile(xmlPath);

            if (syringesDefinitions == null)
            {
                syringesDefinitions = SyringesDefinitions.CreateFromHardCodedValues();
                _logger.Log(LoggerSeverity.Trace, String.Format("{0}.CreateSyringesDefinitions: No valid definitions found in '{1}': Uses hard coded syringes definitions.", ClassName, xmlPath), "SYSTEM");
            }
            else
                _logger.Log(LoggerSeverity.Trace, String.Format("{0}.CreateSyringesDefinitions: Uses syringes definitions from xml file '{1}'.", ClassName, xmlPath), "SYSTEM");

            return syringesDefinitions;
        }

        /// <summary>
        /// Despite its name, the flag is Main's simulation flag: it swaps model parameters and
        /// repositories for fakes, and it also forces the real hardware drivers even off a Windows
        /// CE device.
        /// </summary>
        private static IKernel ConfigureDependencyInjectionContainer(bool service)
        {
            // Configure dependency injection
            var kernel = new StandardKernel(new BusinessProcessesModule());
            // Only the main view is a singleton; the other views have no scope, so each resolve
            // creates a new form.
            kernel.Bind<IMainView>().To<MainView>().InSingletonScope();
            kernel.Bind<ISettingsView>().To<SettingsView>();
            kernel.Bind<IInformationView>().To<InformationView>();
            kernel.Bind<ISystemDateTimeView>().To<DateTimeView>();
            kernel.Bind<ISystemAutoShutoffView>().To<AutoShutoffView>();
            kernel.Bind<ISystemBrightness>().To<BrightnessView>();
            kernel.Bind<IApplicationEditorView>().To<ApplicationEditorView>();
            kernel.Bind<ILiveMeasureView>().To<LiveMeasureView>();            
            kernel.Bind<ISelectLanguageView>().To<SelectLanguageView>();
            kernel.Bind<IMaintenanceView>().To<MaintenanceView>();
            kernel.Bind<IManualPumpActivationView>().To<ManualPumpActivationView>();
            kernel.Bind<ISyringeManualActivationView>().To<SyringeManualActivationView>();
            kernel.Bind<IStirringManualActivationView>().To<StirringManualActivationView>();
            kernel.Bind<IPurgeView>().To<PurgeView>();
            kernel.Bind<ICleanElectrodeView>().To<CleanElectrodeView>();
            // Maintenance schedule
            kernel.Bind<IMaintenanceScheduleProvider>().To<XmlMaintenanceScheduleProvider>().InSingletonScope();
            // Not cached; each resolve returns the provider's current schedule, so it reflects the
            // most recent Load.
            kernel.Bind<MaintenanceSchedule>().ToMethod((context) => context.Kernel.Get<IMaintenanceScheduleProvider>().CurrentMaintenanceSchedule);
            kernel.Bind<IMaintananceTasksEditorView>().To<MaintenanceTasksEditorView>();
            kernel.Bind<ISyringeManagementView>().To<SyringeManagementView>();
            // Syringe test mode
            kernel.Bind<IBalanceView>().To<BalanceView>();
            kernel.Bind<ISyringeTestStartView>().To<SyringeTestStartView>();
            kernel.Bind<IConfigureSyringeTestParametersView>().To<ConfigureSyringeTestParametersView>();
            kernel.Bind<IRunSyringeTestView>().To<RunSyringeTestView>();
            kernel.Bind<ISyringeTestResultView>().To<SyringeTestResultView>();
            kernel.Bind<ISyringeTestResultsView>().To<SyringeTestResultsGridViewResultsView>();
            kernel.Bind<ISyringeTestLicense>().To<LicenseView>();
            // Ruby run
            kernel.Bind<ILaunchView>().To<LaunchView>();
            kernel.Bind<IRunStartView>().To<RunStartView>();
            kernel.Bind<IRunTitrationView>().To<RunTitrationView>();
            kernel.Bind<IRunApplicationResultView>().To<RunApplicationResultView>();
            kernel.Bind<IRunActionView>().To<RunActionView>();
            kernel.Bind<IRunInputValueView>().To<RunInputValueView>();
            kernel.Bind<IMaintenanceInputValueView>().To<MaintenanceInputValueView>();
            kernel.Bind<IRunSampleInjectionView>().To<RunSampleInjectionView>();
            kernel.Bind<IRunMeasurementView>().To<RunMeasurementView>();
            kernel.Bind<IRunSampleBatchPreparationView>().To<RunSampleBatchPreparationView>();
            // Ruby calibration
            kernel.Bind<ICalibrationSolutionInformationView>().To<CalibrationSolutionInformationView>();
            kernel.Bind<ICalibrationSolutionResultView>().To<CalibrationSolutionResultView>();
            kernel.Bind<ICalibrationResultView>().To<CalibrationResultView>();
            kernel.Bind<ICalibrationWarningView>().To<CalibrationWarningView>();
            kernel.Bind<ICalibrationMeasurementView>().To<CalibrationMeasurementView>();
            kernel.Bind<ICalibrationStartView>().To<CalibrationStartView>();
            // Cell
            kernel.Bind<ICellManagementView>().To<CellManagementView>();
            kernel.Bind<ICellConditioningView>().To<CellConditioningView>();
            // Data log
            kernel.Bind<IDataLogFilterView>().To<DataLogFilterView>();
            kernel.Bind<IDataLogResultsView>().To<DataLogResultsView>();
            kernel.Bind<IDataLogElectrodeCalibrationsView>().To<DataLogElectrodeCalibrationsView>();
            
            // Service
            kernel.Bind<IServiceMainView>().To<ServiceMainView>();
            // Common for Ruby
            kernel.Bind<IErrorView>().To<ErrorView>();
            kernel.Bind<IAlphaInputView>().To<AlphaInputView>();
            kernel.Bind<INumericalInputView>().To<NumericalInputView>();
            kernel.Bind<IPasswordInputView>().To<PasswordInputView>();
            kernel.Bind<IListBoxSelectionView>().To<ListBoxSelectionView>();
            // Both interfaces map to the same class, but as separate transient instances.
            kernel.Bind<ISelectionView>().To<ListBoxSelectionView>();
            kernel.Bind<ICheckBoxSelectionView>().To<CheckBoxSelectionView>();

            // Presenters
            kernel.Bind<MainPresenter>().ToSelf().InSingletonScope();
            // These presenters are singletons whose Persistant property is set to true when the
            // container creates them.
            kernel.Bind<SettingsPresenter>().ToSelf().InSingletonScope().WithPropertyValue("Persistant", true);
            kernel.Bind<MaintenancePresenter>().ToSelf().InSingletonScope().WithPropertyValue("Persistant", true);
            kernel.Bind<PresenterContext>().ToSelf().InSingletonScope();
            kernel.Bind<RunStartPresenter>().ToSelf().InSingletonScope().WithPropertyValue("Persistant", true);

            // Ruby
            kernel.Bind<RunContext>().To<RunContext>().InSingletonScope();
            kernel.Bind<AnalysisStateObserver>().ToSelf().InSingletonScope();
            // Both interfaces resolve through the singleton observer, so navigation and
            // analysis-state notifications reach the same instance.
            kernel.Bind<IViewNavigator>().ToMethod((context) => context.Kernel.Get<AnalysisStateObserver>());
            kernel.Bind<IAnalysisStateListener>().ToMethod((context) => context.Kernel.Get<AnalysisStateObserver>());

            kernel.Bind<IServiceFactory>().To<ServiceFactory>().InSingletonScope();
            kernel.Bind<IPresenterFactory>().To<PresenterFactory>().InSingletonScope();
            kernel.Bind<ApplicationEditorContext>().ToSelf().InSingletonScope();
            kernel.Bind<SyringeConfigurationEditorContext>().ToSelf().InSingletonScope();
            kernel.Bind<MaintenanceTaskEditorContext>().ToSelf().InSingletonScope();

            // Parameters
            kernel.Bind<ILogger>().ToMethod(CreateLogger).InSingletonScope();
            kernel.Bind<ISystemSettingsProvider>().To<XmlSystemSettingsProvider>().InSingletonScope();
            kernel.Bind<ISyringeTestConfigurationProvider>().To<SyringeTestConfigurationProvider>().InSingletonScope();
            // Like the settings binding below, this reads the provider's CurrentSettings on every
            // resolve instead of keeping a copy.
            kernel.Bind<SyringeTestConfiguration>().ToMethod((context)=> context.Kernel.Get<ISyringeTestConfigurationProvider>().CurrentSettings);
            kernel.Bind<SystemSettings>().ToMethod((context) => context.Kernel.Get<ISystemSettingsProvider>().CurrentSettings);
            string soundsRoot = Path.Combine(PathHelper.GetApplicationPath(), @"Sounds\");
            // The sounds folder path ends in a separator so the player receives a folder path, not
            // a file path.
            kernel.Bind<ISoundsPlayer>().To<SoundsPlayer>().InSingletonScope().WithConstructorArgument("path", soundsRoot);

            //toutatis other services
            kernel.Bind<IMotherBoardInformation>().To<MotherBoardInformation>().InSingletonScope();
            kernel.Bind<CommonServicesProvider>().To<CommonServicesProvider>().InSingletonScope();
            // The probe connector comes from the common services provider singleton; Main resolves
            // it separately for startup and shutdown.
            kernel.Bind<ISmartProbeConnector>().ToMethod((context) => context.Kernel.Get<CommonServicesProvider>().GetSmartProbeConnector());
            kernel.Bind<IApplicationImportManager>().To<ApplicationImportManager>().InSingletonScope();
            kernel.Bind<IApplicationExportManager>().To<ApplicationExportManager>().InSingletonScope();
            kernel.Bind<ISyringesDefinitions>().ToMethod(CreateSyringesDefinitions).InSingletonScope();
            kernel.Bind<NumericInput<double>>().ToSelf().InSingletonScope();

            kernel.Bind<IRawDataFile>().To<RawDataFile>().InSingletonScope().WithConstructorArgument("rootFolder", PathParameters.HardDiskRawDataFolder); ;

            kernel.Bind<IRemoteDebugger>().To<COMGraphRemoteDebugger>().InSingletonScope();
            kernel.Bind<IRemoteDebuggerWriter>().To<COMGraphWriter>().InSingletonScope();
            // The remote debugger port and the balance port are both configured with the same
            // serial port name.
            kernel.Bind<IRemoteDebuggerPort>().To<ComGraphSerialPort>().InSingletonScope().WithConstructorArgument("portName", "COM5");
            kernel.Bind<IBalanceSerialPort>().To<BalanceSerialPort>().InSingletonScope().WithConstructorArgument("portName", "COM5");
            kernel.Bind<ISharedSerialPort>().ToMethod((context) => context.Kernel.Get<IRemoteDebuggerPort>() as ISharedSerialPort);
            kernel.Bind<ISharedSerialPort>().ToMethod((context) => context.Kernel.Get<IBalanceSerialPort>() as ISharedSerialPort);
            kernel.Bind<IWeightProvider>().To<WeightProvider>().InSingletonScope();

            kernel.Bind<IResultsExportManager>().To<ResultsExportManager>().InSingletonScope();
            kernel.Bind<IResultsSerializer>().To<ResultsSerializer>().InSingletonScope();
            kernel.Bind<LegacyDataArguments>().ToSelf().InSingletonScope();
            kernel.Bind<CleaningElectrodeData>().ToSelf().InSingletonScope();

            kernel.Bind<ToutatisPrinter>().ToSelf().InSingletonScope();

            // In simulation the fake model parameters skip the Model.txt and XML lookup in
            // CreateModelParameters.
            if (service)
                kernel.Bind<IModelParameters>().To<FakeModelParameters>().InSingletonScope();
            else
                kernel.Bind<IModelParameters>().ToMethod(CreateModelParameters).InSingletonScope();

            // The version string is computed once and then cached, so the instrument and the
            // splash show the same text.
            kernel.Bind<ToutatisInstrument>().ToSelf().InSingletonScope().WithConstructorArgument("softwareVersion", GetCurrentSoftwareVersion());
            kernel.Bind<IExternalCommunicationManager>().To<ExternalCommunicationManager>().InSingletonScope();

            // Repositories
            kernel.Bind<IDatabaseVersionManager>().To<DatabaseVersionManager>().InSingletonScope();          

            if (service)
            {
                // The fake repositories have no scope, so each consumer gets its own instance.
                kernel.Bind<IApplicationsRepository>().To<FakeApplicationsRepository>();
                kernel.Bind<IUsersRepository>().To<FakeUsersRepository>();
                kernel.Bind<IResultsRepository>().To<FakeResultsRepository>();
                kernel.Bind<IResultsSavingFullIndicator>().To<FakeResultsSavingFullIndicator>();
                kernel.Bind<ISyringeVerificationResultsRepository>().To<FakeSyringeResultsRepository>();
            }
            else
            {
                kernel.Bind<ApplicationsSqlDataAccess>().ToSelf().InSingletonScope();
                kernel.Bind<UsersSqlDataAccess>().ToSelf().InSingletonScope();
                kernel.Bind<ResultsSqlDataAccess>().ToSelf().InSingletonScope();
                kernel.Bind<SyringeResultsSqlDataAccess>().ToSelf().InSingletonScope();
                kernel.Bind<IResultsSavingFullIndicator>().To<DatabaseFullIndicator>().InSingletonScope();

                // Each cache wraps the singleton SQL access object, which is resolved from the
                // container when the cache is constructed and passed in as its repository
                // argument.
                kernel.Bind<IApplicationsRepository>().To<ApplicationsCacheAccess>().InSingletonScope().WithConstructorArgument("repository", context => context.Kernel.Get<ApplicationsSqlDataAccess>());
                kernel.Bind<IUsersRepository>().To<UsersCacheAccess>().InSingletonScope().WithConstructorArgument("repository", context => context.Kernel.Get<UsersSqlDataAccess>());
                kernel.Bind<IResultsRepository>().To<ResultsCacheAccess>().InSingletonScope().WithConstructorArgument("repository", context => context.Kernel.Get<ResultsSqlDataAccess>());
                kernel.Bind<ISyringeVerificationResultsRepository>().To<SyringeResultsCacheAccess>().InSingletonScope().WithConstructorArgument("repository", context => context.Kernel.Get<SyringeResultsSqlDataAccess>());
            }

            // Hardware device drivers
            if (SystemHelper.IsWinCEDevice || service)
            {
                kernel.Bind<IStepperMotorSt6470Driver>().To<StepperMotorSt6470Driver>().InSingletonScope();
                kernel.Bind<IElectrovalveDriver>().To<ElectrovalveDriver>().InSingletonScope();
                kernel.Bind<IStirrerDriver>().To<StirrerDriver>().InSingletonScope();
                kernel.Bind<IStepperMotor>().To<StepperMotorSt6470>().InSingletonScope();
                kernel.Bind<IBrightness>().To<Brightness>().InSingletonScope();
            }
            else
            {
                kernel.Bind<IStepperMotorSt6470Driver>().To<FakeStepperMotorSt6470Driver>().InSingletonScope();
                kernel.Bind<IElectrovalveDriver>().To<FakeElectrovalveDriver>();
                kernel.Bind<IStirrerDriver>().To<FakeStirrerDriver>().InSingletonScope();
                kernel.Bind<IStepperMotor>().To<FakeStepperMotoSt6470>().InSingletonScope();
                kernel.Bind<IBrightness>().To<FakeBrightness>().InSingletonScope();
            }
            // Hardware Objects
            kernel.Bind<IElectrovalve>().To<Electrovalve>();
            kernel.Bind<IStirrer>().To<Stirrer>().InSingletonScope();
            // The burette and pumps are built by the factories above, which pull the model
            // parameters from the container.
            kernel.Bind<IBurette>().ToMethod(CreateBurette).InSingletonScope();
            kernel.Bind<IPumpsContainer>().ToMethod(CreatePumps).InSingletonScope();
            kernel.Bind<IApplicationSorter>().To<ApplicationSorter>().InSingletonScope();

            return kernel;
        }

        /// <summary>
        /// Last chance to catch unhandled exceptions.
        /// This method displays a window containing exception information and allows the user to either exit or continue on his own risk.
        /// </summary>
        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            // Pumps pending messages once before the blocking error handling starts.
            Application.DoEvents();

            // Unsubscribe to event not to mix errors
            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            try
            {
                // The cast assumes the thrown object is an Exception.
                var exception = (Exception)args.ExceptionObject;

                string message = String.Format(CultureInfo.InvariantCulture,
                                               "UnhandledException: sender={0}, message={1}, stack trace={2}, IsTerminating={3}",
                                               sender, exception.Message, exception.StackTrace, args.IsTerminating);

                // The logger is null if the failure happens before Main resolved it; in that case
                // the message goes to Trace instead.
                if (_logger != null)
                {
                    _logger.Log(LoggerSeverity.Error, message, "SYSTEM");
                    // The logger is closed immediately, so the log is flushed even if the process
                    // ends while the form is open.
                    _logger.Close();
                }
                else
                {
                    Trace.WriteLine(message, "UnhandledException: " + args.ExceptionObject);
                }

                var error = new ErrorForm(false);

                error.Info = exception.Message + exception.StackTrace;
                error.TopMost = true;

                error.Show();
                error.Focus();
                // Polls every 100 ms until the error form sets ExitForm; then the finally block
                // exits the application.
                while (!error.ExitForm)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                // Exit application on close or Abort
                Application.Exit();
            }
        }

        /// <summary>
        /// Builds the version text once and caches it; for example, 2.5.0 gives "2.05" and 2.5.7
        /// gives "2.05.7". The revision number is never shown.
        /// </summary>
        private static string GetCurrentSoftwareVersion()
        {
            if (!String.IsNullOrEmpty(_applicationVersion))
                return _applicationVersion;
            
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            // The build part is appended only when it is non-zero, and the minor number is always
            // padded to two digits.
            _applicationVersion = String.Format(CultureInfo.InvariantCulture, "{0}.{1:00}" + (v.Build != 0 ? ".{2}" : ""), v.Major, v.Minor, v.Build);
            return _applicationVersion;
        }

        #endregion
    }
}
