/*
 * Runs the pump test by handing the parameters and the pumps container to a modal PumpForm, then
 * takes over that form's results once it closes.
 */
using System;
using ElriLix.Geneva.Common.Services;

namespace Embedded_FinalTest
{
    internal class PumpWorker : TestWorker
    {
        private IPumpsContainer _pumpsContainer;
        private PumpTestParameters _parameters;
        private TestResults _testResults;

        public override TestResults testResults
        {
            get { return _testResults; }
        }
        
        /// <summary>
        /// Both arguments must be non-null, otherwise an ArgumentNullException is thrown.
        /// </summary>
        internal PumpWorker(PumpTestParameters parameters, IPumpsContainer pumpsContainer)
        {
            if (parameters == null) { throw new ArgumentNullException("pumpParameters", "the given pumps test parameters are null"); }
            if (pumpsContainer == null) {throw new ArgumentNullException("pumpsContainer", "the given pumps container is null");}
            
            this._pumpsContainer = pumpsContainer;
            this._parameters = parameters;
            _testResults = new TestResults();
        }

        public override void ExecuteTest()
        {
            using (var form = new PumpForm(_parameters, this._pumpsContainer))
            {
                form.ShowDialog();

                // Before ExecuteTest runs, testResults returns the empty TestResults created in the
                // constructor.
                this._testResults = form.testResults;
            }
        }
    }
}
