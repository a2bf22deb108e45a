/*
 * Shows each test's name and status in a grid, keeps the burette and automatic results for their
 * detail dialogs, and flags tests to run again. Load marks every non-passed test in the shared
 * parameter objects unless service mode is on. Grid clicks then toggle extra selections, which are
 * listed in a label. On closing, the caller reads relaunchTest and debugModeTest and sees the
 * RelaunchFailedTest and RelaunchSelectedTest flags on the same parameter objects it passed in.
 * The hidden link ends the form in debug mode and cancels any relaunch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    /// <summary>
    /// TestResultsForm
    /// </summary>
    public partial class TestResultsForm : Form
    {
        #region Attributes

        /// <summary>
        /// Held by reference to the caller's list; Load reads it once to build the grid rows.
        /// </summary>
        private List<TestResults> _testResults;
        private ToutatisTestParameters _toutatisTestParameters;
        private BuretteTestResults _buretteTestResults;
        /// <summary>
        /// Replaced with the burette dialog's parameters each time that dialog closes.
        /// </summary>
        private BuretteTestParameters _buretteManualTestParameters;
        private AutomaticTestResults _automaticTestResults;
        private AutomaticTestParameters _automaticTestParameters;
        /// <summary>
        /// Set on Load when a test failed, or by btnClose_Click when any parameter carries a
        /// relaunch flag; lklClose_Click forces it back to false.
        /// </summary>
        private bool _relaunchTest;
        /// <summary>
        /// True only after the hidden link closed the form.
        /// </summary>
        private bool _debugModeTest;

        #endregion

        #region Public Properties

        /// <summary>
        /// Read by the caller after the form closes, to decide whether flagged tests run again.
        /// </summary>
        public bool relaunchTest
        {
            get
            {
                return _relaunchTest;
            }
        }

        /// <summary>
        /// debugModeTest
        /// </summary>
        public bool debugModeTest
        {
            get
            {
                return _debugModeTest;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// TestResultsForm
        /// </summary>
        /// <param name="toutatisTestParameters">toutatisTestParameters</param>
        /// <param name="testResults">testResults</param>
        public TestResultsForm(ToutatisTestParameters toutatisTestParameters, List<TestResults> testResults)
        {
            InitializeComponent();
            _testResults = new List<TestResults>();
            // The caller's list object itself is kept, not a copy of it.
            _testResults = testResults;
            _toutatisTestParameters = toutatisTestParameters;
            _buretteManualTestParameters = new BuretteTestParameters();
            _relaunchTest = false;
            _debugModeTest = false;
            // Flags left over from an earlier pass are cleared, so only this form's Load and
            // clicks decide what gets relaunched.
            foreach (var item in _toutatisTestParameters.Parameters)
            {
                item.RelaunchFailedTest = false;
                item.RelaunchSelectedTest = false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// TestResultsForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TestResultsForm_Load(object sender, EventArgs e)
        {
            // Everything an item of the list has to contain.
            List<string> data = new List<string>();
            // Becomes true when a non-passed test is matched to a parameter, and then sets the
            // close button text.
            bool failedTest = false;

            // Make sure no grid items are on the list when the form opens.
            this.smartGrid1.Rows.Clear();
            // Each row has one Test Name and one Status cell. smartGrid1_CellClick reads the name
            // back from StringData[0], so this order must stay.
            Renvaren.Controls.SmartGrid.Row row;

            // Get every TestName and Status and add the line in the grid.
            foreach (var item in _testResults)
            {
                // Put the information into a row.
                row = new Renvaren.Controls.SmartGrid.Row();

                // Modify the data to add.
                data.Add(item.TestName);
                // The enum value becomes its name text, for example "Failed".
                data.Add(item.Status.ToString());

                // Add the informations into each row.
                row.Height = 30;
                // ToArray copies the current two strings, so data can be cleared and reused for
                // the next row.
                row.StringData = data.ToArray();
                this.smartGrid1.Rows.Add(row);

                // Makes sure that the button for the burette details is only visible if there is a result to show.
                if (item.TestName == Properties.Resources.BuretteTestName)
                {
                    // A canceled burette test has no details to show, so its button stays hidden.
                    if (item.Status == TestStatus.Canceled)
                    {
                        this.btnBuretteDetails.Visible = false;
                    }
                    else
                    {
                        this.btnBuretteDetails.Visible = true;
                    }
                    // The result carrying the burette test name must be a BuretteTestResults, or
                    // this cast throws.
                    _buretteTestResults = (BuretteTestResults)item;
                }

                // Makes sure that the button for the automatic test result is visible is there is a result.
                if (item.TestName == Properties.Resources.AutomaticTestName)
                {
                    this.btnAutoDetails.Visible = true;
                    // The same rule holds here: the item must be an AutomaticTestResults.
                    _automaticTestResults = (AutomaticTestResults)item;
                }

                // If the test is a service test, the test can't be relaunched.
                if (_toutatisTestParameters.ServiceMode)
                {
                    // In service mode nothing is flagged on Load and the button keeps its close
                    // text. A test selected later in the grid still sets _relaunchTest on close.
                    _relaunchTest = false;
                    failedTest = false;
                }
                else
                {
                    // This part checks the list of ToutatisTestParameters to see if 
                    // we are able to relaunch an action.
                    for (int index = 0; index < _toutatisTestParameters.Parameters.Count; index++)
                    {
                        // Parameters are matched to results by TestName, and any status other than
                        // Passed flags them. For example, if result B is Failed, B's parameter
                        // gets RelaunchFailedTest and the button shows the relaunch text.
                        if (_toutatisTestParameters.Parameters.ElementAt(index).TestName == item.TestName
                            && item.Status != TestStatus.Passed)
                        {
                            _toutatisTestParameters.Parameters.ElementAt(index).RelaunchFailedTest = true;
                            _relaunchTest = true;
                            failedTest = true;
                        }
                    }
                }

                // Clear the list so we do not have more than what we need once we add something.
                data.Clear();
            }

            // If there is a test to relaunch, the button has to be changed.
            this.btnClose.Text = failedTest ? Properties.Resources.MainTestRelaunch : Properties.Resources.MainTestClose;
        }

        /// <summary>
        /// btnClose_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // This only ever sets the flag to true. It covers failed tests flagged on Load and
            // tests selected in the grid.
            foreach (var item in _toutatisTestParameters.Parameters)
            {
                if (item.RelaunchFailedTest || item.RelaunchSelectedTest)
                {
                    _relaunchTest = true;
                }
            }
            Close();
        }

        /// <summary>
        /// smartGrid1_CellClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void smartGrid1_CellClick(object sender, Renvaren.Controls.SmartGrid.CellEventArgs e)
        {
            bool testSelected = false;

            // Get the index of the test selected.
            int indexLabel = this.lbl.Text.IndexOf(e.Cell.Row.StringData[0]);

            // Get the test selected.
            string testSelect = e.Cell.Row.StringData[0];

            // Add the test we want to relaunch into the label.
            if (indexLabel == -1)
            {
                this.lbl.Text += String.Format("{0}\t", testSelect);
                for (int index = 0; index < _toutatisTestParameters.Parameters.Count; index++)
                {
                    if (_toutatisTestParameters.Parameters.ElementAt(index).TestName == testSelect)
                    {
                        _toutatisTestParameters.Parameters.ElementAt(index).RelaunchSelectedTest = true;
                    }
                }
            }
            else // This part clears the label in the index of the test selection.
            {
                // The name and its tab are removed together. For example, with "Probe" selected,
                // IndexOf gives 24 and 5 + 1 = 6 characters are removed.
                this.lbl.Text = this.lbl.Text.Remove(indexLabel, testSelect.Length + 1);
                for (int index = 0; index < _toutatisTestParameters.Parameters.Count; index++)
                {
                    if (_toutatisTestParameters.Parameters.ElementAt(index).TestName == testSelect)
                    {
                        _toutatisTestParameters.Parameters.ElementAt(index).RelaunchSelectedTest = false;
                    }
                }
            }

            // Both flags are checked here, so a test flagged as failed on Load keeps the relaunch
            // text even after every grid selection is toggled off.
            for (int index = 0; index < _toutatisTestParameters.Parameters.Count; index++)
            {
                if (_toutatisTestParameters.Parameters.ElementAt(index).RelaunchSelectedTest
                    || _toutatisTestParameters.Parameters.ElementAt(index).RelaunchFailedTest)
                {
                    testSelected = true;
                }
            }

            // Change the close test label if we want to relaunch a test.
            this.btnClose.Text = testSelected ? Properties.Resources.MainTestRelaunch : Properties.Resources.MainTestClose;
        }

        /// <summary>
        /// btnBuretteDetails_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnBuretteDetails_Click(object sender, EventArgs e)
        {
            BuretteTestResultsForm buretteTestResultsForm = new BuretteTestResultsForm(_buretteTestResults);
            // ShowDialog blocks until the details dialog closes, so its parameters are complete
            // when they are read on the next line.
            buretteTestResultsForm.ShowDialog();
            _buretteManualTestParameters = buretteTestResultsForm.buretteManualTestParameters;
            buretteTestResultsForm.Dispose();
        }

        /// <summary>
        /// btnAutoDetails_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnAutoDetails_Click(object sender, EventArgs e)
        {
            // The last AutomaticTestParameters in the list wins. If there is none, the field keeps
            // its earlier value, which may be null.
            foreach (var item in _toutatisTestParameters.Parameters)
            {
                if (item is AutomaticTestParameters)
                {
                    _automaticTestParameters = (AutomaticTestParameters)item;
                }
            }

            AutomaticTestResultsForm autoTestResultsForm = new AutomaticTestResultsForm(_automaticTestParameters, _automaticTestResults);
            autoTestResultsForm.ShowDialog();
            autoTestResultsForm.Dispose();
        }

        /// <summary>
        /// lklClose_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void lklClose_Click(object sender, EventArgs e)
        {
            // The link has no text and no tab stop. It leaves without btnClose_Click, so relaunch
            // stays off whatever was flagged.
            _debugModeTest = true;
            _relaunchTest = false;
            Close();
        }

        #endregion
    }
}
