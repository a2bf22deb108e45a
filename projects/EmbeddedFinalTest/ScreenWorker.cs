/*
 * Runs the screen test as a modal dialog: the constructor rejects a null parameter set, and
 * ExecuteTest shows ScreenForm, blocks until it closes and then adopts the dialog's results.
 */
using System;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    internal class ScreenWorker : TestWorker
    {
        private ScreenTestParameters _parameters;

        private TestResults _testResults;
        public override TestResults testResults
        {
            get { return _testResults; }
        }

        internal ScreenWorker(ScreenTestParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentException("Method type is not Screen as expected", "test");
            }

            _parameters = parameters;
            // Empty result object until ExecuteTest replaces it, so testResults is never null
            // beforehand.
            _testResults = new TestResults();
        }

        public override void ExecuteTest()
        {
            using (var dlg = new ScreenForm(_parameters))
            {
                dlg.ShowDialog();
                _testResults = dlg.testResults;
            }
        }
    }
}
