/*
 * Runs the keypad test as a modal dialog: the constructor demands a parameter set and a power-off
 * manager, and ExecuteTest shows KeypadForm with both plus the service-mode flag, blocks until it
 * closes, then adopts its results.
 */
using System;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    internal class KeypadWorker : TestWorker
    {
        private KeypadTestParameters _parameters;
        private TestResults _testResults;
        private PowerOffManagement _powerOff;
        private bool _serviceMode;

        public override TestResults testResults
        {
            get { return _testResults; }
        }

        internal KeypadWorker(KeypadTestParameters parameters, PowerOffManagement powerOff, bool serviceMode)
        {
            // Both null checks throw plain ArgumentException before any field is set.
            if (parameters == null)
            {
                throw new ArgumentException("Method type is not Screen as expected", "test");
            }

            if (powerOff == null)
            {
                throw new ArgumentException("Method type is not Screen as expected", "test");
            }

            _parameters = parameters;
            _powerOff = powerOff;
            _serviceMode = serviceMode;
            // Empty results until ExecuteTest replaces them.
            _testResults = new TestResults();
        }

        public override void ExecuteTest()
        {
            using (var dlg = new KeypadForm(_parameters, _powerOff, _serviceMode))
            {
                dlg.ShowDialog();
                _testResults = dlg.testResults;
            }
        }
    }
}
