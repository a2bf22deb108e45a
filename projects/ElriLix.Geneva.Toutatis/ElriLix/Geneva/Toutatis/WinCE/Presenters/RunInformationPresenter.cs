/*
 * Fills a read-only information page for a run from the shared RunContext and the instrument, then
 * lets the user go home or move on. InitializePresentation adds entries in this order: a header
 * for volume calibration or sample analysis, a syringe warning, each active electrode with its
 * calibration data, each titrant with its last calibration and any back-titration titrants, and
 * finally the blank. View.DisplayInformation is called only after every entry has been added. The
 * button handlers turn Home into a Forward navigation request and the next-step button into a user
 * choice passed through SetUserChoice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    ///   RunInformation presenter.
    /// </summary>
    public class RunInformationPresenter : SequencablePresenter<IInformationView>
    {
        /// <summary>
        /// Shared run state read throughout InitializePresentation. The constructor requires its
        /// Application and AnalysisSequencer to be set.
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// Initializes a new instance of <see cref="RunInformationPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="context">The <see cref="RunContext"/>.</param>
        /// <param name="instrument">The managed <see cref="ToutatisInstrument"/>.</param>
        /// <exception cref="ArgumentException">Run context has no application
        /// or
        /// Run context has no analysis sequencer.</exception>
        public RunInformationPresenter(IInformationView view, RunContext context,
            ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            // By this point the base constructor has already received context.AnalysisSequencer.
            // These checks reject a context without an application or a sequencer with
            // ArgumentException.
            _context = context;
            if (_context.Application == null)
            {
                throw new ArgumentException("Run context has no application");
            }

            if (_context.AnalysisSequencer == null)
            {
                throw new ArgumentException("Run context has no analysis sequencer");
            }
        }

        /// <summary>
        ///   Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // The Home button is enabled on this page, and ProcessButtonSelected turns a press
            // into a Forward request.
            HomeButtonState = true;

            // Volume calibration is tested first, so it wins even when the sequencer is a
            // SampleAnalysisSequencer, and in that case no application header or information lines
            // are added.
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.SetTitleIcon(TitleIcon.VolumetricSyringe);
                View.Text = Properties.Resources.VolumeCalibration;
            }
            else if (_context.AnalysisSequencer is SampleAnalysisSequencer)
            {
                View.SetTitleIcon(TitleIcon.Sample);

                View.AddTitle(
                    WinCEDataResources.Application + ": " + _context.Application.Name);
                View.AddPairs(1, Properties.Resources.ApplicationInformation_Version,
                    _context.Application.DataVersion.ToString(CultureInfo.CurrentUICulture));

                // The status shows the localized original or modified text followed by MotherName,
                // with MotherName in parentheses only for an original application.
                View.AddPairs(1, Properties.Resources.ApplicationInformation_Status,
                    _context.Application.IsOriginal
                        ? string.Format(
                            CultureInfo.CurrentCulture, "{0} ({1})",
                            Properties.Resources.ApplicationInformation_Original,
                            _context.Application.MotherName)
                        : string.Format(
                            CultureInfo.CurrentCulture, "{0} {1}",
                            Properties.Resources.ApplicationInformation_Modified,
                            _context.Application.MotherName));

                // Each line returned by the application's information list becomes one value
                // entry.
                foreach (string line in _context.Application.GetApplicationInformation())
                {
                    View.AddValue(1, line);
                }
            }
            else
            {
                View.SetTitleIcon(TitleIcon.VolumetricSyringe);
            }

            // This check runs for every run type, not only sample analysis, and adds the warning
            // line when the installed syringes do not match what the application expects.
            if (!Instrument.SyringesMatchesApplicationExpectation(_context.Application))
            {
                View.AddValue(1, Properties.Resources.ApplicationLoadBadSyringeTypeInformationMessage);
            }

            IEnumerable<ISmartProbe> activeElectrodes;
            var sampleAnalysisSequencer = _context.AnalysisSequencer as SampleAnalysisSequencer;
            var volumeCalibrationSequencer = _context.AnalysisSequencer as TitrantCalibrationSequencer;

            if (sampleAnalysisSequencer != null)
            {
                // A probe chosen by the user replaces the list of required probes: with one
                // selected, only that probe is shown, otherwise every required probe is.
                activeElectrodes = sampleAnalysisSequencer.UserSelectedSmartProbe != null
                    ? new List<ISmartProbe> { sampleAnalysisSequencer.UserSelectedSmartProbe }
                    : new List<ISmartProbe>(sampleAnalysisSequencer.RequiredSmartProbes);
            }
            else if (volumeCalibrationSequencer != null)
            {
                // A titrant calibration run shows only its user-selected probe.
                activeElectrodes = new List<ISmartProbe> { volumeCalibrationSequencer .UserSelectedSmartProbe };
            }
            else
            {
                // Should not happen
                activeElectrodes = new List<ISmartProbe>();
            }

            // Each probe gets a title line, one pair per calibration-information entry, and an
            // upper-cased expiry title when its calibration has expired.
            foreach (ISmartProbe smartProbe in activeElectrodes)
            {
                string title = string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}: {1}",
                    Properties.Resources.ElectrodeTitle,
                    smartProbe.Name);

                View.AddTitle(title);
                foreach (var calibrationInformation in smartProbe.CalibrationInformation)
                {
                    View.AddPairs(1, calibrationInformation.Key, calibrationInformation.Value);
                }

                if (smartProbe.CalibrationExpired)
                {
                    View.AddTitle(1, Properties.Resources.CalibrationExpired.ToUpper());
                }
            }

            // Lists the titrants, or adds a single no-titrant title when the application has none.
            if (_context.Application.Titrants.Count > 0)
            {
                foreach (var titrant in _context.Application.Titrants)
                {
                    View.AddTitle(Properties.Resources.TitrantTitle + " " + titrant.GetTitrantInformation());

                    // The titer line is added for every titrant from the repository's last
                    // calibration. The date line is added only when the titrant has a calibration
                    // method, and shows the NoData text when no date is recorded.
                    TitrantInformation lastCalibrationResult =
                        _context.ResultsRepository.GetLastTitrantCalibration(titrant);
                    string titrantCalibration = string.Format(
                        CultureInfo.CurrentCulture, "{0} {1}",
                        Properties.Resources.TitrantTiter, lastCalibrationResult.Concentration);
                    View.AddValue(1, titrantCalibration);

                    if (titrant.CalibrationMethod != null)
                    {
                        string lastCalibration = string.Format(
                            "{0} {1}",
                            Properties.Resources.LastTitrantCalibration,
                            lastCalibrationResult.CalibrationDate.HasValue
                                ? TimeExtensions.ToStringChecked(lastCalibrationResult.CalibrationDate.Value)
                                : Properties.Resources.NoData);

                        View.AddValue(
                            1, lastCalibration);
                    }

                    // Expiry is judged from the same last-calibration result used for the lines
                    // above.
                    if (titrant.GetTitrantCalibrationExpired(lastCalibrationResult))
                    {
                        View.AddTitle(1, Properties.Resources.CalibrationExpired.ToUpper());
                    }
                }

                // Only titration methods that have a back titration add lines here.
                IEnumerable<AnalysisTitrationMethod> titrationMethods =
                    _context.Application.Methods.OfType<AnalysisTitrationMethod>().Where(
                        test => test.BackTitration != null);

                foreach (AnalysisTitrationMethod method in titrationMethods)
                {
                    // A manual back titrant gives exactly one line. Otherwise each application
                    // titrant whose UsageId equals the method's AutomaticTitrant gives a line, so
                    // there may be zero or several lines.
                    if (method.BackTitration.ManualTitrant != null)
                    {
                        View.AddValue(
                            1,
                            Properties.Resources.RunInformationBackTitrant +
                            method.BackTitration.ManualTitrant.GetTitrantShortInformation());
                    }
                    else
                    {
                        IEnumerable<string> automaticTitrants =
                            _context.Application.Titrants.Where(titrant => titrant.UsageId == method.BackTitration.AutomaticTitrant).Select(
                            titrant =>
                            Properties.Resources.RunInformationBackTitrant + titrant.GetTitrantShortInformation());
                        foreach (string info in automaticTitrants)
                        {
                            View.AddValue(1, info);
                        }
                    }
                }
            }
            else
            {
                View.AddTitle(Properties.Resources.NoTitrantUsed);
            }

            // The blank section is either a no-blank title, or a title plus the blank's final
            // result formatted by ToBlankDisplay.
            if (_context.Blank == null)
            {
                View.AddTitle(Properties.Resources.ApplicationInformation_NoBlankDefined);
            }
            else
            {
                View.AddTitle(Properties.Resources.ApplicationInformation_Blank);
                View.AddValue(
                    1,
                    _context.Blank.AnalysisResults.Final.ToBlankDisplay());
            }

            // Called once, after every entry above has been added.
            View.DisplayInformation();
        }

        /// <summary>
        /// When overridden in a derived class, updates the state buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Home is always offered, and Right only when the view reports that it can scroll.
            View.SetButtonsState(ButtonState.Home, View.IsScrollable ? ButtonState.Right : 0, 0);
        }

        /// <summary>
        /// Acts upon a selected button.
        /// </summary>
        /// <param name="buttonState">State of the button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Home:
                    // Home is sent as a Forward request with profile None, not as
                    // NavigationMode.Home, so the receiving navigator decides where it leads.
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.None);
                    break;

                // The combined Right|Down value records UserChoice.Next through SetUserChoice.
                case ButtonState.Right | ButtonState.Down:
                    SetUserChoice(UserChoice.Next);
                    break;

                default:
                    // Any other button is handled by SequencablePresenter.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
