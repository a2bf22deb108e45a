/*
 * Drives the instrument's main screen: it loads the stored applications, sorts them into a
 * first-line and a second-line list, and shows one tile per application. Selecting a tile,
 * pressing a button or receiving a PC command stores the chosen application in the shared run
 * context and asks for navigation to the next screen. InitializePresentation subscribes to probe
 * and burette events and rebuilds the tiles each time the screen is shown, and
 * TerminatePresentation unsubscribes them. The _isActive flag lets USB-drive events act only while
 * the screen is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	public class MainPresenter : Presenter<IMainView>
	{
		#region Consts
		/// <summary>
		/// Tile index offset for second-line applications. First-line tiles are numbered from 0 and
		/// second-line tiles from 10, so the third second-line application gets index 12.
		/// </summary>
		private const int SecondLineFirstProfileIndex = 10;
		private const int UsbReadingWaitingMessageMaxDuration = 120;
		#endregion

		#region Private variables
		private IList<ToutatisApplication> _applicationsFirstSyringe;
		private IList<ToutatisApplication> _applicationsSecondSyringe;
		private readonly RunContext _runContext;
		private readonly ISmartProbeConnector _smartProbeConnector;
		private readonly IApplicationImportManager _loadableApplicationManager;
		private readonly IApplicationSorter _applicationSorter;
		private readonly LegacyDataArguments _legacyDataArguments;
		private bool _isActive;
		private readonly bool _isKF;

		/// <summary>
		/// Cleared at the end of the first InitializePresentation, so the ready sound and the clock
		/// check run only once per presenter, and later messages are shown with a different last
		/// argument.
		/// </summary>
		private bool _isFirstTimeDisplay = true;
		/// <summary>
		/// Set to false once a battery or real-time warning has been shown, so that warning appears
		/// at most once per presenter.
		/// </summary>
		private bool _isFirstBatteryVoltageLowDisplay = true;
		/// <summary>
		///     Flag used to display error message for load application error
		///     First error (parse error, preparation of Smart prob application for instence)
		///     is allowed to be displayed, but not the next parse error (also parse error)
		/// </summary>
		private bool _allowDisplayLoadApplicationError = true;
		#endregion

		#region Constructor
		public MainPresenter(IMainView view, RunContext context, IApplicationImportManager applicationManager,
			ISmartProbeConnector smartProbeConnector, LegacyDataArguments legacyArguments, ISystemSettingsProvider settingsProvider,
			ToutatisInstrument instrument, IUsersRepository userRepository, IApplicationSorter applicationSorter) : base(view, instrument, context)
		{
			_runContext = context;
			// Computed once here; it is used both to tell the view and to decide whether KF tiles
			// are activated in RefreshApplications.
			_isKF = (instrument.ModelParameters.InstrumentType == InstrumentType.KF);
			view.KfInstrument = _isKF;
			_smartProbeConnector = smartProbeConnector;
			_applicationsFirstSyringe = new List<ToutatisApplication>();
			_applicationsSecondSyringe = new List<ToutatisApplication>();
			_loadableApplicationManager = applicationManager;
			_legacyDataArguments = legacyArguments;
			_applicationSorter = applicationSorter;
			settingsProvider.CheckCurrentUserExist(userRepository);
		}
		#endregion

		#region Event handlers
		private void BuretteOperationCompletedHandler(object sender, EventArgs e)
		{
			// Send runs the delegate synchronously on the view's thread, because this event can be
			// raised from another thread. The activation item is enabled only when the burette is
			// idle.
			View.SynchronizationContext.Send(delegate
			{
				View.SetBuretteActivationControlItem(Instrument.Burette.State == BuretteState.Idle);
			});
		}
		protected override void ControlItemSelectedHandler(object sender, ControlItemSelectedEventArgs args)
		{
			base.ControlItemSelectedHandler(sender, args);

			var profileIndex = args.Index;
			// Tile selections only pick an application on the two run profiles; on any other
			// profile only the base handling applies.
			if (Profile != NavigationProfile.SampleBatchLaunch && Profile != NavigationProfile.RunSampleBatchPreparation)
				return;

			if (profileIndex >= 0 && profileIndex <= _applicationsFirstSyringe.Count)
			{
				_runContext.Application = _applicationsFirstSyringe[profileIndex];
				return;
			}

			// Second-line tiles are mapped back to list positions by removing the offset, so index
			// 12 selects _applicationsSecondSyringe[2].
			if (profileIndex >= SecondLineFirstProfileIndex && profileIndex <= SecondLineFirstProfileIndex + _applicationsSecondSyringe.Count)
			{
				_runContext.Application = _applicationsSecondSyringe[profileIndex - SecondLineFirstProfileIndex];
				return;
			}
			// An index outside both ranges selects nothing and is only logged.
			Logger.Log(LoggerSeverity.Error, "NAV", "{0}.ControlItemSelectedHandler: ProfileIndex {1} unknown", this, profileIndex);
		}
		#endregion

		#region Protected methods
		protected override void UpdateButtonsState()
		{
			View.SetButtonsState(ButtonState.None, ButtonState.Insert | ButtonState.Run, ButtonState.Read);
		}
		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			// Power button: closes the application, then runs the closing handler directly with
			// null arguments.
			if (buttonState == ButtonState.On_Off)
			{
				Instrument.CloseApplicationAction(false);
				ApplicationClosingHandler(null, null);
				return;
			}
			if (buttonState == ButtonState.Read)
			{
				// Read resets any volume calibration and navigates forward on the current profile,
				// so the next screen starts without calibration.
				_runContext.VolumeCalibrationType = VolumeCalibrationType.None;
				OnNavigationRequested(NavigationMode.Continue, Profile);
				return;
			}
			// Stir is ignored on this screen. Every other button also clears the calibration type
			// before the base class handles it.
			if (buttonState == ButtonState.Stir)
				return;

			_runContext.VolumeCalibrationType = VolumeCalibrationType.None;
			base.ProcessButtonSelected(buttonState);
		}

		protected override void FlashDriveConnectionModifiedHandler(object sender, EventArgs args)
		{
			Logger.Log(LoggerSeverity.Information, "NAV", "{0}.FlashDriveConnectionModifiedHandler: Drive connected= {1}", this, USBDetector.IsUSBConnected);
			base.FlashDriveConnectionModifiedHandler(sender, args);

			// Loading from USB starts only when a drive is present, the instrument is unlocked, no
			// process runs and this screen is active.
			if (!USBDetector.IsUSBConnected)
				return;
			if (Instrument.IsLocked)
				return;
			if (Instrument.CurrentProcess != ToutatisProcess.None)
				return;
			if (!_isActive)
				return;

			View.ShowWaitingMessageBoxWithoutTimeout(Resources.USBReadingWaitingMessage);
			// The load runs on the calling thread while the waiting box stays open. Post then
			// queues the hiding and any navigation on the view's thread.
			var loadOk = _loadableApplicationManager.UpdateLoadableApplicationsFromUsbFlashDrive();
			View.SynchronizationContext.Post(delegate
			{
				View.HideWaitingMessageBox();
				// Method selection is opened only if the load succeeded and left at least one
				// loadable application.
				if (!loadOk || _loadableApplicationManager.LoadableApplications.Count == 0)
					return;
				OnNavigationRequested(NavigationMode.Continue, NavigationProfile.MethodSelection);
			});
		}

		protected override bool ProcessExternalCommand(ExternalCommand command)
		{
			switch (command.Type)
			{
				case ExternalCommandType.RunMethod:
					// Retrieve the required method
					var methodName = command.Parameter;
					// The first-line list is searched before the second, so if both contain an
					// application with the same name, the first-line one runs.
					var sortAppLists = new[] { _applicationsFirstSyringe, _applicationsSecondSyringe };
					var methodToRun = sortAppLists
						.Select(applications => applications.FirstOrDefault(a => a.Name == (string)methodName))
						.FirstOrDefault(a => a != null);
					if (methodToRun != null)
					{
						// The target screen depends on whether the application contains a sample
						// batch preparation method, the same rule SetApplicationControlItems uses
						// for tiles.
						var nextProfile = methodToRun.Methods.Any(m => m is SampleBatchPreparationMethod)
							? NavigationProfile.RunSampleBatchPreparation
							: NavigationProfile.SampleBatchLaunch;
						_runContext.Application = methodToRun;
						_runContext.VolumeCalibrationType = VolumeCalibrationType.None;
						OnNavigationRequested(NavigationMode.Continue, nextProfile);
					}

					// The PC is always answered: success is true only when a method with that name
					// was found and navigation was requested.
					CommunicationManager.SendCommandExecutionSuccess(methodToRun != null);
					// Returning true marks the command as handled here; unknown command types fall
					// through to the base class.
					return true;
				case ExternalCommandType.ForceInstrumentIntoManualMode:
					OnNavigationRequested(NavigationMode.Continue, NavigationProfile.ExternalPCCommunicationAssistedMode);
					CommunicationManager.SendCommandExecutionSuccess(true);
					return true;
				case ExternalCommandType.GetElectrodesConnected:
					var loadableApplications = _runContext.ApplicationsLoaded.AllItems;

					// Determine which of the probe can be calibrated
					var calibrableSmartProbes = ElectrodeResolver
						.SelectElectrodesToCalibrate(loadableApplications, _smartProbeConnector)
						.ToList();

					var electrodeNames = calibrableSmartProbes
						.Select(probes => probes.CalibrableSmartProbe.Name);

					CommunicationManager.SendElectrodesConnected(electrodeNames.ToList());
					return true;
				default:
					return base.ProcessExternalCommand(command);
			}
		}

		private void ElectrodeConnectedHandler(object sender, EventArgs e)
		{
			// Only the first probe connected through a legacy adapter is taken; with none, nothing
			// happens.
			var electrode =
				(_smartProbeConnector.FirstOrDefault(probe => probe.IsLegacyAdapter));

			if (electrode == null)
				return;

			// The legacy arguments are reset to pH defaults before the probe is attached, then
			// navigation to legacy probe mode is queued on the view's thread.
			_legacyDataArguments.SetDefaultValues(ParameterId.pH);
			_legacyDataArguments.LegacyIntellicalProbe = electrode;
			View.SynchronizationContext.Post(delegate { OnNavigationRequested(NavigationMode.Continue, NavigationProfile.LegacyProbeMode); });
		}

		private void RefreshApplications()
		{
			// Existing tile navigations are cleared first, so tiles are rebuilt from scratch on
			// every call.
			View.RemoveAllApplicationControlNavigations();
			var allApplications = _runContext.ApplicationsLoaded.AllItems;
			// The items are materialized once because the sequence is enumerated several times
			// below.
			var allApplicationsArray = allApplications as ToutatisApplication[] ?? allApplications.ToArray();
			if (allApplicationsArray.Any(application => application.IsCorrupted))
			{
				View.ShowUserMessageBox(string.Format(CultureInfo.CurrentCulture, Resources.ApplicationCorruptedErrorMessage),
					UserMessageBoxType.OkCancel, delegate { }, !_isFirstTimeDisplay);
				// Corrupted applications are deleted from the store by database id. They stay in
				// the local array but are left out of sorting below.
				foreach (var corruptedApplication in allApplicationsArray.Where(a => a.IsCorrupted))
					_runContext.ApplicationsLoaded.Delete(corruptedApplication.DatabaseId);
			}

			foreach (var application in allApplicationsArray.Where(application => application.MotherName == String.Empty))
				application.MotherName = (string)application.Name.Clone(); // the clone is important, a same text will create a unique string.

			// Applications whose data model version is below the threshold are upgraded in memory
			// and written back to the store, after a single notice to the user.
			if (allApplicationsArray.Any(application => (application.DataModelVersion < 20150611) && !application.IsCorrupted))
			{
				View.ShowUserMessageBox(string.Format(CultureInfo.CurrentCulture, Resources.ApplicationsUpdated),
					UserMessageBoxType.Ok, delegate { });
				foreach (var application in allApplicationsArray.Where(a => a.DataModelVersion < 20150611))
				{
					application.Update(Logger);
					_runContext.ApplicationsLoaded.Update(application);
				}
			}

			var sortResult = _applicationSorter.ReloadApplications(allApplicationsArray.Where(app => !app.IsCorrupted));
			// A sort failure is reported once; the flag blocks further reports until a successful
			// sort re-enables it.
			if (sortResult != SortResult.Success && _allowDisplayLoadApplicationError)
			{
				View.ShowUserMessageBox(string.Format(Resources.ApplicationLoadSortError), UserMessageBoxType.Ok, null);
				_allowDisplayLoadApplicationError = false;
			}
			else if (sortResult == SortResult.Success)
				_allowDisplayLoadApplicationError = true;

			// The sorter's lists replace the presenter's lists, so tile indices and command
			// lookups follow the latest sort.
			_applicationsFirstSyringe = _applicationSorter.ApplicationsFirstLine;
			_applicationsSecondSyringe = _applicationSorter.ApplicationsSecondLine;

			if (_applicationsFirstSyringe.Any() || _applicationsSecondSyringe.Any())
			{
				View.HidePersistentInformationBox();
				SetApplicationControlItems(); // must be done after being sure our list has applications
				if (_isKF)
					View.ActivateKFTiles = true;
			}
			else
			{
				// On first display the no-application notice is shown silently; on later displays
				// it comes with the error alarm sound.
				if (_isFirstTimeDisplay)
					View.ShowPersistentInformationBox(Resources.NoApplication + Environment.NewLine + Resources.InsertUsbDrive);
				else
					View.ShowPersistentInformationBox(Resources.NoApplication + Environment.NewLine + Resources.InsertUsbDrive, SoundId.ErrorAlarm);
				View.ActivateKFTiles = false;
			}
		}

		private void SetApplicationControlItems()
		{
			var sortAppLists = new[] { _applicationsFirstSyringe, _applicationsSecondSyringe };
			foreach (var firstOrSecondSyringe in sortAppLists)
			{
				// Reference comparison decides which list is being walked, and so which index base
				// (0 or 10) the tiles get, matching ControlItemSelectedHandler.
				var firstSyringe = firstOrSecondSyringe == _applicationsFirstSyringe;
				var appCounter = firstSyringe ? 0 : SecondLineFirstProfileIndex;
				foreach (var application in firstOrSecondSyringe)
				{
					var appType = application.Methods.Any(m => m is SampleBatchPreparationMethod)
						? NavigationProfile.RunSampleBatchPreparation
						: NavigationProfile.SampleBatchLaunch;
					View.SetApplicationControlItem(firstSyringe, appType, appCounter, application.Name);
					appCounter++;
				}
			}
		}
		#endregion

		#region IPresenter implementation
		protected override void InitializePresentation()
		{
			Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);
			if (_isFirstTimeDisplay)
			{
				Player.PlaySound(SoundId.InstrumentReady);
				var currentTime = DateTime.Now.ToUniversalTime();

				// When the clock reports that year, it is set to a fixed date, the reset is
				// logged, and the user is asked to adjust date and time.
				if (currentTime.Year == 2006)
				{
					var newTimeToSet = new DateTime(2014, 1, 1, 0, 0, 0);
					Native.SetSystemTime(newTimeToSet);

					Logger.Log(LoggerSeverity.Warning,
						string.Format("Year 2006 detected, clock has been reset to {0}", newTimeToSet), "SYSTEM");
					View.ShowUserMessageBox(Resources.AdjustDateTime, UserMessageBoxType.Ok, null, false);
				}
			}
			// Battery warnings are skipped while the instrument is locked and checked again on the
			// next display. Both conditions together produce one combined message.
			if (_isFirstBatteryVoltageLowDisplay && !Instrument.IsLocked)
			{
				if (BatteryVoltageDriver.IsBatteryVoltageLow && BatteryVoltageDriver.IsRealTimeLost)
				{
					_isFirstBatteryVoltageLowDisplay = false;

					var errorMessage = string.Format(CultureInfo.CurrentCulture, "{0}\r\n{1}", Resources.BatteryVoltageLow,
						Resources.BatteryVoltageRealTimeLost);

					View.ShowUserMessageBox(errorMessage, UserMessageBoxType.Ok, null, !_isFirstTimeDisplay);
				}
				else if (BatteryVoltageDriver.IsBatteryVoltageLow)
				{
					_isFirstBatteryVoltageLowDisplay = false;
					View.ShowUserMessageBox(Resources.BatteryVoltageLow, UserMessageBoxType.Ok, null, !_isFirstTimeDisplay);
				}
				else if (BatteryVoltageDriver.IsRealTimeLost)
				{
					_isFirstBatteryVoltageLowDisplay = false;
					View.ShowUserMessageBox(Resources.BatteryVoltageRealTimeLost, UserMessageBoxType.Ok, null, !_isFirstTimeDisplay);
				}
			}

			_smartProbeConnector.ElectrodeConnected += ElectrodeConnectedHandler;
			// Called once right away so an adapter that connected while another screen was shown
			// is still handled.
			ElectrodeConnectedHandler(this, EventArgs.Empty); // a new adapter that connected while another screen was shown (after its reset)
			Instrument.Burette.OperationCompleted += BuretteOperationCompletedHandler;
			// The initial burette state is set here because the event only reports later changes.
			View.SetBuretteActivationControlItem(Instrument.Burette.State == BuretteState.Idle);
			// The process is reset before tiles are rebuilt and before _isActive is set, so the
			// USB handler's guards pass only after setup is complete.
			Instrument.CurrentProcess = ToutatisProcess.None;
			RefreshApplications();
			_isFirstTimeDisplay = false;
			_isActive = true;
		}

		protected override void TerminatePresentation()
		{
			// Cleared first so a USB event arriving during teardown does not start a load or a
			// navigation.
			_isActive = false;
			_smartProbeConnector.ElectrodeConnected -= ElectrodeConnectedHandler;
			Instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
			base.TerminatePresentation();
		}
		#endregion
	}
}
