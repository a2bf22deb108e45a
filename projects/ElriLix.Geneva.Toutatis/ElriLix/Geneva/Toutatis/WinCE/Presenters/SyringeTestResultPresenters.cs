using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	/// <summary>
	/// The presenter for the syringe test result view.
	/// </summary>
    public class SyringeTestResultPresenters : Presenter<ISyringeTestResultView>
    {
        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;
        private readonly ISystemSettingsProvider _settingsProvider;
        private readonly SystemSettings _settings;
        private readonly ISmartProbe _smartProbe1;
		private readonly ISmartProbe _smartProbe2;
        private readonly ISyringeVerificationResultsRepository _syringeVerification;
		private readonly List<string> _dispensedVolumeList = new List<string>();
		private IEnumerable<SyringeTestResults> _syringeTestResult;
		private string _dispensedvolume = string.Empty;
        private readonly double _waterTemp;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyringeTestResultPresenters"/> class.
        /// </summary>
        /// <param name="view">View to be managed.</param>
        /// <param name="settingsProvider">System settings.</param>
        /// <param name="instrument">Toutatis instrument.</param>
        /// <param name="settings">System settings.</param>
        /// <param name="configurationProvider">Syringe test configuration.</param>
        /// <param name="probeConnector">Smart probe connector.</param>
        /// <param name="syringeVerificationResultsRepository">Syringe test repository.</param>
        /// <param name="inputValueView">Input view.</param>
        /// <param name="burette">Burette provider.</param>
        public SyringeTestResultPresenters(ISyringeTestResultView view,
            ISystemSettingsProvider settingsProvider, ToutatisInstrument instrument, 
            SystemSettings settings,
			ISyringeTestConfigurationProvider configurationProvider, ISmartProbeConnector probeConnector,
		    ISyringeVerificationResultsRepository syringeVerificationResultsRepository, IMaintenanceInputValueView inputValueView, IBurette burette)
            : base(view, instrument)
		{
            _syringeTestConfigurationProvider = configurationProvider;
            _settings = settings;
            _settingsProvider = settingsProvider;
            view.LoadResultGrid += NewProbeSelectedHandler;
            _syringeVerification = syringeVerificationResultsRepository;
            //To maintain the temperature in between the results
            if (
                _syringeTestConfigurationProvider.CurrentSettings.TempMode.Equals(SyringeTemperatureMode.Manual))
            {
                var waterTempPresenter = new SyringeWaterTempInputPresenter(inputValueView,instrument,_settingsProvider,_syringeTestConfigurationProvider,burette);
                _waterTemp = waterTempPresenter.WaterTemperature;
            }
            
            //To get the smart probe connected
			foreach (ISmartProbe probe in probeConnector)
			{
			    if (_smartProbe1 == null)//Checking whether first probe is connected
			    {
			        _smartProbe1 = probe;
			    }
			    else//second probe connected
			    {
			        _smartProbe2 = probe;
			    }
			}
		}

        /// <summary>
        /// Initialize the presentation of the syringe test result view.
        /// </summary>
        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.SyringeTest);//Set the title icon
            Logger.Log(LoggerSeverity.Trace, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = false;
            View.SyringeType = _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected.ToString();//To display the selected size
            View.SyringeVolume = string.Format("{0} {1}", Instrument.Burette.GetSyringeSize(_syringeTestConfigurationProvider.CurrentSettings.SyringeSelected).ToString(CultureInfo.InvariantCulture), VolumeUnit.mL);//To display the burette size

            if (_syringeTestConfigurationProvider.CurrentSettings.TestMode != SyringeTestMode.DispenseOnly)
            {
                View.Temperature = View.Temperature = _syringeTestConfigurationProvider.CurrentSettings.TempMode.Equals(SyringeTemperatureMode.Manual) ? string.Format("{0} {1}", Math.Round(_waterTemp, 1),
                                         _settingsProvider.CurrentSettings.TemperatureUnit.GetDescription())
                                                         : Resources.Invalid;
            }
            else
            {
                View.Temperature = string.Empty;//To clear the temperature;
            }
                SetCurrentUser(_settings.SelectedUser);//To set the current user  
            
			if (_smartProbe1 != null)//To get the probe connected
			{
				_smartProbe1.MeasureReceived += MeasureReceivedHandler1;
			}
			if (_smartProbe2 != null)//Second probe connected
			{
			    _smartProbe2.MeasureReceived += MeasureReceivedHandler2;
			}

			switch (_syringeTestConfigurationProvider.CurrentSettings.TestMode)
        		{
        		  case SyringeTestMode.DispenseOnly://If test mode selected is BurettePrecision
					View.MainInformation(Resources.SyringeTestCompleted, "",StatusIndicator.Success);
					break;

            		case SyringeTestMode.PartiallyAutomated://Test mode selected is Flexible
						if (SyringeVerificationResultsDao.ResultIds.Count!=0)
						{
							bool statusVolume = GetTestVolumesandStatus(SyringeVerificationResultsDao.ResultIds);
							var dispensedMessage = string.Format("{0}: {1} ", Resources.VolumesTested, _dispensedvolume);
							if (statusVolume)
							{
								View.MainInformation(Resources.SyringeTestFailed, dispensedMessage, StatusIndicator.Failure);
							}
							else
							{
								View.MainInformation(Resources.SyringeTestPassed, dispensedMessage, StatusIndicator.Success);
							}
						}
						else
						{
							View.MainInformation(Resources.SyringeVerificationAborted, string.Empty, StatusIndicator.Invalid);
						}
                    break;

			case SyringeTestMode.FullyAutomated:
				if (SyringeVerificationResultsDao.ResultIds.Count != 0)
				{
					bool statusVolume = GetTestVolumesandStatus(SyringeVerificationResultsDao.ResultIds);
					var dispensedMessage = string.Format("{0}: {1} ", Resources.VolumesTested, _dispensedvolume);
					if (statusVolume)
					{
						View.MainInformation(Resources.SyringeTestFailed, dispensedMessage, StatusIndicator.Failure);
					}
					else
					{
						View.MainInformation(Resources.SyringeTestPassed, dispensedMessage, StatusIndicator.Success);
					}
				}
				else
				{
					View.MainInformation(Resources.SyringeVerificationAborted, string.Empty, StatusIndicator.Invalid);
				}
                       break;
        }
        }

		/// <summary>
		/// Handler for the incoming/new measure event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">The instance containing the event data.</param>
        void MeasureReceivedHandler1(object sender, MeasureReceivedEventArgs args)
		{
			UpdateChannelData(args);
		}

		/// <summary>
		/// Handler for the incoming/new measure event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">The instance containing the event data.</param>
		void MeasureReceivedHandler2(object sender, MeasureReceivedEventArgs args)
		{
			UpdateChannelData(args);
		}

		/// <summary>
		/// Updates the probe channel data.
		/// </summary>
		/// <param name="args"></param>
		private void UpdateChannelData(MeasureReceivedEventArgs args)
		{
            Logger.Log(LoggerSeverity.Information, "MEAS", "Probe temperature : {0}", args.Temperature);
			View.SynchronizationContext.Send(delegate
				{
                    if (_syringeTestConfigurationProvider.CurrentSettings.TestMode != SyringeTestMode.DispenseOnly)
					{
						View.Temperature = _syringeTestConfigurationProvider.CurrentSettings.TempMode.Equals(SyringeTemperatureMode.Manual) ? 
                                                          string.Format("{0} {1}", Math.Round(_waterTemp, 1),
												_settingsProvider.CurrentSettings.TemperatureUnit.GetDescription())
							: args.Temperature.ToString(_settingsProvider.CurrentSettings.TemperatureUnit);
					}
					else
					{
						View.Temperature = string.Empty;
					}
				});
		}

		/// <summary>
		/// Gets the test volumes and status.
		/// </summary>
		/// <param name="resultIds">The result ids.</param>
		/// <returns>status</returns>
		private bool GetTestVolumesandStatus(List<int> resultIds)
		{
			bool status = false;
			//Get the details from database
			_syringeTestResult = _syringeVerification.LoadResult(resultIds);
     		//Get the volume
			foreach (var syringeTestResults in _syringeTestResult)
			{
				foreach (var syringeTestVolumeResult in syringeTestResults._syringeTestVolumeResults)
				{
					double volume = syringeTestVolumeResult.CurrentVolume;
					_dispensedVolumeList.Add(volume.ToString(CultureInfo.InvariantCulture));
				}
				_dispensedvolume = _dispensedVolumeList.Aggregate((a, x) => a + "," + x);
				//Checks the volume status
				status = status || syringeTestResults._syringeTestVolumeResults.Any(item => item.TestStatus == TestStatus.Failed);
			}
			return status;
		}

		/// <summary>
		/// Occurs when new probe selected.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="args">The instance containing the event data.</param>
        private void NewProbeSelectedHandler(object sender, EventArgs args)
        {
            OnNavigationRequested(NavigationMode.Normal, NavigationProfile.TemperatureSelection);
        }

		/// <summary>
		/// Terminates the presentation.
		/// </summary>
		protected override void TerminatePresentation()
		{
			View.SynchronizationContext.Send(delegate
				{
					if (_smartProbe1 != null)
					{
						_smartProbe1.MeasureReceived -= MeasureReceivedHandler1;
					}
					if (_smartProbe2 != null)
					{
						_smartProbe2.MeasureReceived -= MeasureReceivedHandler2;
					}
				});

			base.TerminatePresentation();
		}

        /// <summary>
        /// Process the button that is selected.
        /// </summary>
        /// <param name="buttonState">Button selected.</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Home:
                case ButtonState.Select:
                    OnNavigationRequested(NavigationMode.Normal, NavigationProfile.SyringeTest);
                    break;

                case ButtonState.Validate:
                case ButtonState.Cancel:
                    base.ProcessButtonSelected(buttonState);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;

            }
        }

		/// <summary>
		/// Sets the current user.
		/// </summary>
		/// <param name="user">The user.</param>
        private void SetCurrentUser(User user)
        {
            _settings.SelectedUser = user;
            View.User = user.ToString();
        }

		/// <summary>
		/// Updates the state of the buttons.
		/// </summary>
        protected override void UpdateButtonsState()
        {
            if (_syringeTestConfigurationProvider.CurrentSettings.TestMode!=SyringeTestMode.DispenseOnly)
            {
                View.SetButtonsState(ButtonState.Home, ButtonState.Validate, ButtonState.None);
            }
            else
            {
                View.SetButtonsState(ButtonState.Home, ButtonState.None, ButtonState.None);
            }
        }
    }
}
