/*
 * Asks for the test environment's pressure in KPa before a syringe verification run, with one
 * decimal and a range of 0 to 1000. The value setup happens in the constructor and the title is
 * set during initialization. Ok moves forward to the verification run.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	public class SyringeVerificationPressureInputPresenter : Presenter<IMaintenanceInputValueView>
	{
		public SyringeVerificationPressureInputPresenter(IMaintenanceInputValueView view, ToutatisInstrument instrument)
			: base(view, instrument)
		{
            View.SetValueInformation("Enter the pressure of test environment", Resolution.OneDecimal, "KPa", new Range(0, 1000));
        }

		protected override void InitializePresentation()
		{
            View.Text = "Pressure";
		}

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.Ok);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    OnNavigationRequested(NavigationMode.Forward, NavigationProfile.SyringeVerificationRun);
                    break;
                // Other buttons are ignored here and are not passed to the base presenter.
                default:
                    break;
            }
        }
	}
}
