/*
 * ExecuteTest runs a test, and the testResults property then gives its outcome. The automatic
 * worker keeps the parameters, probe connector and stirrer it is built with and passes them to a
 * modal AutomaticForm. It takes the results from that form once the dialog closes.
 */
using System;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    public abstract class TestWorker
    {
        public abstract void ExecuteTest();

        public abstract TestResults testResults { get;}
    }
    class AutomaticWorker : TestWorker
    {
        #region Attributs
        AutomaticTestParameters _parameters;
        TestResults _testResults;
        ISmartProbeConnector _smartProbes;
        Stirrer _stirrer;
        #endregion

        public override TestResults testResults
        {
            get { return _testResults; }
        }


        internal AutomaticWorker(AutomaticTestParameters parameters,ISmartProbeConnector smartProbes, Stirrer stirrer)
        {
            if (parameters == null)
            {
                throw new ArgumentException("Method type is not Autotmatic as expected", "test");
            }

            _parameters = parameters;
            _smartProbes = smartProbes;
            _stirrer = stirrer;

            // An empty result, so testResults is not null before ExecuteTest has run.
            _testResults = new TestResults();

        }


        public override void ExecuteTest()
        {

            AutomaticForm form = new AutomaticForm(_parameters,_smartProbes,_stirrer);
            // ShowDialog blocks until the form closes, so the form's results are final when they
            // are read next.
            form.ShowDialog();

            _testResults = form.TestResults;
            form.Dispose();
        }
    }

}
