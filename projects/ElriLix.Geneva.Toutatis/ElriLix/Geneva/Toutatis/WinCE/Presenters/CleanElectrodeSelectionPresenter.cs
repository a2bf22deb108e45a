/*
 * Starts cleaning of a PtPt electrode and records the probe to clean in the shared
 * CleaningElectrodeData. The constructor keeps only the connected smart probes whose parameter is
 * PtPt. With several such probes the user picks one from a list. Otherwise the first probe is
 * used, a dilution instruction is shown, and a background thread posts navigation to the next
 * cleaning step onto the view's context.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CleanElectrodeSelectionPresenter : Presenter<IListBoxSelectionView>
    {
        private readonly CleaningElectrodeData _cleaningElectrodeData;
        private readonly List<ISmartProbe> _probesPtPt;
        private readonly string _className;

        public CleanElectrodeSelectionPresenter(IListBoxSelectionView view, CleaningElectrodeData cleaningElectrodeArguments, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // The type name is used in the log text written at initialization.
            _className = GetType().Name;
            _probesPtPt = new List<ISmartProbe>();
            _cleaningElectrodeData = cleaningElectrodeArguments;
            // Probes are kept in connector order, so choice id i in the view maps to
            // _probesPtPt[i].
            foreach (var smartProbe in smartProbeConnector)
            {
                if (smartProbe.ParameterId == ParameterId.PtPt)
                {
                    _probesPtPt.Add(smartProbe);
                }
            }
        }
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className), "NAV");
            HomeButtonState = true;
            View.Text = Resources.CleanPtPtElectrode;
            View.SetTitleIcon(TitleIcon.Generic);

            View.WarningMessage = string.Empty;

            // The instrument's current process is set to electrode cleaning before the screen
            // content is built.
            Instrument.CurrentProcess = ToutatisProcess.CleanElectrode;
            if (_probesPtPt.Count > 1)
            {
                View.SelectionMessage = Resources.CleanPtPtSelection;
                var i = 0;
                foreach (var probePtPt in _probesPtPt)
                {
                    // The choice id is the list index, which Select uses to pick the probe.
                    View.AddChoice(i, probePtPt.Name);
                    i++;
                }
                // save the best candidate.
                _cleaningElectrodeData.SelectedSmartProbe = _probesPtPt[0];
            }
            else
            {
                View.SelectionMessage = string.Empty;
                var message = string.Format(CultureInfo.CurrentCulture, "\r\n{0}", Resources.CleanPtPtPutInDilute);
                View.ShowUserMessageBox(message, UserMessageBoxType.YesNo, null);
                _cleaningElectrodeData.SelectedSmartProbe = _probesPtPt[0];

                // A background, below-normal priority thread does not keep the process alive on
                // exit.
                Thread cleanTimer = new Thread(DelayForContinue);
                cleanTimer.Name = "Probe Clean Delay";
                cleanTimer.IsBackground = true;
                cleanTimer.Priority = ThreadPriority.BelowNormal;
                cleanTimer.Start();

            }
        }

        private void DelayForContinue()
        {
            // Send runs the navigation on the view's synchronization context, and the worker
            // thread waits until it completes.
            View.SynchronizationContext.Send(() => OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CleanPtPtStep2));
        }
        protected override void UpdateButtonsState()
        {
            // The button layout follows the same probe count test as InitializePresentation.
            if (_probesPtPt.Count > 1)
            {
                View.SetButtonsState(ButtonState.Continue, ButtonState.Home, ButtonState.Select);
            }
            else
            {
                View.SetButtonsState(ButtonState.Back, ButtonState.NoButton, ButtonState.Warning);
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Continue:
                    OnNavigationRequested(NavigationMode.Pop);
                    break;

                case ButtonState.Select:
                    // ChoiceSelected indexes straight into the probe list, matching the ids given
                    // in InitializePresentation.
                    _cleaningElectrodeData.SelectedSmartProbe = _probesPtPt[View.ChoiceSelected];
                    OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CleanPtPtStep2);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
