/*
 * Asks for the sample name of the current run in a text input view and, on Ok, writes it to the
 * run's solution before moving forward. The title shows either volume calibration or the
 * application name, and the field label depends on the sample analysis type. An empty name is
 * refused with a message box and the view stays open. Cancel moves forward without changing the
 * stored name.
 */
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class RunSampleNamePresenter : Presenter<IAlphaInputView>
    {
        private const string ClassName = "RunSampleNamePresenter";
        private readonly RunContext _context;
            
        public RunSampleNamePresenter(
            IAlphaInputView view, 
            RunContext context, 
            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _context = context;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            
            View.SetTitleIcon(TitleIcon.Recipe);
            HomeButtonState = false;

            // Any volume calibration type other than None replaces the application name in the
            // title.
            if (_context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                View.Text = Resources.VolumeCalibration;
            }
            else
            {
                View.Text = _context.Application.Name;
            }

            // The field starts with the solution's current name, so pressing Ok without editing
            // keeps that name.
            View.Value = _context.Solution.Name;

            // Both calibration types share the QC sample label, DefineBlank gets the blank label,
            // and every other type falls back to the plain sample name label.
            switch (_context.SampleAnalysisType)
            {
                case SampleAnalysisType.CalibrationWithBlank: // Check standard within sample mode
                case SampleAnalysisType.Calibration:  // Qc standard within Qc mode
                    View.ValueName = Resources.ApplicationEdit_QCSampleName;
                    break;

                case SampleAnalysisType.DefineBlank:
                    View.ValueName = Resources.BlankSampleName;
                    break;

                default:
                    View.ValueName = Resources.SampleName;
                    break;
            }
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(
                ButtonState.Cancel, 
                ButtonState.Keyboard,
                ButtonState.Ok);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    // Cancel navigates forward just as Ok does, but skips both the validation and
                    // the write to the solution name.
                    OnNavigationRequested(NavigationMode.Forward);
                    break;

                case ButtonState.Ok:
                    Logger.Log(LoggerSeverity.Information, "NAV", "{0}.ProcessButtonSelected: value='{1}'", ClassName, View.Value);

                    if (string.IsNullOrEmpty(View.Value))
                    {
                        View.ShowUserMessageBox(Resources.SampleNameEmpty,
                            UserMessageBoxType.MessageBoxOK, null);
                    }
                    else
                    {   
                        _context.Solution.Name = View.Value;
                        OnNavigationRequested(NavigationMode.Forward);
                    }
                    
                    break;

                // Select is caught here and does nothing, so it never reaches the base handler.
                case ButtonState.Select:
                    break;
                    
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
