namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Globalization;
    using Business.Processes;
    using Common.Data;
    using Data.PCCommunication;
    using Views;
    using Properties;
    using Geneva.WinCE.Tools;

    public class CalibrationProbeInformationPresenter : SequencablePresenter<IInformationView>
    {
        /// <summary>
        /// The current run context
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// The analysis sequencer
        /// </summary>
        private readonly ElectrodeCalibrationSequencer _sequencer;

        /// <summary>
        /// Initializes a new instance of the CalibrationProbeInformationPresenter class.
        /// </summary>
        /// <param name="view">A reference to the CalibrationProbeInformation view</param>
        /// <param name="context">The current RunContext</param>
        /// <param name="instrument">A reference to the instrument</param>
        public CalibrationProbeInformationPresenter(IInformationView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            this._context = context;
            this._sequencer = context.AnalysisSequencer as ElectrodeCalibrationSequencer;
        }

        /// <summary>
        /// Initializes/Setups the presenter
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);

            // The home button is accessible
            this.HomeButtonState = true;

            // Titles
            this.View.Text = Resources.ElectrodeCalibration;
            this.View.SetTitleIcon(TitleIcon.CalibrationElectrode);

            if (this._sequencer.CalibrationData.ElectrodeCalibrationDescription != null)
            {
                // add empty lines for spacing
                for (int i = 0; i < 5; i++)
                {
                    this.View.AddNewLine();
                }

                // Title added to control view
                string title = string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} {1}",
                    Resources.ElectrodeTitle,
                    this._context.MeasureProvider.Name);
                this.View.AddTitle(title);

                // All other Messages from calibration data
                foreach (var item in this._sequencer.CalibrationData.ElectrodeCalibrationDescription)
                {
                    this.View.AddPairs(1, item.Key, item.Value);
                }

                if (this._context.MeasureProvider.CalibrationExpired)
                {
                    this.View.AddTitle(1, Resources.CalibrationExpired.ToUpper());
                }

                this.View.DisplayInformation();
            }
        }

        /// <summary>
        /// Update the current buttons state of the view
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.Next, ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// Process a ToutatisView clicked button
        /// </summary>
        /// <param name="buttonState">The clicked button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.More:
                case ButtonState.Next:
                    this.OnNavigationRequested(NavigationMode.Forward, NavigationProfile.None);
                    break;
                case ButtonState.Cancel:
                case ButtonState.Home:
                    this.SetUserChoice(UserChoice.Exit);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
