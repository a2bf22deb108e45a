/*
 * Walks the operator through the installed pumps one at a time: a pump is started, the operator
 * answers Yes or No, and the answer is recorded before the next pump starts. Start runs the first
 * pump, and every answer goes through ExecuteNextPumpTest, which uses _pumpsStarted to find the running
 * pump, stops it, stores the answer in PumpStatus and either starts the next pump or sets the
 * overall result and closes. Containers of one, two or three pumps are handled.
 */
using System;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;


namespace Embedded_FinalTest
{
    public partial class PumpForm : TestForm
    {
        private PumpTestParameters _parameters;
        private PumpTestResults _testResults;
        private IPumpsContainer _pumpsContainer;
        /// <summary>
        /// Number of pumps started so far, which is also the one-based index of the pump now
        /// running.
        /// </summary>
        private int _pumpsStarted;

        public PumpTestResults testResults
        {
            get { return _testResults; }
        }


        public PumpForm(PumpTestParameters parameters,IPumpsContainer pumpsContainer)
        {
            InitializeComponent();
            _testResults = new PumpTestResults ();
            _parameters = parameters;
            _pumpsContainer = pumpsContainer;
            _pumpsStarted = 0;

        }

        private void PumpForm_Load(object sender, EventArgs e)
        {
            // Names are copied at load, so the results are labelled even when no pump is run.
            _testResults.TestName = _parameters.TestName;
            _testResults.EnglishName = _parameters.EnglishName;
            _testResults.GermanName = _parameters.GermanName;
            _testResults.FrenchName = _parameters.FrenchName;
        
            lblTitle.Text=_parameters.TestName;
            lblText.Text=Properties.Resources.PumpInitText;
            // Only Start is offered first; Yes and No appear once a pump is running.
            btnYes.Visible = false;
            btnNo.Visible = false;
            
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            ExecuteNextPumpTest( TestStatus.Passed);
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            ExecuteNextPumpTest(TestStatus.Failed);
        }

        private void btnStartTest_Click(object sender, EventArgs e)
        {
            // With no pumps the form closes with no pump status recorded and the overall Status
            // unset.
            if (_pumpsContainer.Count == 0)
            {
                MessageBox.Show(Properties.Resources.PumpNoPump);
                Close();
                return;
            }

            _pumpsContainer.StartPump(_pumpsContainer.InstalledPumps[0]);
            
            lblText.Text = string.Format(Properties.Resources.PumpOK, _pumpsContainer.InstalledPumps[0].ToString());

            _pumpsStarted++;
            btnYes.Visible = true;
            btnNo.Visible = true;
            btnStartTest.Visible = false;
        }


        /// <summary>
        /// Passed unless any answer is Failed: [Passed, Failed] gives Failed. It is called only
        /// right after an answer is added, so PumpStatus is never empty here.
        /// </summary>
        private void UpdateTestStatus()
        {
            _testResults.Status = TestStatus.Passed;

            foreach (var status in _testResults.PumpStatus)
            {
                if (status == TestStatus.Failed)
                {
                    _testResults.Status = TestStatus.Failed;
                }
            }
        }


        /// <summary>
        /// With three pumps: Start runs pump 0 (counter 1); Yes stops it, records Passed, starts
        /// pump 1 (counter 2); No stops it, records Failed, starts pump 2 (counter 3); Yes stops
        /// it, records Passed, the overall result becomes Failed and the form closes.
        /// </summary>
        private void ExecuteNextPumpTest(TestStatus status)
        {
            // With one pump the first answer is also the last, so no counter check is needed.
            if (_pumpsContainer.Count == 1)
            {
                _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[0]);
                _testResults.PumpStatus.Add(status);
                UpdateTestStatus();
                Close();
            }
            else if (_pumpsContainer.Count == 2)
            {
                if (_pumpsStarted == 1)
                {
                    _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[0]);
                    _testResults.PumpStatus.Add(status);
                    _pumpsContainer.StartPump(_pumpsContainer.InstalledPumps[1]);
                    lblText.Text = string.Format(Properties.Resources.PumpOK, _pumpsContainer.InstalledPumps[1].ToString());
                    _pumpsStarted++;
                    
                }
                else if (_pumpsStarted == 2)
                {
                    _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[1]);
                    _testResults.PumpStatus.Add(status);
                    UpdateTestStatus();
                    Close();
                
                }
            }

            else if (_pumpsContainer.Count == 3)
            {
               
                if (_pumpsStarted == 1)
                {
                    _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[0]);
                    _testResults.PumpStatus.Add(status);
                    _pumpsContainer.StartPump(_pumpsContainer.InstalledPumps[1]);
                    lblText.Text = string.Format(Properties.Resources.PumpOK, _pumpsContainer.InstalledPumps[1].ToString());
                    _pumpsStarted++;
                   
                }
                else if (_pumpsStarted == 2)
                {
                    _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[1]);
                    _testResults.PumpStatus.Add(status);
                    _pumpsContainer.StartPump(_pumpsContainer.InstalledPumps[2]);
                    lblText.Text = string.Format(Properties.Resources.PumpOK, _pumpsContainer.InstalledPumps[2].ToString());
                    _pumpsStarted++;
                   

                }
                else if (_pumpsStarted == 3)
                {
                    _pumpsContainer.StopPump(_pumpsContainer.InstalledPumps[2]);
                    _testResults.PumpStatus.Add(status);
                    UpdateTestStatus();
                    Close();
                }
            }
        }

    }
}
