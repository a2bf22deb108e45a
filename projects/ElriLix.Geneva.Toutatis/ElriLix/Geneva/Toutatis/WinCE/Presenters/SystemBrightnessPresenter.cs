using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// SystemBrightness presenter.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not an issue.")]
    public class SystemBrightnessPresenter : Presenter<ISystemBrightness>
    {
        /// <summary>
        /// Screen brightness monitoring and controlling device.
        /// </summary>
        private readonly IBrightness _brightness;

        /// <summary>
        /// Brightness before change.
        /// </summary>
        private readonly int _initialBrightness;

        /// <summary>
        /// Initializes a new instance of the SystemBrightnessPresenter class using the given view, model, icon and message.
        /// </summary>
        /// <param name="view">The view of this presenter.</param>
        /// <param name="brightness">Brightness service.</param>
        /// <param name="instrument">The instrument.</param>
        public SystemBrightnessPresenter(ISystemBrightness view, IBrightness brightness, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (brightness == null)
            {
                throw new ArgumentNullException("brightness");
            }

            _brightness = brightness;
            _initialBrightness = _brightness.GetBrightness();
            View.BrightnessChanged += BrightnessValueChanged;
        }

        /// <summary>
        /// Terminates the presenter.
        /// </summary>
        protected override void TerminatePresentation()
        {
            View.BrightnessChanged -= BrightnessValueChanged;
        }

        /// <summary>
        /// Initialize the view.
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "{0} - InitializePresentation", this), "NAV");
            HomeButtonState = true;
            View.Text = Resources.SystemBrightness;
            View.SetTitleIcon(TitleIcon.Information);
            View.HelpMessage = Resources.SystemBrightnessMessage;
            View.Brightness = _initialBrightness;
        }

        /// <summary>
        /// Updates the state of the buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Cancel, ButtonState.Scroll, ButtonState.Ok);
        }

        /// <summary>
        /// Processes the button selected by the end user.
        /// </summary>
        /// <param name="buttonState">The button selected.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Cancel:
                    _brightness.SetBrightness(_initialBrightness);
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                case ButtonState.Ok:
                    _brightness.SetBrightness(View.Brightness);
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.Setup);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// Event Listener when brightness value changes.
        /// Dynamically changes screen brightness when user moves the scroll nob.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="args">Argument with the value of the changed brightness.</param>
        private void BrightnessValueChanged(object sender, BrightnessEventArgs args)
        {
            _brightness.SetBrightness(args.Brightness);
        }
    }
}
