namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;

    /// <summary>
    /// This is the Legacy menu presenter.
    /// </summary>
    public abstract class LegacyPresenter<TView> : Presenter<TView> where TView : class, IView
    {
        /// <summary>
        /// Indicates the number of legacy probe connected to the analyzer
        /// </summary>
        protected readonly int NLegacy;

        /// <summary>
        /// The Legacy settings element
        /// </summary>
        protected LegacyDataArguments LegacyArguments;

        /// <summary>
        /// The Smart probe
        /// </summary>
        protected ISmartProbe SmartProbe;

        /// <summary>
        /// The Smart probe connector
        /// </summary>
        protected ISmartProbeConnector SmartProbeConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyPresenter{TView}"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="view"/>, <paramref name="legacyArguments"/>, or <paramref name="smartProbeConnector"/> was null.</exception>
        /// <param name="view">
        /// The view this presenter views.
        /// </param>
        /// <param name="legacyArguments">
        /// The Legacy arguments
        /// </param>
        /// <param name="smartProbeConnector">The smart probe app connector.</param>
        /// <param name="instrument">The instrument.</param>
        public LegacyPresenter(TView view, LegacyDataArguments legacyArguments, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            LegacyArguments = legacyArguments;
            if (LegacyArguments == null)
            {
                throw new ArgumentNullException("LegacyDataArguments is a null reference.");
            }

            SmartProbeConnector = smartProbeConnector;
            if (SmartProbeConnector == null)
            {
                throw new ArgumentNullException("SmartProbeConnector is a null reference.");
            }

            SmartProbe = (ISmartProbe)LegacyArguments.LegacyIntellicalProbe;

            if (SmartProbe == null)
            {
                // Inspect the legacy smart probes:
                foreach (var intelliCalsmartProbe in SmartProbeConnector)
                {
                    if (intelliCalsmartProbe.IsLegacyAdapterAsIntelliCAL)
                    {
                        NLegacy++;
                        LegacyArguments.LegacyIntellicalProbe = intelliCalsmartProbe;
                    }
                }

                if (NLegacy == 0)
                {
                    throw new ArgumentException("Legacy Adapter probe is a null reference.");
                }

                SmartProbe = (ISmartProbe)LegacyArguments.LegacyIntellicalProbe;
            }
            else
            {
                NLegacy = 1;
            }

            SmartProbeConnector.ElectrodeDisconnected += ElectrodeDisconnectedHandler;
        }

        /// <summary>
        /// Electrode disconnect handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event args</param>
        private void ElectrodeDisconnectedHandler(object sender, EventArgs e)
        {
            // did the intellicalProbe really disconnect? make sure it's not in the connector's list
            foreach (var probe in SmartProbeConnector)
            {
                if (probe.Name == SmartProbe.Name)
                {
                    return;
                }
            }

            LegacyArguments.LegacyIntellicalProbe = null;
            View.SynchronizationContext.Send(delegate { OnNavigationRequested(NavigationMode.Notify); });
        }

        /// <summary>
        /// Terminates the presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            SmartProbeConnector.ElectrodeDisconnected -= ElectrodeDisconnectedHandler;
        }
    }
}
