/*
 * Drives the tap-water rinse step of electrode cleaning by overriding three hooks inherited from
 * CleanElectrodeWaitAcidPresenter. AdditionalInformation shows the rinse instruction in a message
 * box and sends the user's answer to ProcessButtonSelected. Continue navigates forward to
 * electrode conditioning. Escape or Cancel opens a confirmation: Yes navigates back, and any other
 * answer calls AdditionalInformation again, so the instruction reappears. All other button states
 * go to the base handler.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Globalization;
    using Common.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using Properties;
    using Views;

    /// <summary>
    /// Presenter for Clean eletrode wait water
    /// </summary>
    public class CleanElectrodeWaitWaterPresenter : CleanElectrodeWaitAcidPresenter
    {        
        /// <summary>Initializes a new instance of the <see cref="CleanElectrodeWaitWaterPresenter" /> class.</summary>
        /// <param name="view">The CleanElectrodeview associated with this presenter.</param>
        /// <param name="cleaningElectrodeArguments">The cleaning electrode arguments.</param>
        /// <param name="instrument">The instrument interface.</param>
        public CleanElectrodeWaitWaterPresenter(ICleanElectrodeView view, CleaningElectrodeData cleaningElectrodeArguments, ToutatisInstrument instrument) : base(view, cleaningElectrodeArguments, instrument)
        {
        }

        /// <summary>
        /// Sets the view additional information.
        /// </summary>
        protected override void AdditionalInformation()
        {
            // The Home button stays disabled while the rinse instruction is shown, and again each
            // time it is shown after a declined cancel.
            this.HomeButtonState = false;
            // The leading line break starts the instruction text on a new line inside the message
            // box.
            string AdditionalInformationMessage = string.Format(CultureInfo.CurrentCulture, "\r\n{0}", Resources.CleanPtPtPutInTap);
            // Passing ProcessButtonSelected as the callback means pressing Cancel on this box
            // reaches the confirmation branch below.
            this.View.ShowUserMessageBox(AdditionalInformationMessage, UserMessageBoxType.Yes, this.ProcessButtonSelected);
            this.View.HideInformationAndStirringBlock();
        }

        /// <summary>
        /// Handles ContinueButtonPress event
        /// </summary>
        protected override void ContinueButtonPress()
        {
            this.OnNavigationRequested(NavigationMode.Continue, NavigationProfile.CleanPtPtStep5);
        }

        /// <summary>
        /// Handles Cancel Button Press from UserMessageBox
        /// </summary>
        /// <param name="buttonState">Selected Button.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Escape:
                // Escape is treated the same as Cancel.
                case ButtonState.Cancel:
                    // The persistent information box is hidden before the confirmation question is
                    // shown.
                    this.View.HidePersistentInformationBox();
                    this.View.ShowUserMessageBox(Resources.CleanPtPtCancel, UserMessageBoxType.Question, state =>
                    {
                        if (state == ButtonState.Yes)
                        {
                            this.OnNavigationRequested(NavigationMode.Back);
                        }
                        else
                        {
                            // Any answer other than Yes, such as No, rebuilds the rinse
                            // instruction box and again disables the Home button.
                            this.AdditionalInformation();
                        }
                    });
                    break;

                default:
                    // Every other button state uses the inherited handling unchanged.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
