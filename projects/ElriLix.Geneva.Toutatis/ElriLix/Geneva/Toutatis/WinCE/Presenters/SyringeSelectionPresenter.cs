/*
 * Shows a two-entry syringe list and stores the chosen syringe in the syringe test configuration.
 * InitializePresentation builds both choices, marks the second one as not available when the
 * burette reports fewer than two syringes, and resets the instrument's current process. Continue
 * maps the selected index to a syringe id, saves it, resets the volumes and moves on to the
 * verification confirmation. Back goes to the syringe homing start profile.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Lets the user choose a syringe.
    /// </summary>
    public class SyringeSelectionPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Runtime type name, used in the navigation log line so that a derived class logs under
        /// its own name.
        /// </summary>
        readonly string _className;

        /// <summary>
        /// Syringe configuration provider
        /// </summary>
        private ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyringeSelectionPresenter"/> class.
        /// </summary>
        /// <param name="view">
        /// The view to which this presenter is bound.
        /// </param>
        /// <param name="instrument">
        /// The instrument.
        /// </param>
        public SyringeSelectionPresenter(
            IListBoxSelectionView view,
            ToutatisInstrument instrument,
            ISyringeTestConfigurationProvider syringeTestConfigurationProvider
            )
            : base(view, instrument)
        {
            _className = GetType().Name;

            _syringeTestConfigurationProvider = syringeTestConfigurationProvider;
        }

        /// <summary>
        /// Initializes the presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            // Set title icon.
            View.SetTitleIcon(TitleIcon.SyringeSelection);

            // Information log
            Logger.Log(
                LoggerSeverity.Information,
                string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className),
                "NAV");

            HomeButtonState = false;

            // With two or more syringes both choices keep their default appearance. With fewer,
            // syringe 1 is marked available and syringe 2 not available, but both entries are
            // still added, so choice indices 0 and 1 always exist.
            if (Instrument.Burette.SyringesCount > 1)
            {
                View.AddChoice(0, Resources.Syringe1);
                View.AddChoice(1, Resources.Syringe2);
            }
            else
            {
                View.AddChoice(0, Resources.Syringe1, ChoiceAppearence.Available);
                View.AddChoice(1, Resources.Syringe2, ChoiceAppearence.NotAvailable);
            }

            View.Text = Resources.SyringeVerification;
            View.SelectionMessage = Resources.SelectSyringeToVerify;
            Instrument.CurrentProcess = ToutatisProcess.None;
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Back, ButtonState.Empty, ButtonState.Continue);
        }

        /// <summary>
        /// Processes the button selected.
        /// </summary>
        /// <param name="buttonState">
        /// State of the button.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Continue:
                {
                    // Index 0 maps to syringe one and any other index to syringe two, so a
                    // selection of 1 gives SyringeId.Two.
                    _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected = View.ChoiceSelected == 0 ?
                            SyringeId.One :
                            SyringeId.Two;

                    // The selection is saved first, and only then are the volumes reset for the
                    // syringe now stored in the settings.
                    _syringeTestConfigurationProvider.Save();
                    _syringeTestConfigurationProvider.ResetVolumesAsPerSyringeSelected();
                    OnNavigationRequested(NavigationMode.Continue, NavigationProfile.SyringeVerificationConfirmation);
                    break;
                }

                case ButtonState.Back:
                {
                    // Back does not use the Back mode; it navigates forward to the syringe homing
                    // start profile.
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SyringeHomingStart);

                    break;
                }

                default:
                {
                    // Any other button, Home included, gets the base class handling.
                    base.ProcessButtonSelected(buttonState);

                    break;
                }
            }
        }
    }
}
