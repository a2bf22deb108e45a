/*
 * Shows a persistent saving or resetting notice and does the legacy probe work on a below-normal
 * background thread, so the UI thread is not blocked. If the probe is still a legacy adapter, it
 * is converted back to a standard probe and disconnected. Otherwise the legacy parameters are
 * saved or the adapter is reset, depending on the parameter id. Every view change and navigation
 * from that thread goes through the view's synchronization context. The probe reference and home
 * flag are cleared once the work is done.
 */
#region Using Directives
using System;
using System.Threading;
using ElriLix.Geneva.Common;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter for the legacy settings.
    /// </summary>
    public class LegacySetPresenter : Presenter<ILaunchView>
    {
        /// <summary>
        /// Supplies the parameter id, the values to save and the probe; DelayForExit clears its
        /// probe reference and HomeButtonPressed flag when it finishes.
        /// </summary>
        private readonly LegacyDataArguments _legacyArguments;
        /// <summary>
        /// Not readonly because DelayForExit drops the reference after use.
        /// </summary>
        private ISmartProbe _smartProbe;

        /// <summary>
        /// Initializes a new instance of the LegacySetPresenter class.
        /// </summary>
        /// <param name="view">The view designed for test launching.</param>
        /// <param name="legacyArguments">The legacy arguments.</param>
        /// <param name="instrument">The instrument.</param>
        public LegacySetPresenter(ILaunchView view, LegacyDataArguments legacyArguments, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _legacyArguments = legacyArguments;
            if (_legacyArguments == null)
            {
                throw new ArgumentNullException("legacyArguments");
            }

            // A null probe casts to null without error and is caught by the check below; an object
            // that is not an ISmartProbe throws InvalidCastException here instead.
            _smartProbe = (ISmartProbe)_legacyArguments.LegacyIntellicalProbe;
            if (_smartProbe == null)
            {
                throw new ArgumentException("Legacy Adapter probe is a null reference.");
            }
        }

        /// <summary>
        /// Initializes this presenter.
        /// </summary>
        protected override void InitializePresentation()
        {
            HomeButtonState = true;
            View.Text = Resources.LegacySettings;
            View.Message = string.Empty;
            // Any id other than LegacyAdapterReset shows the saving text.
            View.ShowPersistentInformationBox(_legacyArguments.ParameterId == ParameterId.LegacyAdapterReset
                ? Resources.LegacyResetting
                : Resources.LegacySavingInformation);

            // As a background thread it does not keep the process alive if the application exits
            // while the probe work is running.
            var delayThread = new Thread(DelayForExit)
            {
                Name = "Legacy Delay Exit",
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };
            delayThread.Start();
        }

        /// <summary>
        /// Runs on the delay thread, so no view or navigation call is made directly from here.
        /// </summary>
        private void DelayForExit()
        {
            // A probe still in legacy-adapter mode is converted and disconnected; nothing is saved
            // in that case, and navigation goes home.
            if (_smartProbe.IsLegacyAdapter)
            {
                _smartProbe.LegacyAdapterToStandardIntelliCal(_legacyArguments);
                _smartProbe.LegacyAdapterDisconnect();
                View.SynchronizationContext.Send(() => OnNavigationRequested(NavigationMode.Home));
            }
            else
            {
                  // Save all parameters
                if (_legacyArguments.ParameterId == ParameterId.pH)
                {
                    // Only pH also saves the isopotential value; ORP and ISE save name and manual
                    // temperature, and any other id resets the adapter.
                    _smartProbe.SaveLegacyParameters(_legacyArguments.Name, _legacyArguments.ManualTemperature, _legacyArguments.PhIso);
                }
                else if (_legacyArguments.ParameterId == ParameterId.ORP || _legacyArguments.ParameterId == ParameterId.ISE)
                {
                    _smartProbe.SaveLegacyParameters(_legacyArguments.Name, _legacyArguments.ManualTemperature);
                }
                else
                {
                    _smartProbe.LegacyAdapterReset();
                }

                // A reset ends on a final message with only Quit enabled and goes home when the
                // message is acknowledged.
                if (_legacyArguments.ParameterId == ParameterId.LegacyAdapterReset)
                {
                    View.SynchronizationContext.Send(() =>
                    {
                        View.HidePersistentInformationBox();
                        View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.Quit);
                        View.ShowUserMessageBox(Resources.LegacyFinalResetMessage, UserMessageBoxType.Ok, state => OnNavigationRequested(NavigationMode.Home));
                    });
                }
                else
                {
                    View.SynchronizationContext.Send(() => OnNavigationRequested(_legacyArguments.HomeButtonPressed
                            ? NavigationMode.Home
                            : NavigationMode.Backward));
                }
            }
            // Cleared after the navigation request so the shared arguments object keeps neither
            // this probe nor a stale home flag.
            _smartProbe = null;
            _legacyArguments.LegacyIntellicalProbe = null;
            _legacyArguments.HomeButtonPressed = false;
        }

        /// <summary>
        /// Updates the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // No buttons are offered while the background work runs; only DelayForExit navigates
            // away.
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
        }

    }
}
