/*
 * Edits the name of a legacy sensor held in the shared LegacyArguments. The view accepts up to 12
 * letters, digits or symbols and is prefilled with the current name. Select rejects an empty name;
 * otherwise it stores the name and sets DataModified. It then continues to the adapter-to-probe
 * setting screen when the smart probe is a legacy adapter, or goes back otherwise. For a legacy
 * adapter the Cancel slot is Invalid, so Select is the only way forward.
 */
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class LegacyNameIdPresenter : LegacyPresenter<IAlphaInputView>
    {
        public LegacyNameIdPresenter(IAlphaInputView view, LegacyDataArguments legacyArguments,
            ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            : base(view, legacyArguments, smartProbeConnector, instrument)
        {
        }

        protected override void InitializePresentation()
        {
            HomeButtonState = false;
            View.Text = Resources.LegacySettings;
            View.ValueName = Resources.LegacySensorName;

            View.MaximumNumberOfCharacter = 12;
            View.InputMode = AlphaInputMode.AlphaNumericalAndSymbol;

            View.Value = LegacyArguments.Name;
        }

        protected override void UpdateButtonsState()
        {
            // The first slot becomes Invalid for a legacy adapter, so Cancel cannot be chosen in
            // that case.
            View.SetButtonsState(SmartProbe.IsLegacyAdapter ? ButtonState.Invalid : ButtonState.Cancel, ButtonState.AlphaNumericalKeyboard, ButtonState.Select);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    OnNavigationRequested(NavigationMode.Backward);
                    break;
                case ButtonState.Select:
                    // Only null or empty text is rejected; a name made of spaces is accepted.
                    if (string.IsNullOrEmpty(View.Value))
                    {
                        View.ShowUserMessageBox(Resources.LegacySensorNameEmpty, UserMessageBoxType.Warning, null);
                    }
                    else
                    {
                        LegacyArguments.Name = View.Value;
                        // DataModified is set on every accepted Select, even when the name is
                        // unchanged.
                        LegacyArguments.DataModified = true;

                        if (SmartProbe.IsLegacyAdapter)
                        {
                            OnNavigationRequested(NavigationMode.Continue, NavigationProfile.LegacyAdapterToProbeSetting);
                        }
                        else
                        {
                            OnNavigationRequested(NavigationMode.Backward);
                        }
                    }
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
