/*
 * Base presenter for screens where the user ticks installed applications in a checkbox list and
 * then runs one action on them. InitializePresentation snapshots the repository and fills the
 * view. ProcessButtonSelected turns the ticked indexes back into applications on a background
 * thread and splits them into SelectedApplications and ToBeConfirmedApplications through the
 * subclass's NeedsConfirmation. It asks yes/no for each pending one and finally runs the
 * subclass's Action through DoActionAndDisplayInfoAndErrorMessages. The lists are shared between
 * the UI thread and that worker thread, and InitializePresentation must run before a button is
 * processed.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System.Linq;
#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public abstract class ApplicationSettingsMultipleSelectionPresenter : Presenter<ICheckBoxSelectionView>
    {
        private readonly ToutatisPrinter _printer;
        /// <summary>
        /// Snapshot of the repository taken in InitializePresentation. Its positions are the choice
        /// indexes given to the view, so it has to stay in step with the list the user sees.
        /// </summary>
        IList<ToutatisApplication> _installedApplications;
        private readonly String _selectionMessage;
        private readonly String _actionWaitingMessage;

        protected ApplicationSettingsMultipleSelectionPresenter(ICheckBoxSelectionView view, IApplicationsRepository applicationsRepository,
                                                                String selectionMessage, String waitingMessage,
                                                                String title, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            ApplicationsRepository = applicationsRepository;
			// Empty means no waiting box is shown while selections are sorted. A subclass can set
			// a text to get one.
			AnalysisWaitingMessage = String.Empty;
			View.Text = title;
            _selectionMessage = selectionMessage;
            _actionWaitingMessage = waitingMessage;
            _printer = Instrument.Printer;
        }


        protected override void InitializePresentation()
        {
            View.SetTitleIcon(TitleIcon.Settings);
            HomeButtonState = true;

            View.SetTitleIcon(TitleIcon.Settings);
            View.WarningMessage = "";
            View.SelectionMessage = _selectionMessage;

            // make a copy of list
            _installedApplications = new List<ToutatisApplication>(ApplicationsRepository.AllItems);

            // Both lists are recreated on each initialization, so selections from an earlier
            // showing of the screen are dropped.
            SelectedApplications = new List<ToutatisApplication>();

            ToBeConfirmedApplications = new List<ToutatisApplication>();

            // The choice index is the list position. For example, the third application gets index
            // 2, which is how ProcessButtonSelected finds it again.
            var index = 0;
            foreach (var application in _installedApplications)
            {
                View.AddChoice(index++, application.Name);
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Enter:
                case ButtonState.Select:
                case ButtonState.Validate:
                case ButtonState.Ok:
                case ButtonState.Delete:
                    var applicationIndexesSelected = View.ChoicesSelected;


                    // With nothing ticked, the screen just returns to the main menu. Send runs the
                    // navigation on the view's synchronization context and waits for it.
                    if (applicationIndexesSelected.Count == 0)
                    {
                        View.SynchronizationContext.Send(() =>
                            {
                                OnNavigationRequested(NavigationMode.Back, NavigationProfile.GotoMainMenu);
                            });
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(AnalysisWaitingMessage))
                        {
                            View.ShowWaitingMessageBox(AnalysisWaitingMessage, 120);
                        }
                        // Buttons are set to None before the worker starts, so no further action
                        // is offered while it fills the lists.
                        View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                        // The sorting, prompting and action run off the UI thread. The thread is a
                        // background thread, so it does not keep the process alive on exit.
                        var doActionThread = new Thread(() =>
                        {
                            foreach (var index in applicationIndexesSelected)
                            {
                                // Indexes from the view are looked up in the snapshot, not in the
                                // live repository.
                                var application = _installedApplications[index];
                                if (NeedsConfirmation(application))
                                {
                                    ToBeConfirmedApplications.Add(application);
                                }
                                else
                                {
                                    SelectedApplications.Add(application);
                                }
                            }
                            if (!String.IsNullOrEmpty(AnalysisWaitingMessage))
                            {
                                View.HideWaitingMessageBox();
                            }


                            // Each pending application gets one yes/no box, and the follow-up runs
                            // only after every box has been answered.
                            if (ToBeConfirmedApplications.Count > 0)
                            {
                                // One callback is created on the first pass by the ?? assignment
                                // and is reused for every box. As a result, answeredCount is
                                // shared and counts answers across all of them.
                                Action<ButtonState> action = null;
                                var answeredCount = 0;
                                foreach (var message in ToBeConfirmedApplications.Select(
                                                                                application =>
                                                                                String.Format(CultureInfo.CurrentCulture,
                                                                                              Resources.ApplicationAlreadyPresent + Environment.NewLine + Resources.DoYouWantToReplaceIt,
                                                                                              application.Name)))
                                {
                                    Player.PlaySound(SoundId.WrongEntry);
                                    View.ShowUserMessageBox(message, UserMessageBoxType.YesNo,
                                                            action ??( action = state =>
                                                                            {
                                                                                // Answers are matched from the end of the list. With
                                                                                // three pending applications, the first answer goes
                                                                                // to index 2, the second to index 1 and the third to
                                                                                // index 0. A Yes adds that application to
                                                                                // SelectedApplications.
                                                                                answeredCount++;
                                                                                if (state == ButtonState.Yes)
                                                                                {
                                                                                    SelectedApplications.Add(
                                                                                        ToBeConfirmedApplications[
                                                                                            ToBeConfirmedApplications.Count - answeredCount]);
                                                                                }
                                                                                // Only the last answer triggers the follow-up. It
                                                                                // runs the action if at least one application is
                                                                                // selected, and otherwise returns to the main menu.
                                                                                if (answeredCount == ToBeConfirmedApplications.Count)
                                                                                {
                                                                                    // Traitement des applications
                                                                                    if (SelectedApplications.Count > 0)
                                                                                    {
                                                                                        DoActionAndDisplayInfoAndErrorMessages
                                                                                            (_actionWaitingMessage, Action,
                                                                                             NavigationMode.Back, NavigationProfile.GotoMainMenu);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        OnNavigationRequested(NavigationMode.Back,
                                                                                                              NavigationProfile.GotoMainMenu);
                                                                                    }
                                                                                }
                                                                            }));
                                }
                            }
                            else
                            {
                                // With no pending applications, the action runs straight away on
                                // whatever NeedsConfirmation let through.
                                DoActionAndDisplayInfoAndErrorMessages(_actionWaitingMessage, Action, NavigationMode.Back, NavigationProfile.GotoMainMenu);
                            }
                        })
                                              {
                                                  Name = "App. Settings Select",
                                                  IsBackground = true
                                              };
                        doActionThread.Start();
                    }
                    break;
                case ButtonState.Back:
                    OnNavigationRequested(NavigationMode.Back, NavigationProfile.GotoMainMenu);
                    break;
                case ButtonState.Print:
                    // Print lists every application in the repository, not only the ticked ones.
                    // With an empty repository, the button falls back to the base handling.
                    var allApplications = new List<ToutatisApplication>(ApplicationsRepository.AllItems);
                    if (allApplications.Count > 0)
                    {
                        _printer.PrintApplications(allApplications);
                    }
                    else
                    {
                        base.ProcessButtonSelected(buttonState);
                    }
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }


        /// <summary>
        /// Runs the subclass's operation on SelectedApplications and returns the messages to
        /// display. It is handed to DoActionAndDisplayInfoAndErrorMessages once all selections are
        /// settled.
        /// </summary>
        protected abstract Messages Action();


        protected string AnalysisWaitingMessage { get; set; }

        protected IList<ToutatisApplication> SelectedApplications { get; private set; }

        protected IList<ToutatisApplication> ToBeConfirmedApplications { get; private set; }

        protected IApplicationsRepository ApplicationsRepository { get; set; }

        /// <summary>
        /// Decides, for each ticked application, whether the user must confirm it before it can
        /// join SelectedApplications. It is called on the worker thread.
        /// </summary>
        protected abstract bool NeedsConfirmation(ToutatisApplication application);
    }
}
