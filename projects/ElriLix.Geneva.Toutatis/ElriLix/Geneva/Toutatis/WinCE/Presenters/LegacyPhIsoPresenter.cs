/*
 * Lets the user edit the legacy pH iso value on a numeric input view with one decimal and bounds
 * of 0 to 14. InitializePresentation copies the current value from the shared LegacyArguments into
 * the view. On Select the entered value is checked against the bounds, written back to
 * LegacyArguments with DataModified set, and navigation moves on under the test-running profile.
 * Validate only navigates backward and stores nothing. When the smart probe is a legacy adapter,
 * the Validate button is hidden and Select continues instead of moving forward.
 */
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter for the legacy pH iso parameter.
    /// </summary>
    public class LegacypHisoPresenter : LegacyPresenter<INumericalInputView>
    {
        /// <summary>
        /// Both bounds are inclusive: 14.0 and 0.0 are accepted, while 14.1 or -0.1 are rejected in
        /// ProcessButtonSelected.
        /// </summary>
        private const double MaximumPhIso = 14.0;
        private const double MinimumPhIso = 0.0;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LegacypHisoPresenter"/> class.
        /// </summary>        
        /// <param name="view">View object related to this presenter.</param>
        /// <param name="legacyArguments">Legacy arguments.</param>
        /// <param name="smartProbeConnector">Smart probe connector.</param>
        /// <param name="instrument">Toutatis instrument.</param>
        public LegacypHisoPresenter(INumericalInputView view,
            LegacyDataArguments legacyArguments, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            : base(view, legacyArguments, smartProbeConnector, instrument)
        {
        }
        #endregion

        #region Presenter<view> implementation

        /// <summary>
        /// Initialize the presentation of the legacy pH iso parameter.
        /// </summary>
        protected override void InitializePresentation()
        {
            HomeButtonState = false;
            View.Text = Resources.LegacySettings;
            View.ValueName = Resources.LegacyPhIso;
            View.Resolution = Resolution.OneDecimal;
            // The view starts from the value already held in LegacyArguments, so an unchanged
            // Select stores the same value again.
            View.Value = LegacyArguments.PhIso;
            View.Unit = Resources.LegacyPh;
            View.Maximum = MaximumPhIso;
            View.Minimum = MinimumPhIso;
        }

        /// <summary>
        /// Update the buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            // With a legacy adapter the left button is empty, which leaves Select as the only way
            // to leave this screen.
            View.SetButtonsState(SmartProbe.IsLegacyAdapter
                                     ? ButtonState.None
            				                     : ButtonState.Validate,
			    ButtonState.None,
			    ButtonState.Select);
        }

		/// <summary>
		/// Process the button selected.
		/// </summary>
		/// <param name="buttonState">Button selected.</param>
		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			CultureInfo invariant = CultureInfo.InvariantCulture;
			switch (buttonState)
			{
				// Leaves the screen without touching LegacyArguments, so DataModified keeps its
				// previous value.
				case ButtonState.Validate:
					OnNavigationRequested(NavigationMode.Backward);
					break;

                case ButtonState.Select:

                     //Check if value entered is above or below limits
					double maximum = MaximumPhIso;
                    // A value above the maximum only shows a message and returns, so the user
                    // stays here to correct it.
                    if (!double.IsNaN(maximum) && View.Value > maximum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooHigh,
							UserMessageBoxType.Ok, null);
                        return;
                    }

                    double minimum = MinimumPhIso;
                    if (!double.IsNaN(minimum) && View.Value < minimum)
                    {
                        View.ShowUserMessageBox(Resources.ValueEnteredTooLow,
							UserMessageBoxType.Ok, null);
                        return;
                    }

					Logger.Log(LoggerSeverity.Information,
					           string.Format(invariant,
					                         "{0}.ProcessButtonSelected: Select, value={1}", this, View.Value), "KEY");
                    // The value is stored only after both bound checks pass, and the modified flag
                    // is set together with it.
                    LegacyArguments.PhIso = View.Value;
                    LegacyArguments.DataModified = true;

                    // A legacy adapter continues within the sequence; any other probe moves
                    // forward. Both use the TestRunning profile.
                    OnNavigationRequested(SmartProbe.IsLegacyAdapter ? NavigationMode.Continue : NavigationMode.Forward, NavigationProfile.TestRunning);
					break;

				default:
					Logger.Log(LoggerSeverity.Warning,
					           string.Format(invariant,
					                         "{0}.ProcessButtonSelected: Unknown button state: {1}", this, buttonState),
					           "KEY");
					// Unhandled buttons are logged as warnings and passed on to the base
					// presenter.
					base.ProcessButtonSelected(buttonState);
					break;
			}
		}
        #endregion
    }
}
