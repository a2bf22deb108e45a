/*
 * Builds a read-only detail page for one stored syringe test result, looked up by the id the
 * repository marks as selected. A general section is filled from the first volume result only.
 * Each volume result then gets its own section with a heading, error figures and one subsection
 * per replicate, and the view is asked to display everything at the end. The heading volume is
 * shown either as a percentage of the burette's syringe size or as the raw volume, depending on
 * the current configuration's volume unit. Home leads to the syringe result menu, and other
 * buttons go to the base presenter.
 */
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// This is the presenter of the syringe test detail result
    /// </summary>
    public class SyringeTestDetailResultPresenter : Presenter<IInformationView>
    {
        #region Private fields

        private readonly ISyringeVerificationResultsRepository _repository;
        private readonly ISyringeTestConfigurationProvider _configurationProvider;
        private readonly IBurette _burette;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new presenter
        /// </summary>
        /// <param name="view">view</param>
        /// <param name="instrument">instrument system</param>
        /// <param name="settings">instrument settings</param>
        /// <param name="context">system context</param>
        /// <param name="configurationProvider">the configuration used</param>
        /// <param name="syringeRepository">the repository of syringe test results</param>
        /// <param name="settingsProvider">the system settings provider</param>
        /// <param name="burette">the burette</param>
        public SyringeTestDetailResultPresenter(IInformationView view, ToutatisInstrument instrument, SystemSettings settings, RunContext context, ISyringeTestConfigurationProvider configurationProvider, ISyringeVerificationResultsRepository syringeRepository, ISystemSettingsProvider settingsProvider, IBurette burette)
            : base(view, instrument)
        {
            _repository = syringeRepository;
            // Enables the Home button that ProcessButtonSelected handles below.
            HomeButtonState = true;
            _configurationProvider = configurationProvider;
            _burette = burette;
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Initializes the presentation
        /// </summary>
        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.SyringeTest);
            // The title text is handed to the view's synchronization context instead of being set
            // directly like the other view calls here.
            View.SynchronizationContext.Post(() =>
                                                 {
                                                     View.Text = Resources.SyringeTestDetailedResults;
                                                 });
            // If no result matches the selected id, the method returns before DisplayInformation,
            // so only the icon and title are set.
            SyringeTestResults syringeResult = _repository.GetItemById(_repository.SelectedResultId);
            if (syringeResult == null)
            {
                return;
            }

            View.AddTitle(Resources.DataLogDetailGeneral);

            // Type, operator, volume and room conditions come from the first entry only; values in
            // later entries are not shown in this section.
            if (syringeResult._syringeTestVolumeResults != null && syringeResult._syringeTestVolumeResults.Any())
            {
                View.AddPairs(1, Resources.DatalogSyringeDetail, syringeResult._syringeTestVolumeResults.FirstOrDefault().SyringeType.ToString());
                View.AddPairs(1, Resources.DataLogDetailOperator, syringeResult._syringeTestVolumeResults.FirstOrDefault().Operator);
                View.AddPairs(1, Resources.DatalogSyringeVolume, syringeResult._syringeTestVolumeResults.FirstOrDefault().SyringeVolume);
                View.AddPairs(1, Resources.DatalogBarometricPressure, syringeResult._syringeTestVolumeResults.FirstOrDefault().BarometricPressure);
                View.AddPairs(1, Resources.DatalogRoomTemperature, syringeResult._syringeTestVolumeResults.FirstOrDefault().RoomTemperature);
                View.AddPairs(1, Resources.DatalogRoomHumidity, syringeResult._syringeTestVolumeResults.FirstOrDefault().RoomHumidity);
            }

            // A null list is checked again here, and an empty list passes, giving no volume
            // sections but still reaching DisplayInformation.
            if (syringeResult._syringeTestVolumeResults != null)
            {
                foreach (SyringeTestVolumeResult syringeTestVolumeResult in syringeResult._syringeTestVolumeResults)
                {
                    // The size comes from the syringe selected in the current settings, not from
                    // the stored result, and is the divisor for the percent heading.
                    double currentSyringeSizeinuL = _burette.GetSyringeSize(_configurationProvider.CurrentSettings.SyringeSelected);

                    switch (_configurationProvider.CurrentSettings.VolumeUnit)
                    {
                        // Percent heading: a CurrentVolume of 500 with a syringe size of 1000
                        // gives 50 followed by the unit's description, unrounded, unlike the pairs
                        // below.
                        case SyringeVolumeUnit.Percent:       
                            View.AddTitle(Resources.DataLogSyringeDetailFinal +
                                          ((syringeTestVolumeResult.CurrentVolume / currentSyringeSizeinuL) * 100 + EnumHelper.GetDescription(_configurationProvider.CurrentSettings.VolumeUnit)));
                            break;
                        // The volume is concatenated as is, and any other unit value adds no
                        // heading for this entry.
                        case SyringeVolumeUnit.mL:         
                            View.AddTitle(Resources.DataLogSyringeDetailFinal +
                                          syringeTestVolumeResult.CurrentVolume + EnumHelper.GetDescription(_configurationProvider.CurrentSettings.VolumeUnit));
                            break;
                    }                     

                    // The average is rounded to three decimals, microlitre errors to one and
                    // percentage errors to two.
                    View.AddPairs(1, Resources.DatalogAverageMeasurement,
                                  ResolutionHelper.ToString(syringeTestVolumeResult.AverageVolume, Resolution.ThreeDecimals));
                    View.AddPairs(1, Resources.DatalogAverageSysErrorInuL,
                                  ResolutionHelper.ToString(syringeTestVolumeResult.AverageSystematicErrorLimitInuL, Resolution.OneDecimal));
                    View.AddPairs(1, Resources.DatalogAverageSysErrorInPer,
                                  ResolutionHelper.ToString(syringeTestVolumeResult.AverageSystematicErrorLimitInPer, Resolution.TwoDecimals));
                    View.AddPairs(1, Resources.DatalogRandomErrorInuL,
                                  ResolutionHelper.ToString(syringeTestVolumeResult.RandomErrorInuL, Resolution.OneDecimal));
                    View.AddPairs(1, Resources.DatalogRandomErrorInPer,
                                  ResolutionHelper.ToString(syringeTestVolumeResult.RandomErrorInPer, Resolution.TwoDecimals));

                    if (syringeTestVolumeResult.SyringeTestOneReplicateResults.Count > 0)
                    {
                        // Replicates are numbered from 1, and the numbering restarts for each
                        // volume result.
                        int replicateCounter = 1;
                        foreach (SyringeTestOneReplicateResult syringeTestOneReplicateResult in syringeTestVolumeResult.SyringeTestOneReplicateResults)
                        {
                            View.AddTitle(Resources.DataLogDetailReplicate + replicateCounter);
                            View.AddPairs(1, Resources.DatalogReplicateVolume,
                                          syringeTestOneReplicateResult.DispensedVolume.CompleteRepresentation);
                            View.AddPairs(1, Resources.DatalogReplicateTemperature,
                                          syringeTestOneReplicateResult.ProbeTemperature);
                            replicateCounter++;
                        }
                    }
                }
            }
            // Runs only after all titles and pairs are added, and only when a result was found.
            View.DisplayInformation();
        }

        /// <summary>
        /// Updates the buttons state
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // Home on the left, Up and Down to scroll, and nothing on the right.
            View.SetButtonsState(ButtonState.Home, ButtonState.Up | ButtonState.Down, ButtonState.Empty);
        }

        /// <summary>
        /// Processes the button selected
        /// </summary>
        /// <param name="buttonState">selected button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Home:
                    {
                        // Home returns to the syringe result menu instead of using the base
                        // presenter's handling.
                        OnNavigationRequested(NavigationMode.Open, NavigationProfile.MenuSyringeResult);
                        break;
                    }
                default:
                    {
                        base.ProcessButtonSelected(buttonState);
                        break;
                    }
            }
        }

        #endregion
    }
}
