/*
 * Asks for the test environment temperature as a value with two decimals, in °C, within the range
 * 0 to 100. The view is configured at construction. The numeric Enter button pushes the syringe
 * verification screen.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeVerificationTemperatureInputPresenter : Presenter<IMaintenanceInputValueView>
    {
        public SyringeVerificationTemperatureInputPresenter(IMaintenanceInputValueView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            View.SetValueInformation("Enter the temperature of test environment", Resolution.TwoDecimals, "°C", new Range(0, 100));
        }

        #region Overrides of Presenter ------------------------------

        protected override void InitializePresentation()
        {
            View.Text = "Temperature";
        }

        protected override void UpdateButtonsState()
        {
            // Only the third button is offered, as the numeric Enter key.
            View.SetButtonsState(ButtonState.NoButton, ButtonState.NoButton, ButtonState.NumericEnter);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // This is the only button handled; any other button is ignored and is not passed
                // to the base class.
                case ButtonState.NumericEnter:                
                    OnNavigationRequested(NavigationMode.Push, NavigationProfile.SyringeVerification);
                    break;
            }
        }

        #endregion
    }
}
