/*
 * Input step that asks for the humidity of the test environment, as a percentage, during syringe
 * verification.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeVerificationHumidityInputPresenter : Presenter<IMaintenanceInputValueView>
    {
        public SyringeVerificationHumidityInputPresenter(IMaintenanceInputValueView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // The value is described once in the constructor: the prompt, the resolution, the
            // percent unit and an allowed range of 0 to 100.
            View.SetValueInformation("Enter the humidity of test environment", Resolution.TooManyDecimals, "%", new Range(0.0d, 100.0d));
        }

        #region Overriden methods

        protected override void InitializePresentation()
        {
            View.Text = "Humidity";
        }

        protected override void UpdateButtonsState()
        {
            // Only the third button is offered, as Skip.
            View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.Skip);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                // Skip goes backward to the temperature input view. Other buttons have no case
                // here and do nothing.
                case ButtonState.Skip:
                    OnNavigationRequested(NavigationMode.Backward, NavigationProfile.GotoSyringeVerificationTemperatureInputView);
                    break;
            }
        }

        #endregion
    }
}
