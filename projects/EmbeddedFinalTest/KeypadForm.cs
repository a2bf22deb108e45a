/*
 * Keypad test: the operator presses each key of the keypad, and the power button unless the test
 * runs from the service screen (where the instrument program behind would power off). The form
 * lists the keys still to press; once all are pressed the test passes and the form closes. No
 * records a key that does not answer and fails the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    public class KeypadForm : TestForm
    {
        private const string PowerKey = "Power";

        private readonly KeypadTestParameters _parameters;
        private readonly PowerOffManagement _powerOff;
        private readonly TestResults _testResults;
        private readonly List<string> _keysToPress;
        private readonly Timer _powerTimer;

        public KeypadForm(KeypadTestParameters parameters, PowerOffManagement powerOff, bool serviceMode)
        {
            _parameters = parameters;
            _powerOff = powerOff;
            _testResults = new TestResults();
            _keysToPress = new List<string> { Keys.Up.ToString(), Keys.Down.ToString(), Keys.Left.ToString(), Keys.Right.ToString() };
            if (!serviceMode)
            {
                _keysToPress.Add(PowerKey);
            }

            lblTitle.Font = new Font("Tahoma", 20F, FontStyle.Regular);
            lblText.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            btnNo.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            btnYes.Visible = false;
            btnNo.Left = 208;
            btnNo.Click += delegate { Finish(TestStatus.Failed); };
            Load += KeypadForm_Load;

            _powerTimer = new Timer { Interval = 200 };
            _powerTimer.Tick += delegate
            {
                if (_powerOff.IsShutdownAsked)
                {
                    KeyPressed(PowerKey);
                }
            };
        }

        /// <summary>
        /// The outcome, with the test's names; the status is set when the form closes by an answer.
        /// </summary>
        public TestResults testResults
        {
            get { return _testResults; }
        }

        private void KeypadForm_Load(object sender, EventArgs e)
        {
            _testResults.TestName = _parameters.TestName;
            _testResults.EnglishName = _parameters.EnglishName;
            _testResults.GermanName = _parameters.GermanName;
            _testResults.FrenchName = _parameters.FrenchName;
            lblTitle.Text = _parameters.TestName;
            ShowKeysToPress();
            _powerTimer.Enabled = _keysToPress.Contains(PowerKey);
        }

        /// <summary>
        /// Takes the keys before the buttons use the arrows to move the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return KeyPressed(keyData.ToString()) || base.ProcessCmdKey(ref msg, keyData);
        }

        private bool KeyPressed(string key)
        {
            if (!_keysToPress.Remove(key))
            {
                return false;
            }
            if (_keysToPress.Count == 0)
            {
                Finish(TestStatus.Passed);
            }
            else
            {
                ShowKeysToPress();
            }
            return true;
        }

        private void ShowKeysToPress()
        {
            lblText.Text = string.Join(Environment.NewLine, _keysToPress.ToArray());
        }

        private void Finish(TestStatus status)
        {
            _powerTimer.Enabled = false;
            _testResults.Status = status;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _powerTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
