/*
 * Holds the shared state of a run: the services passed in at construction, plus the application,
 * solution, sequencer, probe, sample type and messages that processes set and read during an
 * analysis. Workers and savers take it in their constructors and read these properties, such as
 * the probe and the current application.
 */
using System;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using ISmartProbe = ElriLix.Geneva.Common.Services.ISmartProbe;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class RunContext
    {
        public RunContext(
            ILogger logger,
            IResultsRepository resultsRepository,
            IApplicationsRepository applicationsLoaded,
            IWeightProvider weightProvider,
            CellOverflowManager overflowManager
            )
        {
            // The logger, results repository, loaded applications and overflow manager are
            // required and throw ArgumentNullException when null; the weight provider is stored
            // unchecked and may be null.
            if (logger == null) throw new ArgumentNullException("logger");
            Logger = logger;

            if (resultsRepository == null) throw new ArgumentNullException("resultsRepository");
            ResultsRepository = resultsRepository;

            if (applicationsLoaded == null) throw new ArgumentNullException("applicationsLoaded");
            ApplicationsLoaded = applicationsLoaded;

            if (overflowManager == null) throw new ArgumentNullException("overflowManager");
            OverflowManager = overflowManager;

            // Each context creates its own input value provider.
            InputValueProvider = new InputValueProvider();

            WeightProvider = weightProvider;

            IsLevelingHasBeenDeactivated = false;
        }

        public SampleAnalysisType SampleAnalysisType { get; set; }

        public ToutatisResult Blank { get; set; }

        public ILogger Logger { get; private set; }
        public ToutatisApplication Application { get; set; }
        public Common.Data.Solution Solution { get; set; }
        public AnalysisSequencer AnalysisSequencer { get; set; }
        /// <summary>
        /// Only code in this assembly can set this; measurement workers read it as their probe.
        /// </summary>
        public ISmartProbe MeasureProvider { get; internal set; }
        public IResultsRepository ResultsRepository { get; private set; }
        public ISyringeVerificationResultsRepository SyringeVerificationResultsRepository { get; private set; }
        public IApplicationsRepository ApplicationsLoaded { get; private set; }
        public string ErrorMessage { get; internal set; }
        public InputValueProvider InputValueProvider { get; private set; }
        public IWeightProvider WeightProvider { get; private set; }
        public bool IsWarningMessage { get; set; }
        public VolumeCalibrationType VolumeCalibrationType { get; set; }
        internal CellOverflowManager OverflowManager { get; private set; }

        public bool IsLevelingHasBeenDeactivated { get; set; }
    }
}
