/*
 * Lets the user pick the parameter family for legacy settings and records it in the shared legacy
 * arguments. The list holds three choices whose ids are the Action values. Pressing Ok stores the
 * matching ParameterId and then navigates, with a branch on whether the smart probe is a legacy
 * adapter.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using Business.Processes;
    using Data;
    using Properties;
    using Common.Data;
    using Common.Services;
    using Views;

    /// <summary>
    /// Select the legacy parameter (pH/ORP/ISE).
    /// </summary>
    public class LegacyParameterSelectionPresenter : LegacyPresenter<IListBoxSelectionView>
    {
        /// <summary>
        /// The member order gives the choice ids 0, 1 and 2 that AddChoice registers and that the
        /// Ok handler switches on.
        /// </summary>
        private enum Action
        {
            pH,
            ORP,
            ISE
        };


        public LegacyParameterSelectionPresenter(IListBoxSelectionView view, LegacyDataArguments legacyArguments, ISmartProbeConnector smartProbeConnector, ToutatisInstrument instrument)
            :
            base(view, legacyArguments, smartProbeConnector, instrument)
        {
        }

        #region Presenter implementation

        protected override void InitializePresentation()
        {
            this.HomeButtonState = false;
            this.View.Text = Resources.LegacySettings;
            this.View.WarningMessage = Resources.LegacyNew;
            this.View.SelectionMessage = Resources.LegacyParameterName;
            this.View.AddChoice( (int)Action.pH, Resources.LegacyPh );
            this.View.AddChoice( (int)Action.ORP, Resources.LegacyMetalRedoxColor );
            this.View.AddChoice( (int)Action.ISE, Resources.LegacyIse );
        }

        protected override void UpdateButtonsState()
        {
            // The Info button appears only when the probe is not a legacy adapter; otherwise the
            // left button stays undefined.
            this.View.SetButtonsState(
                this.SmartProbe.IsLegacyAdapter ? ButtonState.Undefined : ButtonState.Info,
                ButtonState.Undefined,
                ButtonState.Ok );
        }

        protected override void ProcessButtonSelected( ButtonState buttonState )
        {
            switch (buttonState)
            {
                case ButtonState.Info:
                    {
                        // Info moves forward to the same profile as the non-adapter Ok path, but
                        // it stores no parameter first.
                        this.OnNavigationRequested( NavigationMode.Forward, NavigationProfile.SelectLegacyParameter );
                        break;
                    }

                case ButtonState.Ok:
                    {
                        switch (this.View.ChoiceSelected)
                        {
                            case (int)Action.pH:
                                this.LegacyArguments.ParameterId = ParameterId.pH;
                                break;

                            case (int)Action.ORP:
                                this.LegacyArguments.ParameterId = ParameterId.ORP;
                                break;

                            // Any id other than pH or ORP selects ISE, including the ISE id
                            // itself.
                            default:
                                this.LegacyArguments.ParameterId = ParameterId.ISE;
                                break;
                        }

                        // With a legacy adapter, the defaults for the chosen parameter are loaded
                        // before the flow continues to refresh the application mode selection.
                        // Without one, the flow moves forward to the legacy parameter profile and
                        // leaves the defaults untouched.
                        if (this.SmartProbe.IsLegacyAdapter)
                        {
                            this.LegacyArguments.SetDefaultValues( LegacyArguments.ParameterId );

                            this.OnNavigationRequested( NavigationMode.Continue,
                                NavigationProfile.RefreshApplicationModeSelection );
                        }
                        else
                        {
                            this.OnNavigationRequested( NavigationMode.Forward, NavigationProfile.SelectLegacyParameter );
                        }

                        break;
                    }

                default:
                    {
                        base.ProcessButtonSelected( buttonState );
                        break;
                    }
            }
        }


        #endregion
    }
}
