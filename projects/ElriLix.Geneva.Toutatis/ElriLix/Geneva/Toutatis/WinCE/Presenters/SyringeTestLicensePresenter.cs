/*
 * Checks for a stored syringe test license that matches the device's network hardware address, and
 * lets the user enter and store a new key when none is valid. At construction it reads the MAC
 * address from the motherboard information and shows it with the software version. It then
 * validates the first line of a license text file on device flash, and the view shows the
 * no-valid-license messages when that check fails. On Enter the typed key is validated against the
 * same address; on success it is written to the file and navigation moves to the success profile,
 * otherwise warnings are shown.
 */
using System;
using System.IO;
using System.Security;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeTestLicensePresenter : Presenter<ISyringeTestLicense>
    {
        /// <summary>
        /// Directory resolved through PathHelper.DevicePath and combined with FileName to form the
        /// license file path.
        /// </summary>
        private const string FilePath = @"\IFLASH\Toutatis";
        private const string FileName = "Syringe Test License.txt";

        private readonly IMotherBoardInformation _motherBoardInfo;

        /// <summary>
        /// Address exactly as the motherboard reports it; this form is shown in the view.
        /// </summary>
        private string _macaddress;
        
        private string _licenseKey;

        /// <summary>
        /// The same address with every occurrence of Resources.Hyphen removed; keys are validated
        /// against this form.
        /// </summary>
        private string _macAddress;

        private string _licKeyPath;

        public SyringeTestLicensePresenter(ISyringeTestLicense view, IMotherBoardInformation motherBoardInfo, ISystemSettingsProvider settingsProvider, Business.Processes.ToutatisInstrument instrument) : base(view, instrument)
        {
            _motherBoardInfo = motherBoardInfo;
            SettingsProvider = settingsProvider;
            // Runs during construction, so the view already has the address, version and license
            // messages before InitializePresentation runs.
            LoadInformationOnMacandVer();
        }

        private void LoadInformationOnMacandVer()
        {
            _licKeyPath = Path.Combine(PathHelper.DevicePath(FilePath), FileName);
           
            View.SpinButtonInFocus();
          
            _macaddress = _motherBoardInfo.MacAddress;
            View.MacAddress = _macaddress;
            
            _macAddress = _macaddress.Replace(Resources.Hyphen, string.Empty);
          
            View.Version = Instrument.SoftwareVersion;

            // A missing file, an empty file (first line null) and a key that fails validation all
            // produce the same pair of messages.
            if (File.Exists(_licKeyPath))
            {
                // The file is opened and read twice: once for the null check and once to obtain
                // the key.
                if (GetLicense() != null)
                {
                    _licenseKey = GetLicense();
                    var valid = ValidateLicense(_macAddress, _licenseKey);
                    if (!valid)
                    {
                        View.DisplayMessage1 = Resources.NoValidLicenseFound;
                        View.DisplayMessage2 = Resources.LicenseAlreadyPresent;
                    }
                    else
                    {
                        // A valid stored key leaves the messages unset; TerminatePresentation in
                        // this class has an empty body.
                        TerminatePresentation();
                    }
                }
                else
                {
                    View.DisplayMessage1 = Resources.NoValidLicenseFound;
                    View.DisplayMessage2 = Resources.LicenseAlreadyPresent;
                }
            }
            else
            {
                View.DisplayMessage1 = Resources.NoValidLicenseFound;
                View.DisplayMessage2 = Resources.LicenseAlreadyPresent;
            }
        }

        /// <summary>
        /// Delegates to the key generator's check of the key against the identifier; both callers
        /// pass the hyphen-free MAC address.
        /// </summary>
        public bool ValidateLicense(string id, string licenseKey)
        {
            var valid = SyringeTestLicenseKeyGenerator.LicenseKeyGenerator.ValidateKey(id, licenseKey);
            return valid;
        }

        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.GoodWater);
            Logger.Log(LoggerSeverity.Debug, LoggerCategory.Navigator, "{0}.InitializePresentation", this);
        }

        protected override void UpdateButtonsState()
        {
            // Enter is offered under every profile except None.
            var enterButtonState = ButtonState.Invalid;

            switch (Profile)
            {
                case NavigationProfile.SyringeTestLicense:
                    enterButtonState = ButtonState.Enter;
                    break;

                case NavigationProfile.None:
                    enterButtonState = ButtonState.Invalid;
                    break;

                default:
                    enterButtonState = ButtonState.Enter;
                    break;
            }

            View.SetButtonsState(ButtonState.Cancel, ButtonState.Home, enterButtonState);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Enter:
                    // The typed key is checked before the file is touched, so an invalid key never
                    // replaces a stored one.
                    var valid = ValidateLicense(_macAddress, View.SpinButtonValue);
                    if (valid)
                    {
                        try
                        {
                            // A writer created from a path alone replaces any existing file, so
                            // afterwards the file holds only the new key on a single line.
                            var sw = new StreamWriter(_licKeyPath);
                            sw.WriteLine(View.SpinButtonValue);
                            sw.Close();
                            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.SyringeTestLicenseKeyUpdateSuccessful);
                        }
                        catch (Exception ex)
                        {
                            // Each write failure shows a warning, and pressing OK on it returns to
                            // the license entry profile.
                            if (ex is ArgumentNullException)
                            {
                                View.ShowUserMessageBox(Resources.LicenseKeyEmpty, UserMessageBoxType.Warning, state =>
                                {
                                    if (state == ButtonState.Ok)
                                    {
                                        OnNavigationRequested(NavigationMode.Profile,
                                    NavigationProfile.SyringeTestLicense);
                                    }
                                });
                            }
                            if (ex is ArgumentException || ex is ObjectDisposedException || ex is UnauthorizedAccessException || ex is SecurityException ||
                                ex is IOException)
                            {
                                View.ShowUserMessageBox(Resources.ErrorInLicenseKeyUpdation, UserMessageBoxType.Warning, state =>
                                {
                                    if (state == ButtonState.Ok)
                                    {
                                        OnNavigationRequested(NavigationMode.Profile,
                                                NavigationProfile.SyringeTestLicense);
                                    }
                                });
                            }
                        }
                    }
                    else
                    {
                        // The invalid-key box navigates Home only when it is closed with Back; any
                        // other button leaves this screen in place.
                        View.ShowUserMessageBox(Resources.InvalidLicenseKeyMessage, UserMessageBoxType.Warning, state =>
                        {
                            if (state == ButtonState.Back)
                            {
                                OnNavigationRequested(NavigationMode.Profile, NavigationProfile.Home);
                            }
                        });    
                    }
                    break;
                case ButtonState.Back:
                case ButtonState.Menu:
                    OnNavigationRequested(NavigationMode.Menu);
                    break;
                case ButtonState.Cancel:
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        
        private string GetLicense()
        {
            // Returns only the first line, or null for an empty file; the reader is disposed when
            // the method returns.
            using (var sr = new StreamReader(_licKeyPath))
            {
                return sr.ReadLine();
            }
        }

        protected override void TerminatePresentation()
        {
        }

        /// <summary>
        /// Assigned in the constructor and not read anywhere in this class.
        /// </summary>
        protected ISystemSettingsProvider SettingsProvider { get; private set; }
    }
}
