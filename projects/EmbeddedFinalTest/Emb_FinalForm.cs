/*
 * Runs the whole factory inspection as one blocking sequence on the UI thread, started by a
 * one-shot timer once the form has loaded. It waits for the installation folder, loads the test
 * parameters or builds service-mode defaults, fixes the clock date and builds one worker per
 * parameter entry. It then runs the workers, writes the results, copies them to the removable
 * folder and shows them. The operator may rerun tests, and each new result replaces the earlier
 * one with the same test name. Unless debug or service mode applies, it then sets the boot
 * registry value, deletes the parameter file and restarts the device.
 */
namespace Embedded_FinalTest
{
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    public class Emb_FinalForm : Form
    {

        /// <summary>
        /// Created once with the form and handed to every burette worker, so the first run and all
        /// reruns share the same sampler object.
        /// </summary>
        private SamplerSerial _sampler = new SamplerSerial();

        /// <summary>
        /// Shared with every burette worker in the same way as the sampler.
        /// </summary>
        private BalanceSerial _balance = new BalanceSerial();
        #region World's main
        public const string ApplicationFolder = @"\IFLASH\Toutatis";
        private const string ExeName = "Toutatis.exe";
        private const string ExplorerFolder = @"\Windows\Explorer.exe";

        /// <summary>
        /// Polled at start-up for up to WaitForUsbPlugDelay seconds; in normal mode the parameter
        /// file is deleted from this folder before the restart.
        /// </summary>
        public static readonly string InstallationFolder = PathHelper.DevicePath(@"\Hard Disk\GARLAVIA\SOFT");         /// Warning : not the same between cold WinCE and real usage

        /// <summary>
        /// Target root for the results copy; CopyTestResult does not return until this folder
        /// exists.
        /// </summary>
        private static readonly string USBFolder = PathHelper.DevicePath(@"\Hard Disk");                     /// Warning : not the same between cold WinCE and real usage
        private const string BootRegistryPath = @"init";
        /// <summary>
        /// Name of the string value under the BootRegistryPath subkey of HKEY_LOCAL_MACHINE that
        /// UpdateInitRegistry writes with an executable path.
        /// </summary>
        private const string FinalTestRegistryAttribute = "Launch60";

        public const string ToutatisTestParametersFileName = "ToutatisTestParameters.xml";

        /// <summary>
        /// Used twice: as a relative source path in the working directory and as the file name
        /// inside USBFolder.
        /// </summary>
        public const string ToutatisTestResultsFileName = "ToutatisTestResults.xml";

        public const string ModelFileName = "Model.txt";

        /// <summary>
        /// Converted to milliseconds by the wait loop: 30 s gives a 30000 ms limit against the
        /// Environment.TickCount difference.
        /// </summary>
        private const int WaitForUsbPlugDelay = 30; // in seconds

        #endregion

        #region Form component declaration
        private IContainer components;
        private Label lblMainText;
        private LinkLabel lklClose;
        private System.Windows.Forms.Timer timerInit;
        private Label label1;
        #endregion

        /// <summary>
        /// Created lazily by GetMeasureProvider and then reused, so automatic and burette workers
        /// (including reruns) share one connector; its detection is stopped when the form closes.
        /// </summary>
        private ISmartProbeConnector _connectionManager;

        public Emb_FinalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The load handler only arms the timer, so the test sequence begins on the first tick
        /// about one second later, after the form has been shown.
        /// </summary>
        private void Emb_FinalForm_Load(object sender, EventArgs e)
        {
            timerInit.Enabled = true;
        }

        private void timerInit_Tick(object sender, EventArgs e)
        {
            // Disabled before the long run because the modal dialogs inside LaunchTests pump
            // messages; a still-enabled timer would tick again and start a second, nested test
            // sequence.
            timerInit.Enabled = false;
            LaunchTests();
        }

        private void LaunchTests()
        {
            BasicLogger logger = new BasicLogger();
            List<TestWorker> workers = new List<TestWorker>();
            ToutatisTestResults results = new ToutatisTestResults();
            int startingTimeInMs = Environment.TickCount;

            // Busy-polls until the folder appears or 30 s pass; hitting the limit does not stop
            // the run, which continues either way.
            while (Environment.TickCount - startingTimeInMs < WaitForUsbPlugDelay * 1000)
            {
                if (Directory.Exists(InstallationFolder))
                    break;
            }

            ToutatisTestParameters testParametersFile = ToutatisTestParametersFactory.GetToutatisTestParameters();
            // A null result leads to the built-in defaults, which set ServiceMode, so the label
            // prompt is skipped and the run ends by closing the form rather than restarting.
            if(testParametersFile == null)
            {
                InformationForm info = new InformationForm(Properties.Resources.InfoNoFileDetected);
                info.ShowDialog();
                testParametersFile = GenerateDefaultSettings();
            }

            if (!testParametersFile.ServiceMode)
            {
                InformationForm label = new InformationForm(Properties.Resources.InfoLabelPresent);
                label.ShowDialog();
            }

            results.InspectorName = testParametersFile.InspectorName;
            results.SerialNumber = testParametersFile.SerialNumber;
            results.Model = testParametersFile.Model;

            DateTime now = DateTime.Now;
            // Only a date mismatch changes the clock; a wrong time on the right day is kept. The
            // parameter value is converted to UTC before it is passed to SetSystemTime.
            if (now.Date != testParametersFile.DateTime.Date)
            {
                now = testParametersFile.DateTime.ToUniversalTime();
                Native.SetSystemTime(now);
            }

            try
            {
                // Building the workers can block: each automatic or burette entry may wait up to
                // 10 s in GetMeasureProvider for electrodes, hence the wait cursor.
                Cursor.Current = Cursors.WaitCursor;
                foreach (TestParameters par in testParametersFile.Parameters)
                {
                    CreateWorkerList(par, workers, logger, testParametersFile.ServiceMode);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Tests run strictly in parameter-file order, and results are appended in that same
            // order.
            foreach (TestWorker tw in workers)
            {
                tw.ExecuteTest();
                results.TestResults.Add(tw.testResults);
            }

            // Results are saved after every pass and then copied. CopyTestResult may keep showing
            // a dialog until the removable folder exists.
            TestResultsXmlWriter.WriteTestResults(results);

            CopyTestResult();

            TestResultsForm formResults = new TestResultsForm(testParametersFile, results.TestResults);
            formResults.ShowDialog();
            bool relaunchFailedTests = formResults.relaunchTest;
            bool debugMode = formResults.debugModeTest;

            // Repeats for as long as the results form asks for another rerun; each pass rebuilds
            // only the flagged workers, saves and copies again, and shows the form anew.
            while (relaunchFailedTests)
            {
                workers.Clear();
                foreach (TestParameters par in testParametersFile.Parameters)
                {
                    // These flags live on the parameter objects that the results form receives, so
                    // the choices made in that form decide which entries are rebuilt.
                    if (par.RelaunchFailedTest || par.RelaunchSelectedTest)
                        CreateWorkerList(par, workers, logger, testParametersFile.ServiceMode);
                }

                foreach (TestWorker tw in workers)
                {
                    tw.ExecuteTest();
                    // A match is removed and the new result appended, so rerun results move to the
                    // end. Rerunning A in [A,B,C] gives [B,C,A]; at the last index A matches again
                    // and is simply removed and re-added, leaving the count unchanged.
                    for (int i = 0; i < results.TestResults.Count; i++)
                    {
                        if (results.TestResults.ElementAt(i).TestName == tw.testResults.TestName)
                        {
                            results.TestResults.RemoveAt(i);
                            results.TestResults.Add(tw.testResults);
                        }
                    }
                }
                TestResultsXmlWriter.WriteTestResults(results);
                CopyTestResult();

                formResults = new TestResultsForm(testParametersFile, results.TestResults);
                formResults.ShowDialog();
                relaunchFailedTests = formResults.relaunchTest;
                debugMode = formResults.debugModeTest;
            }

            // Three outcomes: normal mode sets the boot entry and restarts; service mode only
            // closes the form; debug mode outside service mode does neither, leaving the form
            // open.
            if (!debugMode && !testParametersFile.ServiceMode)
            {
                string exePath = Path.Combine(PathHelper.DevicePath(ApplicationFolder), ExeName);
                // The boot value points to the application executable when it is installed,
                // otherwise to the shell.
                if (File.Exists(exePath))
                    UpdateInitRegistry(exePath);
                else
                    UpdateInitRegistry(ExplorerFolder);

                // The file is removed only on this normal-mode path; service and debug runs leave
                // it in place for another run.
                string configFile = Path.Combine(InstallationFolder, ToutatisTestParametersFileName);
                if (File.Exists(configFile))
                    File.Delete(configFile);

                ElriLix.Geneva.Toutatis.WinCE.Hardware.NativeMethods.RestartDevice();
            }
            else if (testParametersFile.ServiceMode)
            {
                Close();
            }
        }

        private void UpdateInitRegistry(string registryPath)
        {
            // Opened writable, created where the host lacks it. Flush forces the value to storage
            // before the caller restarts the device straight afterwards.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(BootRegistryPath);
            key.SetValue(FinalTestRegistryAttribute, registryPath, RegistryValueKind.String);
            key.Flush();
            key.Close();
        }

        /// <summary>
        /// Chooses the worker from the runtime type of the parameter entry; an entry of any other
        /// type adds no worker and is silently skipped. Pump and burette entries re-read the model
        /// parameters on every call. Off the device the hardware is the code's own fakes.
        /// </summary>
        private void CreateWorkerList(TestParameters testParameter, List<TestWorker> workers, BasicLogger basicLogger, bool serviceMode)
        {
            if (testParameter is ScreenTestParameters)
            {
                workers.Add(new ScreenWorker(testParameter as ScreenTestParameters));
            }
            else if (testParameter is KeypadTestParameters)
            {
                workers.Add(new KeypadWorker(testParameter as KeypadTestParameters, new PowerOffManagement(basicLogger), serviceMode));
            }
            else if (testParameter is PumpTestParameters)
            {
                ModelParameters modelParameters = ModelParametersFactory.GetModelParameters();
                workers.Add(new PumpWorker(testParameter as PumpTestParameters, SystemHelper.IsWinCEDevice ? new PumpsContainer(modelParameters.PumpsParameters, basicLogger) : (IPumpsContainer)new FakePumpsContainer()));
            }
            else if (testParameter is AutomaticTestParameters)
            {
                // GetMeasureProvider returns null when no electrode connects within 5 s, and that
                // null is passed to the worker unchanged.
                workers.Add(new AutomaticWorker(testParameter as AutomaticTestParameters, GetMeasureProvider(), new Stirrer(SystemHelper.IsWinCEDevice ? new StirrerDriver() : (IStirrerDriver)new FakeStirrerDriver(), basicLogger)));
            }
            else if (testParameter is BuretteTestParameters)
            {
                ModelParameters modelParameters = ModelParametersFactory.GetModelParameters();
                IList<Syringe> listSyringe = new List<Syringe>();
                // One syringe per syringe parameter set, each driving its own electrovalve
                // instance; all of them go into one burette with a single stepper motor.
                foreach (SyringeParameters syringeParameters in modelParameters.SyringesParameters)
                {
                    Syringe syringe = new Syringe(syringeParameters, new ElriLix.Geneva.Toutatis.WinCE.Hardware.Electrovalve(SystemHelper.IsWinCEDevice ? new ElectrovalveDriver() : (IElectrovalveDriver)new FakeElectrovalveDriver(), basicLogger));
                    listSyringe.Add(syringe);
                }

                workers.Add(new BuretteWorker(testParameter as BuretteTestParameters, new Burette(basicLogger, modelParameters.BuretteParameters, new ReadOnlyCollection<Syringe>(listSyringe), SystemHelper.IsWinCEDevice ? new ElriLix.Geneva.Toutatis.WinCE.Hardware.StepperMotorSt6470(new StepperMotorSt6470Driver(basicLogger)) : (IStepperMotor)new FakeStepperMotoSt6470()), GetMeasureProvider(), _sampler, _balance, serviceMode));
            }
        }

        /// <summary>
        /// Starts the shell and checks that it really runs by reading its process Id. Reading the
        /// Id throws InvalidOperationException until the process is associated, so it retries up to
        /// 10 times about 10 ms apart. Exceptions thrown by Start itself are swallowed without a
        /// message.
        /// </summary>
        private void LaunchExplorer()
        {
            Process process = new Process
            {
                StartInfo =
                {
                    FileName = "Explorer.exe"
                }
            };
            try
            {
                bool started = process.Start();

                if (started)
                {
                    bool processIdRetrieved = false;

                    for (int attempt = 0; attempt < 10; attempt++)
                    {
                        try
                        {
                            // Yield thread and process messages so events involved in
                            // process startup can occur before we query the object
                            Thread.Sleep(10);
                            // Processing pending messages between attempts keeps the UI responsive
                            // during the roughly 100 ms of retries.
                            Application.DoEvents();

                            // Try to read the process Id to verify the process has been started.
                            int pid = process.Id;

                            // Process has been started OK; we can stop trying
                            processIdRetrieved = true;
                            break;
                        }
                        catch (InvalidOperationException)
                        {
                        }
                    }

                    if (!processIdRetrieved)
                    {
                        // We've tried many times but we can't get the process Id. So something 
                        // is wrong so display an error message.
                        MessageBox.Show("Unable to start Explorer !");
                    }
                }
                else
                {
                    MessageBox.Show("Unable to start Explorer !");
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (Win32Exception)
            {
            }
        }

        private void lklClose_Click(object sender, EventArgs e)
        {
            // The shell is started before closing, so the Closing handler still runs and stops
            // electrode detection.
            LaunchExplorer();
            Close();
        }

        private void Emb_FinalForm_Closing(object sender, CancelEventArgs e)
        {
            // The field is set only after GetMeasureProvider has run, so a session with no probe
            // tests has nothing to stop.
            if (_connectionManager != null)
                _connectionManager.StopElectrodeDetection();
        }

        /// <summary>
        /// Creates the connector on first use, starts detection and waits up to 5 s for a first
        /// ElectrodeConnected event, then up to 5 s for a second. One electrode is enough to return
        /// the connector. If none arrives, it returns null but keeps the field set, so later calls
        /// return the connector at once without waiting.
        /// </summary>
        private ISmartProbeConnector GetMeasureProvider()
        {
            if (_connectionManager == null)
            {
                AutoResetEvent firstAre = new AutoResetEvent(false);
                AutoResetEvent secondAre = new AutoResetEvent(false);
                int count = 0;

                CommonServicesProvider commonServicesProvider = new CommonServicesProvider(new BasicLogger());
                _connectionManager = commonServicesProvider.GetSmartProbeConnector();

                _connectionManager.StartElectrodeDetection(new List<string>() { "COM3", "COM4" });

                // The counter sends the first event to firstAre and the second to secondAre and
                // ignores any later ones, so each wait is released by a distinct connection.
                _connectionManager.ElectrodeConnected +=
                    delegate
                    {
                        if (count == 0)
                        {
                            firstAre.Set();
                            count++;
                        }
                        else if (count == 1)
                        {
                            secondAre.Set();
                            count++;
                        }
                    };

                bool firstElectrodeConnected = firstAre.WaitOne(5000, false);
                if (firstElectrodeConnected)
                {
                    bool secondElectrodeConnected = secondAre.WaitOne(5000, false);
                    return _connectionManager;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return _connectionManager;
            }
        }

        /// <summary>
        /// Stopping detection and clearing the field makes the next GetMeasureProvider call create
        /// a new connector and wait for electrodes again.
        /// </summary>
        private void StopMeasureProvider()
        {
            _connectionManager.StopElectrodeDetection();
            _connectionManager = null;
        }

        private void CopyTestResult()
        {
            // Copies with overwrite enabled, so a rerun replaces the earlier copy on the stick.
            string resultFile = Path.Combine(USBFolder, ToutatisTestResultsFileName);

            if (Directory.Exists(USBFolder)) //Use 'Directory' instead of 'File' because folder name not found with official WinCE
                File.Copy(ToutatisTestResultsFileName, resultFile, true);
            else
            {
                // Shows the prompt at least once and again after each dismissal while the folder
                // is still absent; there is no way to skip this copy.
                do
                {
                    InformationForm info = new InformationForm(Properties.Resources.USBStickMissing);
                    info.ShowDialog();
                } while (!Directory.Exists(USBFolder));

                File.Copy(ToutatisTestResultsFileName, resultFile, true);
            }
        }

        /// <summary>
        /// Builds the five standard tests with built-in limits and sets ServiceMode. The burette
        /// entry defines three volumes, each with a zero systematic error entry. DateTime.Now makes
        /// the date check in LaunchTests leave the clock alone, and Model and SerialNumber stay
        /// empty.
        /// </summary>
        private static ToutatisTestParameters GenerateDefaultSettings()
        {
            ToutatisTestParameters paramsFile = new ToutatisTestParameters();
            paramsFile.Parameters.Add(new KeypadTestParameters { TestName = "Keypad Test", EnglishName = "Keypad", GermanName = "Tastatur", FrenchName = "Clavier" });
            paramsFile.Parameters.Add(new ScreenTestParameters { TestName = "Screen Test", EnglishName = "Display", GermanName = "Anzeigeelemente", FrenchName = "Ecran",IntervalInMs = 1000, BacklightLevelNumber = 3 });
            paramsFile.Parameters.Add(new PumpTestParameters { TestName = "Pump Test", EnglishName = "Pump", GermanName = "Pumpe", FrenchName = "Pompe" });
            paramsFile.Parameters.Add(new AutomaticTestParameters { TestName = "Automatic Test", EnglishName = "Probe/Stirrer", GermanName = "Sonde/Rührer", FrenchName = "Sonde/Agitateur", MaximumStirrerCEF = 2500, MinimumStirrerCEF = 200 });
            List<TestParameters> parameters = paramsFile.Parameters;
            BuretteTestParameters item = new BuretteTestParameters { TestName = "Burette Test", EnglishName = "Burette", GermanName = "Bürette", FrenchName = "Burette", HumidityInPer = 58, PressureInmbar = 1100, NumberSameVolume = 3 };
            item.DefinitonDifferentVolume.Add(10);
            item.DefinitonDifferentVolume.Add(50);
            item.DefinitonDifferentVolume.Add(100);
            item.SyringeSystematicErrorInPer.Add(0);
            item.SyringeSystematicErrorInPer.Add(0);
            item.SyringeSystematicErrorInPer.Add(0);
            item.TravelSamplerInStep = 1600;
            parameters.Add(item);

            paramsFile.InspectorName = "GARLAVIA";
            paramsFile.Model = "";
            paramsFile.SerialNumber = "";
            paramsFile.DateTime = DateTime.Now;

            paramsFile.ServiceMode = true;

            return paramsFile;
        }

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Borderless 640x480 form without a control box. The close link has no text and sits in
        /// the top-right corner, and the timer fires after 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMainText = new System.Windows.Forms.Label();
            this.lklClose = new System.Windows.Forms.LinkLabel();
            this.timerInit = new System.Windows.Forms.Timer();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.lblMainText.Location = new System.Drawing.Point(153, 218);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(335, 44);
            this.lblMainText.Text = "Final Inspection Test";
            this.lblMainText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lklClose
            // 
            this.lklClose.Location = new System.Drawing.Point(575, 13);
            this.lklClose.Name = "lklClose";
            this.lklClose.Size = new System.Drawing.Size(46, 32);
            this.lklClose.TabIndex = 2;
            this.lklClose.TabStop = false;
            this.lklClose.Click += new System.EventHandler(this.lklClose_Click);
            // 
            // timerInit
            // 
            this.timerInit.Interval = 1000;
            this.timerInit.Tick += new System.EventHandler(this.timerInit_Tick);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(153, 294);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(335, 44);
            this.label1.Text = "Please wait...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Emb_FinalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.lklClose);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMainText);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = false;
            this.Name = "Emb_FinalForm";
            this.Text = "AT1000 - Final Test";
            this.Load += new System.EventHandler(this.Emb_FinalForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Emb_FinalForm_Closing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
