/*
 * Runs the burette test. The constructor checks its inputs and fixes the volume count. ExecuteTest
 * then opens a modal BuretteForm with the same hardware objects and takes over that form's results
 * once it closes.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    internal class BuretteWorker : TestWorker
    {
        private const int min_travel = 250;
        private IList<Syringe> syringeList = new List<Syringe>();
        private BuretteTestParameters _parameters;
        private Burette _burette;
        private SamplerSerial _sampler;
        private BalanceSerial _balance;
        private BuretteTestResults _buretteTestResults;
        private ISmartProbeConnector _smartProbes;
        private bool _serviceMode;

        public override TestResults testResults
        {
            get { return this._buretteTestResults; }
        }

        /// <summary>
        /// Parameters, sampler and balance must be non-null, or an ArgumentException is thrown.
        /// Burette and smart probes are passed on unchecked.
        /// </summary>
        internal BuretteWorker(BuretteTestParameters parameters, Burette burette, ISmartProbeConnector smartProbes, SamplerSerial sampler, BalanceSerial balance, bool serviceMode)
        {
            if (parameters == null) throw new ArgumentException("No parameters", "Burette Test");
            if (sampler == null) throw new ArgumentException("The sampler is not correctly initialized", "Burette Test");
            if (balance == null) throw new ArgumentException("The balance is not correctly initialized", "Burette Test");

            this._parameters = parameters;
            this._burette = burette;
            this._sampler = sampler;
            this._balance = balance;
            this._smartProbes = smartProbes;
            this._serviceMode = serviceMode;

            // The volume count is taken from the defined volume list, so the two always agree when
            // the form reads them.
            this._parameters.NumberDifferentVolume = this._parameters.DefinitonDifferentVolume.Count;

            // Travel below 250 steps only shows a warning; construction continues with the low
            // value.
            if (_parameters.TravelSamplerInStep < min_travel)
            {
                System.Windows.Forms.MessageBox.Show("Sampler travel too low, min 250 steps", "Burette Test");
            }

            this._buretteTestResults = new BuretteTestResults();
        }

        public override void ExecuteTest()
        {
            var form = new BuretteForm(_parameters, _burette, this._smartProbes, _sampler, _balance, _serviceMode);
            form.ShowDialog();

            // Until ExecuteTest finishes, testResults returns the empty results created in the
            // constructor.
            this._buretteTestResults = form.buretteTestResults;
            form.Dispose();
        }
    }
}
