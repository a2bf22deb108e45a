/*
 * Drives the settings screen. Legacy settings are hidden on KF instruments; on other instruments
 * they are enabled only while a connected smart probe reports IsLegacyAdapterAsIntelliCAL. One
 * handler is subscribed to both probe connect and disconnect events during initialization and
 * removed on termination, and each event re-evaluates the tile.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    public class SettingsPresenter : Presenter<ISettingsView>
    {
        readonly bool _isKF;
        readonly ISmartProbeConnector _smartProbeConnector;

        public SettingsPresenter(ISettingsView view, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // The instrument type is read once at construction and fixes the tile for this
            // presenter's lifetime.
            _isKF = instrument.ModelParameters.InstrumentType == InstrumentType.KF;
            _smartProbeConnector = smartProbeConnector;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.Settings);
            View.Text = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.Settings;
            View.LegacySettingsVisible = !_isKF;

            _smartProbeConnector.ElectrodeConnected += ElectrodeConnectedHandler;
            // Both events share a handler because the tile state is recomputed from all connected
            // probes each time.
            _smartProbeConnector.ElectrodeDisconnected += ElectrodeConnectedHandler;
            RefreshTileLegacySettings();
        }

        protected override void TerminatePresentation()
        {
            _smartProbeConnector.ElectrodeConnected -= ElectrodeConnectedHandler;
            _smartProbeConnector.ElectrodeDisconnected -= ElectrodeConnectedHandler;

            base.TerminatePresentation();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Default, ButtonState.Accept);
        }

        void ElectrodeConnectedHandler(object sender, EventArgs e)
        {
            RefreshTileLegacySettings();
        }

        void RefreshTileLegacySettings()
        {
            // Send runs synchronously on the view's context, so the probe event waits until the
            // view is updated. The tile is disabled first and then enabled if any probe matches,
            // which keeps it disabled on KF instruments.
            View.SynchronizationContext.Send(delegate
            {
                View.LegacySettingsEnabled = false;
                if (_isKF)
                {
                    return;
                }

                foreach (ISmartProbe smartProbe in _smartProbeConnector)
                {
                    if (smartProbe.IsLegacyAdapterAsIntelliCAL)
                    {
                        View.LegacySettingsEnabled = true;
                    }
                }
            });
        }
    }
}
