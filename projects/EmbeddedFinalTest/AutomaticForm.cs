/*
 * Runs the automatic check: the number of connected smart probes, both stirrers' CEF readings and
 * the board's OS version and MAC address. The constructor captures up to two probes and the
 * stirrer. Load fills in the test names and the prompt. The start button then enables a one-second
 * timer, whose single tick runs every check on the UI thread and closes the form. The caller reads
 * TestResults afterwards: Passed only when exactly two probes are present and both CEF values fall
 * inside the parameter range.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    /// <summary>
    /// AutomaticForm
    /// </summary>
    public partial class AutomaticForm : TestForm
    {
        #region Attributes

        private AutomaticTestParameters _parameters;
        private AutomaticTestResults _testResults;
        private readonly IMotherBoardInformation _motherBoardInfo;
        /// <summary>
        /// It stays null unless the connector reports one or two probes.
        /// </summary>
        private IMeasureProvider _firstMeasure;
        private IMeasureProvider _secondMeasure;
        private Stirrer _stirrer;

        #endregion

        #region Public Properties

        /// <summary>
        /// AutomaticForm
        /// </summary>
        public AutomaticTestResults TestResults
        {
            get
            {
                return _testResults;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// AutomaticForm
        /// </summary>
        /// <param name="parameters">automatic test parameters</param>
        /// <param name="smartProbes">smart probe Connector</param>
        /// <param name="stirrer">stirrer</param>
        public AutomaticForm(AutomaticTestParameters parameters, ISmartProbeConnector smartProbes, Stirrer stirrer)
        {
            InitializeComponent();
            _parameters = parameters;

            // Check the number of connected probes
            if (smartProbes != null)
            {
                // Only counts of 1 or 2 are kept. With 0 or 3 probes both fields stay null, so the
                // tick counts 0 probes and the test fails.
                if (smartProbes.Count() == 1)
                {
                    _firstMeasure = smartProbes.ElementAt(0);
                }
                else if (smartProbes.Count() == 2)
                {
                    _firstMeasure = smartProbes.ElementAt(0);
                    _secondMeasure = smartProbes.ElementAt(1);
                }
            }

            _stirrer = stirrer;
            
            _motherBoardInfo = new MotherBoardInformation();

            _testResults = new AutomaticTestResults();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// ReadMotherBoardInfo
        /// </summary>
        private void ReadMotherBoardInfo()
        {
            // Read any test result that are needed
            _testResults.OSVersion = _motherBoardInfo.OsVersion;
            // The OS version and MAC address are only recorded here; they do not change the
            // status.
            _testResults.MACAdress = _motherBoardInfo.MacAddress;
        }

        /// <summary>
        /// StirrerTest
        /// </summary>
        /// <returns>boolean for the timer</returns>
        private bool StirrerTest()
        {
            // Each stirrer runs at setting 20 for 5 s before its CEF is read, so this blocks for
            // about 10 s. A value equal to either limit passes. Both stirrers are always measured,
            // so both CEF values are recorded even when the first one fails.
            bool stirrerTest = true;

            // Verify the magnetic stirrer CEF
            _stirrer.SelectStirrer(StirrerMode.MagneticStirrer);
            _stirrer.StartStirring(20);
            Thread.Sleep(5000);
            _testResults.MagneticStirrerCEF = _stirrer.GetCEF();
            // The magnetic stirrer is stopped before the propeller one is selected.
            _stirrer.StopStirring();
            if (_testResults.MagneticStirrerCEF < _parameters.MinimumStirrerCEF ||
                _testResults.MagneticStirrerCEF > _parameters.MaximumStirrerCEF)
            {
                _stirrer.StopStirring();
                stirrerTest = false;
            }

            // Verify the propeller stirrer CEF
            _stirrer.SelectStirrer(StirrerMode.Propeller);
            _stirrer.StartStirring(20);
            Thread.Sleep(5000);
            _testResults.PropellerStirrerCEF = _stirrer.GetCEF();
            if (_testResults.PropellerStirrerCEF < _parameters.MinimumStirrerCEF ||
                _testResults.PropellerStirrerCEF > _parameters.MaximumStirrerCEF)
            {
                _stirrer.StopStirring();
                stirrerTest = false;
            }
            // Stops the propeller stirrer whatever the outcome.
            _stirrer.StopStirring();

            return stirrerTest;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// AutomaticForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void AutomaticForm_Load(object sender, EventArgs e)
        {
            // Initialize the automatic test results
            _testResults.TestName = _parameters.TestName;
            // The result carries the test's names so that later views can label it.
            _testResults.EnglishName = _parameters.EnglishName;
            _testResults.GermanName = _parameters.GermanName;
            _testResults.FrenchName = _parameters.FrenchName;
            lblTitle.Text = _parameters.TestName;
            lblText.Text = Properties.Resources.AutomaticInitText;
        }

        /// <summary>
        /// timer1_Tick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so that one click runs the checks only once.
            timer1.Enabled = false;

            // Set the status to passed before running the checks
            _testResults.Status = TestStatus.Passed;

            // Read the mother board info
            ReadMotherBoardInfo();

            // Check the number of connected smart probes
            _testResults.ConnectedProbesNumber = 0;
            if (_firstMeasure != null)
            {
                _testResults.ConnectedProbesNumber += 1;
            }
            if (_secondMeasure != null)
            {
                _testResults.ConnectedProbesNumber += 1;
            }
            // If the number of the connected probes is not right,
            // set the state to failed
            if (_testResults.ConnectedProbesNumber != 2)
            {
                _testResults.Status = TestStatus.Failed;
            }
            
            // Test the magnetic and propeller stirrers state
            if (!StirrerTest())
            {
                _testResults.Status = TestStatus.Failed;
            }

            // Closing hands control back to the caller, which then reads TestResults.
            Close();
        }

        /// <summary>
        /// btnStartTest_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStartTest_Click(object sender, EventArgs e)
        {
            lblText.Text = Properties.Resources.AutotestInProgress;
            btnStartTest.Visible = false;
            // The first tick comes 1000 ms later. The message loop runs in between, so the
            // progress text can be drawn before the blocking checks start.
            timer1.Enabled = true;
        }

        #endregion
    }
}
