/*
 * Runs a step-by-step wizard that either replaces a burette syringe or changes its declared
 * volume, and drives the instrument's burette at the steps that need it. Each visit calls
 * ExecuteStep, which shows the message, choice list or dialog for the current step and may start a
 * burette operation. The user's button press, or the burette's OperationCompleted event, then
 * calls NextStep. NextStep moves the step forward and asks for a forward refresh. The step, the
 * chosen syringe and operation, and the saved original syringe parameters are kept in static
 * fields, so they outlive any one presenter instance.
 */
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	/// <summary>
	/// Presenter for the syringe management view. Each step is either a user choice (Back/Help/Ok
	/// buttons) or an information dialog that only offers Cancel. The dialogs route their button
	/// presses back through ProcessButtonSelected.
	/// </summary>
	public class SyringeManagementPresenter : Presenter<ISyringeManagementView>
	{
		#region Enumerations

		/// <summary>
		/// Used to follow the progression of syringe replacement
		/// </summary>
		private enum ReplacementStep
		{
			/// <summary>
			/// Entry point: the next ExecuteStep lists the two operations and moves to StartStep.
			/// </summary>
			PreStartStep,
			StartStep,
			ChooseSyringeToReplace,
			ChooseReturnEmptyTitrant,
			/// <summary>
			/// Burette steps such as this one start a burette operation. They advance only when the
			/// burette raises OperationCompleted, not on a user confirmation.
			/// </summary>
			BuretteUpToBaker,
			BuretteUpToBottle,
			ChooseWithWithoutCleaning,
			ScrewOff,
			FillSyringe,
			ChooseNewSyringeToInstall,
			ChangeSyringe,
			ScrewOn,
			/// <summary>
			/// Piston is moved up by 20% of the syringe size before the piston is screwed back on.
			/// </summary>
			BuretteToUpLess,
			ConnectInLetBottle,
			Purge,
			ReplacementDone,
			DisconnectInletBottleConnectWaterBottle,
			WaterCleaning,
			/// <summary>
			/// Shows the canceled dialog and restores the original syringe parameters if new ones
			/// were already applied.
			/// </summary>
			Cancel,
			/// <summary>
			/// Used only when the application closes: the burette is stopped without any dialog.
			/// </summary>
			CanceledOnCloseApplication,
			RemoveSyringe,
			ApplyNewSyringeStep1,
			ApplyNewSyringeStep2
		}

		/// <summary>
		/// The view's operation choice is cast to this type. Choice 0 is SyringeReplacement; choice
		/// 1 (volume change) casts to an unnamed value that is only ever tested as "not
		/// SyringeReplacement".
		/// </summary>
		private enum OperationToPerform
		{
			SyringeReplacement = 0
		}

		#endregion Enumerations

		#region Private members

		private const bool CleanningOptional = false;

		private readonly String _className;
		private readonly ISyringesDefinitions _syringesDefinitions;
		private readonly Boolean _isKF;
		/// <summary>
		/// Maps a position in the syringe selection list to a syringe. Entries are appended in
		/// installed-syringe order: position 0 is syringe one, every later position is syringe two.
		/// </summary>
		private readonly IList<SyringeManagementSelectionChoice> _choiceList = new List<SyringeManagementSelectionChoice>();
		private static SyringeManagementSelectionChoice _syringeSelectionChoice; // Copy of the selection done in the selection view
		private static SyringeParameters _newSyringeToInstall;	// Copy of the selection done in the selection view
		private static ReplacementStep _replacementStep;	// Keeps track of the replacement process
		private static OperationToPerform _operationToPerform;
		private readonly IApplicationSorter _applicationSorter;
		/// <summary>
		/// Parameters of the chosen syringe as they were before the new ones were applied.
		/// PreStartStep resets it to null, and Cancel restores it only when it is not null. Like
		/// the other static fields, it is shared by all instances.
		/// </summary>
		private static SyringeParameters _initialSyringe;

		#endregion Private members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="view"></param>
		/// <param name="syringesDefinitions">Model parameters</param>
		/// <param name="instrument">Toutatis instrument</param>
		/// <param name="applicationSorter">Application sorter</param>
		/// <exception cref="ArgumentNullException">Given syringes definitions are null</exception>
		public SyringeManagementPresenter(ISyringeManagementView view, ISyringesDefinitions syringesDefinitions, ToutatisInstrument instrument, IApplicationSorter applicationSorter)
			: base(view, instrument)
		{
			// Checked before base state is used, so a missing definitions list fails at
			// construction rather than at the syringe selection step.
			if (syringesDefinitions == null)
				throw new ArgumentNullException("syringesDefinitions", "Given syringes definitions are null");
			_syringesDefinitions = syringesDefinitions;
			// Selects the KF wording, which mentions an appropriate solvent instead of water, in
			// the cleaning dialogs.
			_isKF = instrument.ModelParameters.InstrumentType == InstrumentType.KF;

			// Both handlers are removed again in TerminatePresentation. The Cancel and close steps
			// also remove the burette handler early, so a late completion cannot advance the
			// wizard.
			Instrument.Burette.OperationCompleted += BuretteOperationCompletedHandler;
			Instrument.ApplicationClosing += OnCloseApplicationHandler;
			_applicationSorter = applicationSorter;
			_className = GetType().Name;
		}

		#region Override   

		protected override void InitializePresentation()
		{
			Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.InitializePresentation", _className), LoggerCategory.Navigator);
			// The home button is disabled while the wizard runs, so the user can only leave it
			// through Back, Cancel or the final confirmation.
			HomeButtonState = false;
			View.Text = Resources.SyringeManagement_SyringeManagement;
			View.SetTitleIcon(TitleIcon.Locked);

			View.AnimatedWarning1 = string.Empty;
			View.AnimatedWarning2 = string.Empty;
			View.AnimatedWarning3 = string.Empty;

			// Marks the instrument as busy with syringe management before the first step may start
			// burette moves.
			Instrument.CurrentProcess = ToutatisProcess.SyringeManagement;
			// Performs whatever step is stored in the static _replacementStep, so a refreshed view
			// resumes at the step NextStep selected.
			ExecuteStep();
		}

		protected override void TerminatePresentation()
		{
			Instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
			Instrument.ApplicationClosing -= OnCloseApplicationHandler;
		}

		protected override void UpdateButtonsState()
		{
			// Only the selection steps can be confirmed with Ok or left with Back. Every other
			// step offers Cancel alone, so a running burette operation can only be aborted, not
			// skipped.
			if (_replacementStep == ReplacementStep.ChooseSyringeToReplace
				|| _replacementStep == ReplacementStep.ChooseReturnEmptyTitrant
				|| _replacementStep == ReplacementStep.ChooseNewSyringeToInstall
				|| _replacementStep == ReplacementStep.StartStep)
			{
				View.SetButtonsState(ButtonState.Back, ButtonState.Help, ButtonState.Ok);
			}
			else
			{
				View.SetButtonsState(ButtonState.Cancel, ButtonState.None, ButtonState.None);
			}

			if (_replacementStep == ReplacementStep.ChooseNewSyringeToInstall)
			{
				// Refreshes the list of loaded applications that use the highlighted syringe model
				// each time the buttons are updated on the new-syringe selection.
				ShowLoadedApplications();
			}
		}

		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			switch (buttonState)
			{
				case ButtonState.No:
				case ButtonState.Yes:
				case ButtonState.Ok:
				case ButtonState.Enter:
					// Every confirming button goes to NextStep. NextStep tells Yes from No only at
					// the cleaning question and otherwise uses the view's current choice.
					NextStep(buttonState);
					break;
				case ButtonState.Cancel:
				case ButtonState.Abort:
					// Cancel the replacement
					_replacementStep = ReplacementStep.Cancel;
					// The forward refresh runs ExecuteStep again, which shows the canceled dialog
					// and puts the burette back.
					OnNavigationRequested(NavigationMode.Forward, NavigationProfile.Refresh);
					break;
				case ButtonState.Back:
					// Resets the wizard so that the next visit starts again at the operation
					// choice.
					_replacementStep = ReplacementStep.PreStartStep;
					OnNavigationRequested(NavigationMode.Back);
					break;
				default:
					base.ProcessButtonSelected(buttonState);
					break;
			}
		}

		#endregion Override

		#region Next step

		private void NextStep(ButtonState buttonState)
		{
			// Works out the following step from the current one and the user's input; ExecuteStep
			// then acts on the new step. Replacement path: choose syringe, choose where to empty,
			// empty, swap inlets, rinse, screw off, piston down, remove, choose model, apply,
			// deliver 75%, install, piston up 20%, screw on, connect inlet, purge, done. Volume
			// change path: choose syringe, choose volume, apply, done.
			switch (_replacementStep)
			{
				case ReplacementStep.StartStep:
					_replacementStep = ReplacementStep.ChooseSyringeToReplace;
					// For example, choosing the second entry gives 1, which is not
					// SyringeReplacement, so the volume change path is taken.
					_operationToPerform = (OperationToPerform)View.ChoiceSelected;
					break;
				case ReplacementStep.ChooseSyringeToReplace:
					// copy the selected syringe
					_syringeSelectionChoice = _choiceList[View.ChoiceSelected];
					_replacementStep = _operationToPerform == OperationToPerform.SyringeReplacement
						                   ? ReplacementStep.ChooseReturnEmptyTitrant
						                   : ReplacementStep.ChooseNewSyringeToInstall;
					break;
				case ReplacementStep.ChooseReturnEmptyTitrant:
					// Empty to baker or bottle
					_replacementStep = View.ChoiceSelected == 0 ? ReplacementStep.BuretteUpToBottle : ReplacementStep.BuretteUpToBaker;
					break;
				// Falls through, so emptying to the beaker or to the bottle both lead to the inlet
				// swap and rinse.
				case ReplacementStep.BuretteUpToBaker: // (info, no confirm)

				case ReplacementStep.BuretteUpToBottle:
					_replacementStep = ReplacementStep.DisconnectInletBottleConnectWaterBottle;
					break;
				case ReplacementStep.ChooseWithWithoutCleaning:
					// No=without cleaning ; Yes=with first water cleaning
					_replacementStep = buttonState == ButtonState.Yes ? ReplacementStep.DisconnectInletBottleConnectWaterBottle : ReplacementStep.ScrewOff;
					break;
				case ReplacementStep.ScrewOff:
					_replacementStep = ReplacementStep.FillSyringe;
					break;
				case ReplacementStep.FillSyringe: // (Enter Key)
					_replacementStep = ReplacementStep.RemoveSyringe;
					break;
				case ReplacementStep.RemoveSyringe:
					_replacementStep = ReplacementStep.ChooseNewSyringeToInstall;
					break;
				case ReplacementStep.ChooseNewSyringeToInstall:
					// copy the new syringe
					_newSyringeToInstall = _syringesDefinitions.Syringes[View.ChoiceSelected];
					_replacementStep = ReplacementStep.ApplyNewSyringeStep1;
					break;
				case ReplacementStep.ApplyNewSyringeStep1:
					// A volume change ends right after the new parameters are applied. A
					// replacement still needs the mechanical swap and purge.
					_replacementStep = _operationToPerform == OperationToPerform.SyringeReplacement ? ReplacementStep.ApplyNewSyringeStep2 : ReplacementStep.ReplacementDone;
					break;
				case ReplacementStep.ApplyNewSyringeStep2: // ((info, no confirm)
					_replacementStep = ReplacementStep.ChangeSyringe;
					break;
				case ReplacementStep.ChangeSyringe: // (Enter Key)
					_replacementStep = ReplacementStep.BuretteToUpLess;
					break;
				case ReplacementStep.BuretteToUpLess: // (info, no confirm)
					_replacementStep = ReplacementStep.ScrewOn;
					break;
				case ReplacementStep.ScrewOn:
					_replacementStep = ReplacementStep.ConnectInLetBottle;
					break;
				case ReplacementStep.ConnectInLetBottle:
					_replacementStep = ReplacementStep.Purge;
					break;
				case ReplacementStep.Purge: // (info, no confirm)
					_replacementStep = ReplacementStep.ReplacementDone;
					break;
				case ReplacementStep.DisconnectInletBottleConnectWaterBottle:
					_replacementStep = ReplacementStep.WaterCleaning;
					break;
				case ReplacementStep.WaterCleaning: // (info, no confirm)
					_replacementStep = ReplacementStep.ScrewOff;
					break;
				case ReplacementStep.ReplacementDone:   // (info, needs confirm)
				case ReplacementStep.Cancel:            // (info, needs confirm)
					// Clears the wizard for the next use before navigating back to the calling
					// view.
					_replacementStep = ReplacementStep.PreStartStep;
					OnNavigationRequested(NavigationMode.Back);
					break;
				default:
					break;
			}
			// Issued after every transition, including the steps where nothing changes, so the
			// view and ExecuteStep always run again for the stored step.
			OnNavigationRequested(NavigationMode.Forward, NavigationProfile.Refresh);
		}

		#endregion Next step

		#region Private methods

		/// <summary>
		/// Exec the rinse and replace processs
		/// </summary>
		private void ExecuteStep()
		{
			Logger.Log(LoggerSeverity.Debug, string.Format(CultureInfo.InvariantCulture, "{0}.PerformStep {1}", _className, _replacementStep), LoggerCategory.Navigator);

			// Set by steps that need no user input, so the loop runs the following step at once
			// within the same call.
			bool keepOnGoing;
			// Proceed to next step without waiting user pressing Done
			do
			{
				keepOnGoing = false;
				// Computed again on every pass, because the StartStep pass can change the selected
				// syringe before the next pass.
				var syringeName = _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne
									? EnumHelper.GetDescription(SyringeId.One)
									: EnumHelper.GetDescription(SyringeId.Two);
				// Default heading for every step; cases that show a list or a different question
				// replace it.
				View.SelectionMessage = string.Format(_operationToPerform == OperationToPerform.SyringeReplacement
							                                      ? Resources.SyringeReplace_ReplaceSyringe
							                                      : Resources.SyringeManagement_SyringeXVolumeChange, syringeName);

				var syringeId = _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne ? SyringeId.One : SyringeId.Two;

				switch (_replacementStep)
				{
					#region SyringeReplacement

					case ReplacementStep.PreStartStep:
						View.SelectionMessage = Resources.SyringeReplace_SelectOption;
						FillOperationsToPerformSelectionList();
						// Moves the step without looping. ExecuteStep runs again only after the
						// user picks an operation and NextStep advances.
						_replacementStep = ReplacementStep.StartStep;
						// Nothing has been applied yet, so a cancel from here on must not restore
						// any parameters.
						_initialSyringe = null;
						break;
					case ReplacementStep.StartStep:
						_syringeSelectionChoice = SyringeManagementSelectionChoice.SyringeOne;
						_replacementStep = ReplacementStep.ChooseSyringeToReplace;
						keepOnGoing = true;
						break;
					case ReplacementStep.ChooseSyringeToReplace:
						// If two syringes make user choose one or will go directly to the next
						if (Instrument.Burette.InstalledSyringes.Count > 1)
						{
							if (_operationToPerform == OperationToPerform.SyringeReplacement)
							{
								View.WarningMessage = Resources.PurgeWarningMessage;
								View.SelectionMessage = Resources.SyringeReplace_SelectSyringeToReplace;
							}
							else
							{
								View.WarningMessage = string.Empty;
								View.SelectionMessage = Resources.SyringeManagement_SelectSyringe;
							}
							FillSyringeToReplaceSelectionList();
						}
						else
						{
							_replacementStep = _operationToPerform == OperationToPerform.SyringeReplacement
								                   ? ReplacementStep.ChooseReturnEmptyTitrant
								                   : ReplacementStep.ChooseNewSyringeToInstall;
							keepOnGoing = true;
						}
						break;
					case ReplacementStep.ChooseReturnEmptyTitrant:
						View.WarningMessage = Resources.PurgeWarningMessage;
						View.SelectionMessage = Resources.SyringeReplace_SelectOption;
						string choice = string.Format(Resources.SyringeReplace_ToBottle, syringeName.ToLower());
						View.AddChoice(0, choice);
						choice = string.Format(Resources.SyringeReplace_ToBeaker, syringeName.ToLower());
						View.AddChoice(1, choice);
						break;
					case ReplacementStep.BuretteUpToBaker:
						string infoMessage = string.Format(Resources.SyringeReplace_EmptyingToBeaker, syringeName.ToLower());
						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						// The dialog stays up while the burette empties. OperationCompleted then
						// calls NextStep, so this step needs no confirmation.
						Instrument.Burette.EmptyToBeaker(syringeId);
						break;
					case ReplacementStep.BuretteUpToBottle:
						infoMessage = string.Format(Resources.SyringeReplace_EmptyingToBottle, syringeName.ToLower());

						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						Instrument.Burette.EmptyToBottle();
						break;
					case ReplacementStep.ChooseWithWithoutCleaning:
						View.ShowUserMessageBox(Resources.SyringeReplace_WithCleaning, UserMessageBoxType.YesNoQuestion, ProcessButtonSelected);
						break;
					case ReplacementStep.ScrewOff:
						infoMessage = string.Format(Resources.SyringeReplace_ScrewOff, syringeName.ToLower());
						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.FillSyringe:
						View.ShowUserMessageBox(Resources.SyringeReplace_PistonDown, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						// Moves the piston fully down so the syringe is full before it is removed.
						Instrument.Burette.ReplaceMoveDownAll();
						break;
					case ReplacementStep.RemoveSyringe:
						infoMessage = string.Format(Resources.SyringeReplace_RemoveSyringe, syringeName.ToLower());
						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.ChooseNewSyringeToInstall:
						View.WarningMessage = string.Empty;
						View.SelectionMessage = (_operationToPerform == OperationToPerform.SyringeReplacement)
														 ? Resources.SyringeReplace_SelectNewModel
														 : string.Format(Resources.SyringeManagement_SelectNewVolume, _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne ? 1 : 2);
						FillNewSyringeToInstallSelectionList();
						break;
					case ReplacementStep.ApplyNewSyringeStep1:
						// Keeps the current parameters of the chosen syringe before overwriting
						// them, so Cancel can restore them. Index 0 is syringe one and index 1 is
						// syringe two.
						_initialSyringe = _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne ? Instrument.ModelParameters.SyringesParameters[0] : Instrument.ModelParameters.SyringesParameters[1];
						// This call may block for up to 20 seconds while it waits for the burette
						// to become idle. It then writes and saves the new parameters before the
						// fill starts.
						ApplySyringeParameters(_newSyringeToInstall);
						Instrument.Burette.Fill();
						View.ShowUserMessageBox(string.Format(Resources.SyringeReplace_ApplyingSyringeSettings, _newSyringeToInstall), UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						break;
					case ReplacementStep.ApplyNewSyringeStep2:
						View.ShowUserMessageBox(string.Format(Resources.SyringeReplace_ApplyingSyringeSettings, _newSyringeToInstall), UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						// Delivers three quarters of the syringe size. For a syringe size of 10
						// this is 7.5, which leaves the piston partly up for the physical swap.
						Instrument.Burette.Deliver(syringeId, Instrument.Burette.GetSyringeSize(syringeId) * 0.75);
						break;
					case ReplacementStep.ChangeSyringe:
						infoMessage = string.Format(Resources.SyringeReplace_InstallSyringe, _newSyringeToInstall.Name);
						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.BuretteToUpLess:
						View.ShowUserMessageBox(Resources.SyringeReplace_PistonUp, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						// For a syringe size of 10 this delivers 2.
						Instrument.Burette.Deliver(syringeId, Instrument.Burette.GetSyringeSize(syringeId) * 0.2); //20%
						break;
					case ReplacementStep.ScrewOn:
						infoMessage = string.Format(Resources.SyringeReplace_ScrewPiston, syringeName.ToLower());
						View.ShowUserMessageBox(infoMessage, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.ConnectInLetBottle:
						View.ShowUserMessageBox(Resources.SyringeReplace_ConnectInlet, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.Purge:
						View.ShowUserMessageBox(Resources.SyringePurgeProgress, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						Instrument.Burette.PurgeOne(syringeId);
						break;
					case ReplacementStep.DisconnectInletBottleConnectWaterBottle:
						View.ShowUserMessageBox(_isKF ? Resources.SyringeReplace_DisconnectBothInletsAppropriateSolvent : Resources.SyringeReplace_DisconnectBothInlets, UserMessageBoxType.InformationDone, ProcessButtonSelected);
						break;
					case ReplacementStep.WaterCleaning:
						View.ShowUserMessageBox(_isKF ? Resources.DeviceReplace_AppropriateSolventCleaning : Resources.DeviceReplace_WaterCleaning, UserMessageBoxType.OkCancelInformation, ProcessButtonSelected);
						Instrument.Burette.RinseOne(syringeId);
						break;
					case ReplacementStep.ReplacementDone:
						View.ShowUserMessageBox(_operationToPerform == OperationToPerform.SyringeReplacement ? Resources.DeviceReplace_ReplacementCompleted : Resources.SyringeManagement_SyringeVolumeUpdated, UserMessageBoxType.OkInformation, ProcessButtonSelected);
						break;
					case ReplacementStep.Cancel:
						View.ShowUserMessageBox(_operationToPerform == OperationToPerform.SyringeReplacement ? Resources.DeviceReplace_ReplacementCanceled : Resources.SyringeManagement_VolumeChangeCanceled, UserMessageBoxType.OkInformation, ProcessButtonSelected);  // Task only displayed or will be canceled on quit
						// Removed first so that stopping the burette below cannot raise a
						// completion that would advance the wizard past Cancel.
						Instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
						// The burette is put back whenever an operation is still running or new
						// parameters were already applied. The saved parameters are restored
						// first, then the burette is filled.
						if ((Instrument.Burette.State != BuretteState.Idle) || (_initialSyringe != null))
						{
							Instrument.Burette.StopOperation();
							if (_initialSyringe != null)
							{
							    ApplySyringeParameters(_initialSyringe);
							}
							Instrument.Burette.Fill();
						}
						break;
					case ReplacementStep.CanceledOnCloseApplication:
						// Only stops the burette. The parameters are not restored and no dialog is
						// shown, because the application is closing.
						Instrument.Burette.OperationCompleted -= BuretteOperationCompletedHandler;
						if (Instrument.Burette.State != BuretteState.Idle)
						{
							Instrument.Burette.StopOperation();
						}
						break;

						#endregion SyringeReplacement
				}
			}
			while (keepOnGoing);
		}

		/// <summary>
		/// Continue when burette operation is complete
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BuretteOperationCompletedHandler(object sender, EventArgs e)
		{
			// On desktop builds a 2 second pause is added before moving on. On a WinCE device
			// NextStep is called without delay.
			if (!SystemHelper.IsWinCEDevice)
			{
				Thread.Sleep(2000); // Add a pause bc SynchronizationContext doesn't work fine
			}
			// The event may arrive on a burette thread. Send runs NextStep synchronously on the
			// view's context, so the step change and the navigation happen on the UI side.
			View.SynchronizationContext.Send(delegate { NextStep(ButtonState.Done); });
		}

		/// <summary>
		/// Cancel the running operation when the application closes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCloseApplicationHandler(object sender, EventArgs e)
		{
			// Replaces any running step, so the burette is stopped even in the middle of the
			// wizard.
			_replacementStep = ReplacementStep.CanceledOnCloseApplication;
			ExecuteStep();
		}

		private void FillSyringeToReplaceSelectionList()
		{
			var index = 0;
			foreach (SyringeId syringeId in Instrument.Burette.InstalledSyringes)
			{
				// The first installed syringe maps to SyringeOne and every later one to
				// SyringeTwo. The choice index and the _choiceList position grow together.
				_choiceList.Add(index == 0 ? SyringeManagementSelectionChoice.SyringeOne : SyringeManagementSelectionChoice.SyringeTwo);
				View.AddChoice(index++, EnumHelper.GetDescription(syringeId));
			}
		}

		private void FillNewSyringeToInstallSelectionList()
		{
			var index = 0;
			foreach (SyringeParameters syringe in _syringesDefinitions.Syringes)
			{
				// Choice indexes match positions in _syringesDefinitions.Syringes, which NextStep
				// and ShowLoadedApplications use to index back into the list.
				View.AddChoice(index++, syringe.Name);
			}
		}

		private void ShowLoadedApplications()
		{
			// find the selected syringe
			SyringeParameters selectedSyringe = _syringesDefinitions.Syringes[View.ChoiceSelected];

			// Rotates 0, 1, 2, 0 so that matching application names are spread over the three
			// warning fields.
			int currentAnimatedWarning = 0;

			// Syringe one is checked against the applications of the first line and syringe two
			// against those of the second line.
			IList<ToutatisApplication> appList = _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne ?
				_applicationSorter.ApplicationsFirstLine :
				_applicationSorter.ApplicationsSecondLine;

			// reset
			View.AnimatedWarning1 = string.Empty;
			View.AnimatedWarning2 = string.Empty;
			View.AnimatedWarning3 = string.Empty;
			View.WarningMessage = string.Empty;

			// fill the animated warnings with the search result
			foreach (ToutatisApplication toutatisApplication in appList)
			{
				// Matching is by exact syringe model name. Non-matching applications are ignored
				// and do not move the rotation.
				if (selectedSyringe.Name == toutatisApplication.SyringeName)
				{
					if (currentAnimatedWarning == 0)
					{
						// Names in a field are joined with ";". For matches A, B, C and D the
						// fields become "A;D", "B" and "C".
						View.AnimatedWarning1 += (View.AnimatedWarning1 == string.Empty) ? toutatisApplication.Name : ";" + toutatisApplication.Name;
					}
					else if (currentAnimatedWarning == 1)
					{
						View.AnimatedWarning2 += (View.AnimatedWarning2 == string.Empty) ? toutatisApplication.Name : ";" + toutatisApplication.Name;
					}
					else if (currentAnimatedWarning == 2)
					{
						View.AnimatedWarning3 += (View.AnimatedWarning3 == string.Empty) ? toutatisApplication.Name : ";" + toutatisApplication.Name;
					}
					currentAnimatedWarning = (currentAnimatedWarning == 2) ? 0 : currentAnimatedWarning + 1;
				}

			}

			// if no application found show warning
			if ((View.AnimatedWarning1 == string.Empty) && (View.AnimatedWarning2 == string.Empty) && (View.AnimatedWarning3 == string.Empty))
			{
				// Shown when no loaded application uses the highlighted model. The message names
				// the line (1 or 2) and the syringe model.
				View.WarningMessage = String.Format(
						Resources.SyringeManagement_NoLoadedApplicationUses, _syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne ? 1 : 2, _syringesDefinitions.Syringes.ElementAt(View.ChoiceSelected).Name);
			}
		}

		private void FillOperationsToPerformSelectionList()
		{
			// These indexes are the values cast to OperationToPerform in NextStep.
			View.AddChoice(0, Resources.SyringeReplace_Replacement);
			View.AddChoice(1, Resources.SyringeManagement_SyringeVolumeChange);
		}

		/// <summary>
		/// Change burette parameters
		/// </summary>
		/// <param name="syringe">New syringe parameters</param>
		private void ApplySyringeParameters(SyringeParameters syringe)
		{
			// wait 20s if burette is busy
			int initialTimeStamp = Environment.TickCount;
			// Polls every 100 ms for up to 20 000 ms. The parameters are then written whether or
			// not the burette became idle.
			while (((Environment.TickCount - initialTimeStamp) < 20000) && (Instrument.Burette.State != BuretteState.Idle))
			{
				Thread.Sleep(100);
			}

			if (_syringeSelectionChoice == SyringeManagementSelectionChoice.SyringeOne)
			{
				// The burette and the model parameters are both updated, so the running burette
				// and the saved configuration stay in step.
				Instrument.Burette.SyringeOneParameters = syringe;
				Instrument.ModelParameters.SyringesParameters[0] = syringe;
			}
			else
			{
				Instrument.Burette.SyringeTwoParameters = syringe;
				Instrument.ModelParameters.SyringesParameters[1] = syringe;
			}

			// Update the original file
			if (!Instrument.ModelParameters.UpdateOriginalFile())
			{
				// A failed save is only logged. The new parameters stay active in memory, and the
				// wizard carries on.
				Logger.Log(LoggerSeverity.Error, string.Format(
					CultureInfo.InvariantCulture,
					"{0}.ApplySyringeParameters: Error while saving parameters in xml file",
					_className
					), LoggerCategory.Navigator);
			}
		}

		#endregion Private methods
	}
}
