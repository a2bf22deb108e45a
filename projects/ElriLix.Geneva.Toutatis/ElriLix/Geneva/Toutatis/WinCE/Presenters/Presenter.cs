/*
 * Base class for the screens of the instrument's WinCE interface: it binds a view to the
 * instrument's services, keeps the status icons current (printer, USB, probes, full database,
 * lock), turns button presses into navigation requests, and drains queued external PC commands on
 * the UI thread. Initialize must run before Terminate. The first Initialize wires the view,
 * messenger, USB and printer events. Persistent presenters and the main presenter then switch to a
 * light mode, where later calls only refresh the presentation and Terminate only hides the view.
 * Background work always returns to the view through View.SynchronizationContext.Post.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	/// <summary>
	/// Base class to define an MVP presentation.
	/// The main goal of a presenter is to take the data from the model and display it in the view layer. 
	/// Conceptually what this means is that we need to add UI specific behavior in our presenter to display the data at the right time and update the UI if the model data changes.
	/// </summary>

	#region Implementation details
	public abstract partial class Presenter<TView> :  IPresentable
		where TView : class, IView
	{
		/// <summary>
		/// Passed to ShowWaitingMessageBox as the longest time the waiting box stays up; the view
		/// decides the unit.
		/// </summary>
		private const int WaitingMessageMaxDuration = 120;

		/// <summary>
		/// Null when built with the two-argument constructor. When set, SelectApplication commands
		/// are held back while its analysis sequencer is running.
		/// </summary>
		private readonly RunContext _context;
		
		public IView BaseView
		{
			get { return View; }
		}

		protected TView View { get; private set; }
		public ToutatisInstrument Instrument { get; private set; }
		protected ILogger Logger { get; private set; }
		protected ISoundsPlayer Player { get; private set; }

		protected NavigationProfile Profile { get; private set; }

		/// <summary>
		/// The DefaultValue attribute is only metadata, so the property starts false until a
		/// derived presenter sets it. The Home button navigates only while it is true.
		/// </summary>
		[DefaultValue(true)]
		protected bool HomeButtonState { private get; set; }

		/// <summary>
		/// When false, the More button plays the wrong-entry sound. When true, the base class does
		/// nothing and overrides handle the key.
		/// </summary>
		[DefaultValue(false)]
		protected bool PrintButtonState { get; set; }

		/// <summary>
		/// Read by Initialize. When true, the presenter listens for application closing, and after
		/// its first Initialize it keeps its view alive between uses (Hide instead of Close).
		/// </summary>
		public bool Persistant { private get; set; }

		/// <summary>
		/// Called by Terminate after the command subscription is removed and before the view is
		/// closed or hidden. Overrides release their own resources here.
		/// </summary>
		protected virtual void TerminatePresentation()
		{
			Logger.Log(LoggerSeverity.Information, "NAV", "{0}.TerminatePresentation", this);

		}
		/// <summary>
		/// Services are copied from the instrument before the view null check, so the logger is
		/// ready to record the error. The instrument itself must not be null. Without a run
		/// context, the analysis-running check on external commands is skipped.
		/// </summary>
		protected Presenter(TView view, ToutatisInstrument instrument)
		{
			_context = null;
			Instrument = instrument;
			Logger = instrument.Logger;
			View = view;
			Player = instrument.Player;
			_resultsSavingFullIndicator = instrument.ResultsSavingFullIndicator;
			
			CommunicationManager = instrument.CommunicationManager;

			Logger.Log(LoggerSeverity.Debug, ToString(), "CTOR");
			if (view == null)
			{
				Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.Constructor: 'view' parameter is a null reference", this);
				throw new ArgumentNullException("view", "Cannot initialize presentation as view is a null reference!");
			}
			_fullInitializationAndTermination = true;
		}

		/// <summary>
		/// Same as the other constructor, but it keeps the run context so SelectApplication
		/// commands can wait for a running analysis.
		/// </summary>
		protected Presenter(TView view, ToutatisInstrument instrument, RunContext context)
		{
			_context = context;
			Instrument = instrument;
			Logger = instrument.Logger;
			View = view;
			Player = instrument.Player;
			_resultsSavingFullIndicator = instrument.ResultsSavingFullIndicator;
			
			CommunicationManager = instrument.CommunicationManager;

			Logger.Log(LoggerSeverity.Debug, ToString(), "CTOR");
			if (view == null)
			{
				Logger.Log(LoggerSeverity.Error, "CTOR", "{0}.Constructor: 'view' parameter is a null reference", this);
				throw new ArgumentNullException("view", "Cannot initialize presentation as view is a null reference!");
			}
			_fullInitializationAndTermination = true;
		}

		/// <summary>
		/// Runs on every Initialize, on both the full and the light path, before UpdateButtonsState
		/// and Show.
		/// </summary>
		protected abstract void InitializePresentation(); 

		#region Events & Delegates
		/// <summary>
		/// Raised only through OnNavigationRequested. With no subscriber, requests are dropped and
		/// the Stop-command state is left unchanged.
		/// </summary>
		public event EventHandler<NavigationEventArgs> NavigationRequested;
		#endregion

		#region IPresentable Members
		public PresentableId Id { get; set; }
		#endregion

		#region Event handlers
		/// <summary>
		/// Subscribed only on the full Initialize path and removed on full termination.
		/// </summary>
		protected virtual void FlashDriveConnectionModifiedHandler(object sender, EventArgs args)
		{
			View.SetUsbIcon(USBDetector.IsUSBConnected);
		}

		/// <summary>
		/// BatteryTooLow and any unlisted state are both shown as disconnected.
		/// </summary>
		private void PrinterConnectionModifiedHandler(object sender, PrinterConnectionEventArgs args)
		{
			switch (args.PrinterConnectionState)
			{
				case ToutatisPrinter.PrinterConnectionStatus.Connected:
					View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.Connected);
					break;
				case ToutatisPrinter.PrinterConnectionStatus.NoPaper:
					View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.NoPaper);
					break;
				case ToutatisPrinter.PrinterConnectionStatus.BatteryLow:
					View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.BatteryLow);
					break;
				case ToutatisPrinter.PrinterConnectionStatus.BatteryTooLow:
					View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.DisConnected);
					break;
				default:
					View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.DisConnected);
					break;
			}

		}
		#endregion
		
		/// <summary>
		/// The name is built once and cached. For a subclass named MainPresenter it gives
		/// "Presenter&lt;MainPresenter&gt;", which prefixes every log line.
		/// </summary>
		public sealed override string ToString()
		{
			return _typeName ?? (_typeName = string.Format(CultureInfo.InvariantCulture, "Presenter<{0}>", GetType().Name));
		}

		#region Boilerplate methods
		public void Initialize()
		{
			Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.Initialize", this);
			// Refreshed on every Initialize, because a persistent presenter may come back after
			// the storage state changed.
			View.SetDatabaseFullIcon( _resultsSavingFullIndicator.ResultsSavingFull );
			
			if(_fullInitializationAndTermination)
			{
				#region Setup of the Printer icon
				// The current printer state is read directly because the printer event only
				// reports later changes. BatteryTooLow falls to the default case, matching the
				// event handler.
				ToutatisPrinter.PrinterConnectionStatus connectionStatus = ToutatisPrinter.GetConnectionStatus();
				switch (connectionStatus)
				{
					case ToutatisPrinter.PrinterConnectionStatus.Connected:
						View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.Connected);
						break;
					case ToutatisPrinter.PrinterConnectionStatus.NoPaper:
						View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.NoPaper);
						break;
					case ToutatisPrinter.PrinterConnectionStatus.BatteryLow:
						View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.BatteryLow);
						break;
					default:
						View.SetPrinterIcon(ElriLix.Geneva.Toutatis.WinCE.Views.PrinterState.DisConnected);
						break;
				}
				#endregion

				#region View, Control setup
				View.SetUsbIcon(USBDetector.IsUSBConnected);
				View.SetIntelliCalIcon(Instrument.Probe1, Instrument.Probe2);

				// Reset so a Forward press before any control selection sends the Initializing
				// profile, which shows no waiting box.
				Profile = NavigationProfile.Initializing;

				View.ControlItemSelected += ControlItemSelectedHandler;
				View.ButtonSelected += ButtonSelectedHandler;
				if (Persistant)
				{
					Instrument.ApplicationClosing += ApplicationClosingHandler;
				}

				// Control navigation is defined before InitializePresentation, so derived setup
				// can rely on it.
				View.DefineControlNavigation();
				InitializePresentation();
				UpdateButtonsState();
				View.Show();

				Messenger.Default.Register<ProbeMessage>(this, ProbeMessageHandler);
				USBDetector.FlashDriveConnectionModified += FlashDriveConnectionModifiedHandler;
				ToutatisPrinter.PrinterConnectionModified += PrinterConnectionModifiedHandler;
				// For example, a non-persistent screen keeps the flag true, so Terminate closes
				// it. A persistent screen or MainPresenter gets false, so its next Initialize
				// takes the light path below and Terminate only hides it.
				_fullInitializationAndTermination = !Persistant && !(this is MainPresenter);
				#endregion
			}
			else
			{
				InitializePresentation();
				UpdateButtonsState();
				// The light path reuses the existing handlers and refreshes the focused control
				// instead of redefining navigation.
				View.RefreshCurrentSelectableControl();
				View.Show();
			}

			View.SetLockIcon(Instrument.IsLocked);

			// Re-enabled here because OnNavigationRequested turned it off while leaving the
			// previous screen.
			ProcessStopCommandAllowed = true;
			// Passing true forgets the last kept command, so a command the previous presenter left
			// in the queue can be tried again by this one.
			ProcessPendingExternalCommands(true);
			// Subscribed after the first drain, so commands that arrive later trigger further
			// drains.
			CommunicationManager.CommandReceived += CommandReceivedHandler;
		}

		protected abstract void UpdateButtonsState();

		/// <summary>
		/// No, Back and Cancel go back. Accept, Yes, Clear and EnterText go forward with the
		/// current Profile. Stop always goes home. Home goes home only when HomeButtonState allows
		/// it. Unknown states are logged only.
		/// </summary>
		protected virtual void ProcessButtonSelected(ButtonState buttonState)
		{
			switch (buttonState)
			{
				case ButtonState.No:
				case ButtonState.Back:
				case ButtonState.Cancel:
					OnNavigationRequested(NavigationMode.Back);
					break;
				case ButtonState.Accept:
				case ButtonState.Yes:
				case ButtonState.Clear:
				case ButtonState.EnterText:
					OnNavigationRequested(NavigationMode.Forward, Profile);
					break;
				case ButtonState.Stop:
					OnNavigationRequested(NavigationMode.Home);
					break;
				case ButtonState.Home:
					if (HomeButtonState)
					{
						OnNavigationRequested(NavigationMode.Home);
					}
					else
					{
						PlaySound(SoundId.WrongEntry);
					}
					break;
				case ButtonState.More:
					if (!PrintButtonState)
						PlaySound(SoundId.WrongEntry);
					break;
				default:
					Logger.Log(LoggerSeverity.Notice, "NAV", "{2}.ProcessButtonSelected - Unknown button state={0}, profile={1}", buttonState, Profile, this);
					break;
			}
		}
		#endregion

		#region Some helper methods
		/// <summary>
		/// The action runs on a new background thread, so it must not touch the view directly. Its
		/// result is posted back to the UI thread. A null result counts as no message, and
		/// navigation follows immediately.
		/// </summary>
		protected void DoActionAndDisplayInfoAndErrorMessages(string waitingMessage, Func<Messages> action, NavigationMode modeNext, NavigationProfile profileNext)
		{
			Logger.Log(LoggerSeverity.Debug, "VIEW", "{0}.DoActionAndDisplayInfoAndErrorMessages: wait.msg={1}.", this, waitingMessage);
			View.ShowWaitingMessageBox(waitingMessage, WaitingMessageMaxDuration);

			var thread =
				new Thread
					(delegate()
						{
							var result = action();
							View.SynchronizationContext.Post
								(delegate
									{
										View.HideWaitingMessageBox();
										// Navigation happens only after the user dismisses the
										// message box. Which button they pressed is ignored.
										Action<ButtonState> next = delegate(ButtonState buttonState) { OnNavigationRequested(modeNext, profileNext); };
										if (result != null && result.HasError)
										{
											View.ShowUserMessageBox(result.Error, UserMessageBoxType.Error, next);
										}
										else if (result != null && result.HasInformation)
										{
											View.ShowUserMessageBox(result.Information, UserMessageBoxType.Information, next);
										}
										else
										{
											next(ButtonState.None);
										}
									});
						}) {Name = "PresenterDoActionAndDisplays"};
			thread.Start();
		}

		public void ShowAutoHideWaitingBox(string waitingMessage)
		{      
			View.ShowAutoHideWaitingMessageBox(waitingMessage);
		}

		/// <summary>
		/// Does nothing when no player is set. Sound ids not listed in the switch are silently
		/// ignored.
		/// </summary>
		private void PlaySound(SoundId sound)
		{
			if (Player == null) return;
			switch (sound)
			{
				case SoundId.WrongEntry:
					Player.PlaySound(SoundId.WrongEntry);
					break;
				case SoundId.ClearKeyPress:
					Player.PlaySound(SoundId.ClearKeyPress);
					break;
				case SoundId.AcceptKeyPress:
					Player.PlaySound(SoundId.AcceptKeyPress);
					break;
				case SoundId.MoreKeyPress:
					Player.PlaySound(SoundId.MoreKeyPress);
					break;
				case SoundId.DirectionKeyPress:
					Player.PlaySound(SoundId.DirectionKeyPress);
					break;
				case SoundId.NumericKeyPress:
					Player.PlaySound(SoundId.NumericKeyPress);
					break;
			}
		}

		
		/// <summary>
		/// Forces full termination, even for a persistent presenter whose flag was cleared after
		/// its first Initialize, so its view is closed and all handlers are detached.
		/// </summary>
		protected void ApplicationClosingHandler(object sender, EventArgs args)
		{
            _fullInitializationAndTermination = true;
			Terminate();
		}

		public void Terminate()
		{
			Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.Terminate", this);
			// Removed on every path, because Initialize subscribes on both the full and the light
			// path.
			CommunicationManager.CommandReceived -= CommandReceivedHandler;
			TerminatePresentation();

			if (_fullInitializationAndTermination)
			{
				View.ControlItemSelected -= ControlItemSelectedHandler;
				View.ButtonSelected -= ButtonSelectedHandler;
				Instrument.ApplicationClosing -= ApplicationClosingHandler;
				Messenger.Default.Unregister<ProbeMessage>(this);
				USBDetector.FlashDriveConnectionModified -= FlashDriveConnectionModifiedHandler;
				ToutatisPrinter.PrinterConnectionModified -= PrinterConnectionModifiedHandler;
				View.Close();
			}
			else
			{
				// The handlers stay attached, so a later light Initialize can show the same view
				// again.
				View.Hide();
			}
		}

		public void ClearButtonStates()
		{
			View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Handles View's ButtonSelected events when raised by the view.
		/// </summary>
		private void ButtonSelectedHandler(object sender, ButtonSelectedEventArgs args)
		{
			// The message and the category are formatted here rather than in the logger call.
			var message = string.Format(CultureInfo.InvariantCulture, "{0}.ButtonSelectedHandler: Process button={1}, cur. profile={2}"
				,this, args.ButtonState, Profile);
			Logger.Log(LoggerSeverity.Information, message, "KEY");
			ProcessButtonSelected(args.ButtonState);
		}

		/// <summary>
		/// Stores the selected control's profile, so later Forward presses and the button bar
		/// reflect the current selection.
		/// </summary>
		protected virtual void ControlItemSelectedHandler(object sender, ControlItemSelectedEventArgs args)
		{
			var message = string.Format(CultureInfo.InvariantCulture, "{0}.ControlItemSelectedHandler: New profile={1}[{2}]."
				,this, args.Profile, args.Index);
			Logger.Log(LoggerSeverity.Information, message, "KEY");

			Profile = args.Profile;
			UpdateButtonsState();
		}

		/// <summary>
		/// May be raised off the UI thread. That is fine, because the drain it calls is posted to
		/// the view's context.
		/// </summary>
		private void CommandReceivedHandler(object sender, EventArgs args)
		{
			ProcessPendingExternalCommands();
		}

		/// <summary>
		/// Stop commands are blocked first, so a StopAnalysis that arrives during the screen change
		/// waits for the next presenter. The buttons are then cleared, and slow target screens get
		/// an auto-hiding waiting box before the handler runs.
		/// </summary>
		protected void OnNavigationRequested(NavigationMode mode, NavigationProfile profile)
		{
			var handler = NavigationRequested;
			if (handler == null) 
			{
				return;
			}

			ProcessStopCommandAllowed = false;

			View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
			switch (profile)
			{
				case NavigationProfile.Initializing:
				case NavigationProfile.SystemManagerConfirmRegeneration:
				case NavigationProfile.ExplorerPrintorSend:			
				case NavigationProfile.MethodDeletion:
				case NavigationProfile.ExplorerSendDB:
				case NavigationProfile.SystemSetup1:
				case NavigationProfile.SystemSetup2:
				case NavigationProfile.SystemSetup3:
				case NavigationProfile.SystemSetup4:
				case NavigationProfile.SystemSetup5:
				case NavigationProfile.SystemSetup6:
				case NavigationProfile.SystemSetup7:
				case NavigationProfile.SystemSetup8:
				case NavigationProfile.SystemSetup9:
				case NavigationProfile.CheckDateTime:
				case NavigationProfile.RegenerateStorage:
					break;
				case NavigationProfile.ExplorerDetails:
				case NavigationProfile.ExplorerDetailsAnalysis:
				case NavigationProfile.ExplorerDetailsCheckStandards:
				case NavigationProfile.ExplorerDetailsCalVerify:
				case NavigationProfile.ExplorerDetailsEditResult:
					View.ShowAutoHideWaitingMessageBox(ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.SystemSetupWaitingMessage);
					break;
				case NavigationProfile.ApplicationEditionMethod:
				case NavigationProfile.ApplicationEditionCalib:
				case NavigationProfile.MethodUpgradeExpireDate:
				case NavigationProfile.MethodLoadUpgradeExpireDate:
				case NavigationProfile.MethodDeleteMethodLoaded:
					View.ShowAutoHideWaitingMessageBox(ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources.ApplicationEditionWaitingMessage);
					break;
			}

			handler(this, new NavigationEventArgs(mode, profile));
		}

		/// <summary>
		/// Uses NavigationProfile.None, which is not in the switch, so no waiting box is shown.
		/// </summary>
		protected void OnNavigationRequested(NavigationMode mode)
		{
			OnNavigationRequested(mode, NavigationProfile.None);
		}
		#endregion

		#region External commands managers
		/// <summary>
		/// Each pass looks at the head of the queue and removes it only after
		/// ProcessExternalCommand returns true. Every early return leaves that command at the head
		/// for a later drain. For example, a StopAnalysis that arrives during navigation stays
		/// queued until the next presenter's Initialize re-enables Stop and drains again.
		/// </summary>
		protected void ProcessPendingExternalCommands(bool allowReexecutingPreviousNonProcessedCommand = false)
		{
			View.SynchronizationContext.Post(delegate
			{
				if (allowReexecutingPreviousNonProcessedCommand)
				{
					_lastExternalCommandKeptForNextPresenter = null;
				}

				for (var command = CommunicationManager.PeekCommandToProcess(); command != null; command = CommunicationManager.PeekCommandToProcess())
				{
					if (command.Type != ExternalCommandType.Ping)
					{
						Logger.Log(LoggerSeverity.Information,
								String.Format("Try to process {0} command, allowReecute {1}, last command: {2}, presenter: {3}",
											  command.Type,
											  allowReexecutingPreviousNonProcessedCommand,
											  _lastExternalCommandKeptForNextPresenter == null ? "null" : _lastExternalCommandKeptForNextPresenter.Type.ToString(),
											  GetType() != null ? GetType().Name : "Undef"));
					}

					// Returning here also stops every command queued behind the StopAnalysis.
					if (!ProcessStopCommandAllowed && command.Type == ExternalCommandType.StopAnalysis)
					{
						Logger.Log(LoggerSeverity.Information,
								   "Command StopAnalysis ignored and kept for next presenter");
						return;
					}
					
					if (_context != null)
					{
						if (command.Type == ExternalCommandType.SelectApplication
							|| command.Type == ExternalCommandType.CancelAnalysisAndSelectApplication)
						{
							// The command stays queued. A thread-pool item polls until the
							// analysis ends and then drains again.
							if (_context.AnalysisSequencer != null && _context.AnalysisSequencer.IsRunning)
							{
								Logger.Log(LoggerSeverity.Information,
										   "Command SelectApplication is received but previous analysis is still running, start thread to wait");
								_isPreviousanalysisStillRunning = true;
								System.Threading.ThreadPool.QueueUserWorkItem(WaitForEndAnalysis);
								return;
							}
						}
					}

					// It will not execute if the command is the same as the last one kept and not processed
					if (command == _lastExternalCommandKeptForNextPresenter)
					{
						Logger.Log(LoggerSeverity.Information,
								  String.Format("Command {0} ignored", command.Type));
						return;
					}

					// The command is remembered before processing. If this presenter declines it,
					// later CommandReceived drains hit the equality check above and skip it, until
					// a drain with the reset flag clears it.
					_lastExternalCommandKeptForNextPresenter = command;
					
					// While an earlier analysis is still running, commands are only remembered,
					// not processed.
					if (_isPreviousanalysisStillRunning || !ProcessExternalCommand(command))
					{
						Logger.Log(LoggerSeverity.Information,
								   String.Format("Command {0} processed and not removed from stack", command.Type));
						return;
					}

					// Only commands handled with success leave the queue, and then the loop looks
					// at the next one.
					CommunicationManager.RemoveCommandToProcess();
				}
			});
		}

		/// <summary>
		/// Runs on a thread-pool thread and polls the sequencer every 300 ms. It then clears the
		/// running flag and drains with reset, so the held-back command is retried on the UI
		/// thread.
		/// </summary>
		private void WaitForEndAnalysis(object o)
		{
			while (_context != null && _context.AnalysisSequencer != null && _context.AnalysisSequencer.IsRunning)
			{
				Thread.Sleep(300);
			}
			Logger.Log(LoggerSeverity.Information,
								   "Previous analysis is not running...");
			_isPreviousanalysisStillRunning = false;

			ProcessPendingExternalCommands(true);
		}

		/// <summary>
		/// True only when the instrument is not locked, no process is active, no blocking message
		/// box is open, no pump is started and the burette is idle. The checks run in order and log
		/// only the first reason for refusal.
		/// </summary>
		private bool CanBeLocked
		{
			get {
				if (Instrument.IsLocked)
				{
					Logger.Log(LoggerSeverity.Notice, "NETWORK", "{0}.CanBeLocked. Lock refused: Already locked.", this);
					return false;
				}
				if (Instrument.CurrentProcess != ToutatisProcess.Unknown)
				{
					Logger.Log(LoggerSeverity.Notice, "NETWORK", "{0}.CanBeLocked. Lock refused: Process {1} is working.", this, Instrument.CurrentProcess);
					return false;
				}
				if (View.IsBlockingMessageBoxDisplayed)
				{
					Logger.Log(LoggerSeverity.Notice, "NETWORK", "{0}.CanBeLocked. Lock refused: A blocking message box is displayed.", this);
					return false;
				}
				if (Instrument.PumpsContainer.StartedPumps.Any())
				{
					Logger.Log(LoggerSeverity.Notice, "NETWORK", "{0}.CanBeLocked. Lock refused: A pump is working.", this);
					return false;
				}
				if (Instrument.Burette.State != BuretteState.Idle)
				{
					Logger.Log(LoggerSeverity.Notice, "NETWORK", "{0}.CanBeLocked. Lock refused: A syringe is working.", this);
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Returning true removes the command from the queue, and false leaves it for another
		/// presenter. Ping replies Ready or Busy from CanBeLocked. Lock locks and goes home only
		/// when allowed, but always reports the resulting lock state. Temperature is consumed with
		/// no action. Unlisted types return false, so overrides can handle them.
		/// </summary>
		protected virtual bool ProcessExternalCommand(ExternalCommand command)
		{
			switch (command.Type)
			{
				case ExternalCommandType.Ping:
					CommunicationManager.SendDeviceStatus(CanBeLocked ? DeviceStatus.Ready : DeviceStatus.Busy);
					return true;
				case ExternalCommandType.Lock:
					if (CanBeLocked)
					{
						Instrument.IsLocked = true;
						OnNavigationRequested(NavigationMode.Home);
					}
					CommunicationManager.SendLockStatus(Instrument.IsLocked);
					return true;
				case ExternalCommandType.Unlock:
					Instrument.IsLocked = false;
					CommunicationManager.SendLockStatus(false);
					View.SetLockIcon(false);
					return true;
				case ExternalCommandType.Temperature:
					break;
				default:
					return false;
			}

			return true;
		}


		
		#endregion

		#region Probe messages
    	/// <summary>
    	/// Logs on the calling thread, then moves the state change onto the UI thread.
    	/// </summary>
    	private void ProbeMessageHandler(ProbeMessage message)
		{
			Logger.Log(LoggerSeverity.Debug, "PROBE",
						   "{0}.ProbeMessageHandler: op.={1}, com id={2}.",
						   this, message.Operation, message.PortComId);
			View.SynchronizationContext.Post(delegate 
				{
					// Operations not listed in the switch leave the probe in the NoConnection
					// state.
					var newState = IntellicalState.NoConnection;
					switch (message.Operation)
					{
						case Geneva.WinCE.Tools.ProbeStateMessage.Connected:
							newState = IntellicalState.Ready;
							break;
						case Geneva.WinCE.Tools.ProbeStateMessage.Disconnected:
							newState = IntellicalState.Error;
							break;
						case Geneva.WinCE.Tools.ProbeStateMessage.Install:
							newState = IntellicalState.Busy;
							break;
						case Geneva.WinCE.Tools.ProbeStateMessage.Remove:
							newState = IntellicalState.NoConnection;
							break;
					}
					var order = ComOrder.Unknown;
					// Takes the first COM port whose name matches the message. If none matches,
					// the order stays Unknown and the default branch runs.
					foreach (var port in Instrument.ComPorts.Where(port => message.PortComId == port.Name))
					{
						order = port.Order;
						break;
					}
					switch (order)
					{
						case ComOrder.First:
				    	Instrument.Probe1 = newState;
							break;
						case ComOrder.Second:
				    	Instrument.Probe2 = newState;
							break;
						default:
				    	// An unknown port breaks into an attached debugger and is logged. The icon
				    	// is still refreshed with the unchanged probe states.
				    	if (Debugger.IsAttached) Debugger.Break();
				    	Logger.Log(LoggerSeverity.Error, "PROBE",
				    	           "{0}.ProbeMessageHandler: Unknown PortComId={1}",
				    	           this, message.PortComId);
							break;
					}
					View.SetIntelliCalIcon(Instrument.Probe1, Instrument.Probe2);
        			} );
        }
        #endregion

		#region Fields
		/// <summary>
		/// Set from the instrument in both constructors. It supplies the command queue and the
		/// status replies.
		/// </summary>
		protected readonly IExternalCommunicationManager CommunicationManager = null;
		/// <summary>
		/// Checked before each StopAnalysis command. Initialize sets it true, and
		/// OnNavigationRequested sets it false.
		/// </summary>
		protected bool ProcessStopCommandAllowed = false;

		private string _typeName;
		private readonly IResultsSavingFullIndicator _resultsSavingFullIndicator;
		/// <summary>
		/// The command this presenter last tried but did not remove. A drain called with true
		/// clears it.
		/// </summary>
		private ExternalCommand _lastExternalCommandKeptForNextPresenter;
		/// <summary>
		/// True after construction. After the first Initialize it stays true only for
		/// non-persistent, non-main presenters. ApplicationClosingHandler sets it back to true.
		/// </summary>
		private bool _fullInitializationAndTermination;

		/// <summary>
		/// Set when a SelectApplication command arrives during a running analysis, and cleared by
		/// WaitForEndAnalysis.
		/// </summary>
		private bool _isPreviousanalysisStillRunning = false;
		#endregion
	}
	#endregion
}
