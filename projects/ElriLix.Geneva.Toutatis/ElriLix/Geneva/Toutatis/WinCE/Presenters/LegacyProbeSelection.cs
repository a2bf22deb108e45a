/*
 * Lets the user pick which legacy-adapter smart probe to set up, then moves forward to the legacy
 * menu. The base constructor counts the probes flagged IsLegacyAdapterAsIntelliCAL. With several
 * probes, the constructor clears the chosen probe, InitializePresentation lists them, and Enter
 * copies the selected probe's parameter id, name, manual temperature and legacy parameters into
 * the shared LegacyDataArguments. With a single probe, no list is shown: a loading message appears
 * while a background thread pauses, copies the same fields and navigates forward on its own. Menu
 * and Clear clear the chosen probe and navigate back.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// This is the Legacy probe selection presenter.
    /// </summary>
    public class LegacyProbeSelection : LegacyPresenter<IListBoxSelectionView>
    {
        /// <summary>
        /// The probes
        /// </summary>
        private readonly List<ISmartProbe> _probes;

        /// <summary>
        /// The class name
        /// </summary>
        private readonly string _className;

        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyProbeSelection"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="view"/>, or <paramref name="legacyArguments"/>, was null.</exception>
        /// <param name="view">
        /// The view this presenter views.
        /// </param>
        /// <param name="legacyArguments">
        /// The Legacy arguments
        /// </param>
        /// <param name="smartProbeConnector">The smart probe app connector.</param>
        /// <param name="instrument">The instrument.</param>
        public LegacyProbeSelection(
            IListBoxSelectionView view,
            LegacyDataArguments legacyArguments,
            ISmartProbeConnector smartProbeConnector,
            ToutatisInstrument instrument)
            : base(view, legacyArguments, smartProbeConnector, instrument)
        {
            // With several legacy probes, the base constructor leaves the last one found in
            // LegacyIntellicalProbe; clearing it means no probe counts as chosen until Enter is
            // pressed.
            if (NLegacy > 1)
            {
                LegacyArguments.LegacyIntellicalProbe = null;
            }

            _className = GetType().Name;
            // Filled in InitializePresentation, in the same order as the choices added to the
            // view.
            _probes = new List<ISmartProbe>();
        }

        /// <summary>
        /// Initializes a presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className), "NAV");
            HomeButtonState = true;
            View.Text = Resources.LegacySettings;
            View.WarningMessage = string.Empty;
            if (NLegacy > 1)
            {
                View.SelectionMessage = Resources.LegacySelectProbe;
                // Choice indexes follow the order of _probes, so the Enter handler can use
                // View.ChoiceSelected as a direct index into the list.
                int index = 0;
                // Inspect the legacy smart probes:
                foreach (var intelliCalsmartProbe in SmartProbeConnector)
                {
                    if (intelliCalsmartProbe.IsLegacyAdapterAsIntelliCAL)
                    {
                        _probes.Add(intelliCalsmartProbe);
                        View.AddChoice(index, intelliCalsmartProbe.Name);
                        index++;
                    }
                }

                // The first listed probe stays current until the user confirms one with Enter.
                SmartProbe = _probes[0];
            }
            else
            {
                // A single probe needs no choice, so only a loading message is shown;
                // UpdateButtonsState leaves the buttons unchanged in this case.
                View.SelectionMessage = string.Empty;
                string userMessage = string.Format(
                    CultureInfo.CurrentCulture, "{0}\r\n{1}", Resources.LegacyLoadingInformation, Resources.PleaseWait);

                View.ShowUserMessageBox(userMessage, UserMessageBoxType.Information, null);

                // First time we see the legacy smart probe, delay a little to make sure that the app has time to load the identification and calibration files
                _probes.Add((ISmartProbe)LegacyArguments.LegacyIntellicalProbe);
                // A background thread does not keep the process alive if the application exits
                // during the pause.
                var thread = new Thread(DelayForContinue);
                thread.Name = "Legacy Probe Selection";
                thread.IsBackground = true;
                thread.Priority = ThreadPriority.BelowNormal;
                thread.Start();
            }
        }

        /// <summary>
        /// Runs on the thread started by InitializePresentation. After a 200 ms pause it reads the
        /// probe from LegacyArguments again, copies its settings, clears the buttons and asks the
        /// view's thread to navigate forward to the legacy menu.
        /// </summary>
        private void DelayForContinue()
        {
            Thread.Sleep(200);
            SmartProbe = (ISmartProbe)LegacyArguments.LegacyIntellicalProbe;
            LegacyArguments.ParameterId = SmartProbe.ParameterId;
            LegacyArguments.Name = SmartProbe.Name;
            LegacyArguments.ManualTemperature = SmartProbe.ManualTemperature;
            LegacyArguments.PhIso = SmartProbe.GetLegacyParameters();
            // Marks the values just copied from the probe as unmodified.
            LegacyArguments.DataModified = false;

            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
            // Send blocks this thread until the navigation request has run on the view's thread.
            View.SynchronizationContext.Send(() => OnNavigationRequested(NavigationMode.Forward, NavigationProfile.LegacyMenu));
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // With a single probe nothing is set here; the screen moves on by itself from
            // DelayForContinue.
            if (NLegacy > 1)
            {
                View.SetButtonsState(ButtonState.Menu, ButtonState.Down, ButtonState.Enter);
            }
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Enter:
                {
                    // The view's index matches _probes because both were filled in the same loop.
                    SmartProbe = _probes[View.ChoiceSelected];
                        // The probe itself is stored again, because the constructor cleared it
                        // when there were several; the other fields are the same ones
                        // DelayForContinue copies.
                        LegacyArguments.LegacyIntellicalProbe = SmartProbe;
                        LegacyArguments.ParameterId = SmartProbe.ParameterId;
                        LegacyArguments.Name = SmartProbe.Name;
                        LegacyArguments.ManualTemperature = SmartProbe.ManualTemperature;
                        LegacyArguments.PhIso = SmartProbe.GetLegacyParameters();
                        LegacyArguments.DataModified = false;
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.LegacyMenu);
                        break;
                }

                // Leaving without a choice clears the chosen probe before navigating back.
                case ButtonState.Menu:
                case ButtonState.Clear:
                {
                        LegacyArguments.LegacyIntellicalProbe = null;
                        OnNavigationRequested(NavigationMode.Backward);
                        break;
                }

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
                }
        }
    }
}
