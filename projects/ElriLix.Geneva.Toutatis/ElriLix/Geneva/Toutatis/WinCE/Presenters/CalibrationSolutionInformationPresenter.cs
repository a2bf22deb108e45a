/*
 * Shows a read-only summary of an electrode calibration before it starts: the electrode name, the
 * buffer set and its solutions, and the recognized buffers or standards. All of it is read from
 * the calibration data of the run's sequencer. The sequencer is handed to the base presenter and
 * is also kept here with its calibration-specific type so that data can be read. Button presses
 * become either a back navigation or a user choice passed to SetUserChoice.
 */
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CalibrationSolutionInformationPresenter
        : SequencablePresenter<ICalibrationSolutionInformationView>
    {
        private readonly RunContext _context;
        private readonly ElectrodeCalibrationSequencer _sequencer;

        public CalibrationSolutionInformationPresenter(
            ICalibrationSolutionInformationView view, 
            RunContext context, 
            ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            _context = context;
            // This is the same sequencer given to the base constructor, kept as
            // ElectrodeCalibrationSequencer so InitializePresentation can read CalibrationData.
            _sequencer = _context.AnalysisSequencer 
                as ElectrodeCalibrationSequencer;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            
            HomeButtonState = true;
            View.Text = Resources.ElectrodeCalibration;
            View.SetTitleIcon(TitleIcon.Calibrate);
            View.ElectrodeDescriptionTitle = Resources.CalibrationElectrodeTitle;

            // The format call has no arguments, so it only returns the resource text; the measure
            // provider's name is then appended after a space.
            View.ElectrodeDescription = string.Format(CultureInfo.CurrentCulture,
                Resources.ElectrodeTitle) + " " + _context.MeasureProvider.Name;

            View.BuffersTypeTitle = Resources.CalibrationBufferSetTitle;
            View.BuffersType = _sequencer.CalibrationData.CalibrationSolutionSetName;
            View.BuffersInformation = _sequencer.CalibrationData.CalibrationSolutionsNames;
            View.Recognized = _sequencer.CalibrationData.RecognizedBuffersOrStandards;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(
                ButtonState.Home,
                ButtonState.Start,
                ButtonState.None);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.GoBack);
                    break;

                // Select and Start lead to the same choice, so either key starts the calibration;
                // Home ends the sequence with Exit instead of navigating.
                case ButtonState.Select:
                case ButtonState.Start:
                    SetUserChoice(UserChoice.Start);
                    break;

                case ButtonState.Home:
                    SetUserChoice(UserChoice.Exit);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
