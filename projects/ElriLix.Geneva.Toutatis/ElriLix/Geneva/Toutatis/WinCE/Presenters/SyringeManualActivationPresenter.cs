/*
 * Runs manual burette operations from a maintenance page on syringe one, syringe two or all
 * syringes: empty to beaker, empty to bottle, manual fill and stop. The constructor subscribes to
 * the burette's OperationCompleted event, and each Ok press sends the command chosen on the view,
 * showing one direction arrow when the burette accepts it. Leaving with Home or Back while the
 * burette is busy stops the operation and sets _previousExit. The exit then finishes when
 * OperationCompleted fires or a finishing BuretteMessage arrives. ExitSequence detaches the event,
 * starts a burette Fill and navigates on the view's synchronization context, using the Home or
 * Back mode recorded in _isHomePressed.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Globalization;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Implements the <see cref="Presenter&lt;T&gt;"/> class for the <see cref="SyringeManualActivationPresenter"/> class. It manages all the interactions of this view.
    /// </summary>
    public class SyringeManualActivationPresenter : Presenter<ISyringeManualActivationView>
    {
        #region private members

        /// <summary>
        /// True after Home and false after Back, Previous or Escape; ExitSequence reads it to pick
        /// NavigationMode.Home or NavigationMode.Back.
        /// </summary>
        private bool _isHomePressed;

        /// <summary>
        /// Set only when an exit is requested while the burette is not idle; ActionCompletedHandler
        /// then finishes that exit once the stopped operation completes. The shown code never sets
        /// it back to false.
        /// </summary>
        private bool _previousExit;

        private readonly IBurette _burette;

        /// <summary>
        /// Starts at the enum's default value and changes only through the StepMenuOther8 button;
        /// ActiveMessage and the Ok commands read it.
        /// </summary>
        private SyringeIdInView _activeSyringe;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor defining the view to use
        /// </summary>
        /// <param name="view">View data</param>
        /// <param name="instrument">Instrument to link to this presenter</param>
        public SyringeManualActivationPresenter(ISyringeManualActivationView view, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            // The "{0}" format with this calls ToString on the presenter, so the log entry carries
            // its description.
            string description = string.Format(CultureInfo.InvariantCulture, "{0}", this);
            Logger.Log(LoggerSeverity.Information, description, "CTOR");

            // Saves the local reference to the burette or simulated burette
            _burette = instrument.Burette;
            // The handler stays attached until ExitSequence removes it, so every completed
            // operation hides the arrows while the page is open.
            _burette.OperationCompleted += ActionCompletedHandler;
        }

        /// <summary>
        /// Hides all four arrows once an operation completes, then finishes a pending exit.
        /// SynchronizationContext.Send runs the view updates synchronously on the view's context
        /// before the exit check.
        /// </summary>
        private void ActionCompletedHandler(object sender, EventArgs args)
        {
            View.SynchronizationContext.Send(
                delegate
                    {
                        View.ArrowsUpVisible = false;
                        View.ArrowsRightVisible = false;
                        View.ArrowsDownVisible = false;
                        View.ArrowsLeftVisible = false;
                    });

            // An exit requested while busy is finished here, after the stopped operation reports
            // completion.
            if (_previousExit)
            {
                ExitSequence();
            }
        }

        #endregion

        #region private methods

        #region presentation method

        /// <summary>
        /// Client code interaction
        /// </summary>
        protected override void InitializePresentation()
        {
            // Enables the Home button for this page.
            HomeButtonState = true;

            View.Text = Properties.Resources.Maintenance_SyringeActivation;
            View.SetTitleIcon(TitleIcon.Configure);

            View.ArrowsUpVisible = false;
            View.ArrowsRightVisible = false;
            View.ArrowsDownVisible = false;
            View.ArrowsLeftVisible = false;
            // With exactly two syringes the view shows the syringe-cycling button;
            // UpdateButtonsState reads this flag.
            View.WithTwoSyringes = _burette.SyringesCount == 2;
            View.ActiveMessage = ActiveMessage;
        }

        protected override void UpdateButtonsState()
        {
            // The third button, StepMenuOther8, cycles the active syringe; with one syringe it is
            // ButtonState.None.
            View.SetButtonsState(ButtonState.Previous, ButtonState.Home, View.WithTwoSyringes ? ButtonState.StepMenuOther8 : ButtonState.None);
        }
        #endregion

        // Converts this the id of the selected Syringe in the current view to a syringe identification
        // Used for Burette syringes commands.
        private static SyringeId ToSyringeId(SyringeIdInView id)
        {
            // All has no single SyringeId and throws ArgumentOutOfRangeException; the Ok handler
            // sends All to EmptyToBeakerAll and never calls this method with it.
            switch (id)
            {
                case SyringeIdInView.One:
                    return SyringeId.One;
                case SyringeIdInView.Two:
                    return SyringeId.Two;
                default:
                    throw new ArgumentOutOfRangeException("id");
            }
        }

        #region button evaluation and response
        /// <summary>
        /// Processing of button click
        /// </summary>
        /// <param name="buttonState">The selected button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.StepMenuOther8:
                    // Any running operation is stopped before the selection changes, and all
                    // arrows are hidden because nothing is moving.
                    _burette.StopOperation();
                    // Cycles through the values: One becomes Two, Two becomes All, and All or any
                    // other value becomes One.
                    _activeSyringe = _activeSyringe == SyringeIdInView.One ? SyringeIdInView.Two : _activeSyringe == SyringeIdInView.Two ? SyringeIdInView.All : SyringeIdInView.One;
                    View.ActiveMessage = ActiveMessage;

                    View.ArrowsDownVisible = false;
                    View.ArrowsLeftVisible = false;
                    View.ArrowsRightVisible = false;
                    View.ArrowsUpVisible = false;

                    break;

                case ButtonState.Back:
                case ButtonState.Previous:
                case ButtonState.Escape:
                    _isHomePressed = false;
                    // If the burette is busy, the exit is deferred: it is stopped, and the exit
                    // completes from BuretteMessageHandler or ActionCompletedHandler. If it is
                    // idle, the page exits at once.
                    if (_burette.State != BuretteState.Idle)
                    {
                        // The registration comes before StopOperation so that a finishing message
                        // raised by the stop can reach the handler.
                        Messenger.Default.Register<BuretteMessage>(this, BuretteMessageHandler);
                        _burette.StopOperation();
                        _previousExit = true;
                    }
                    else
                    {
                        ExitSequence();
                    }

                    break;

                case ButtonState.Ok:
                    // Each command changes the arrows only when the burette call returns true. The
                    // arrow shows direction: right for the beaker, left for the bottle, down for
                    // manual fill and up for stop.
                    switch (View.Command)
                    {
                        case BuretteCommand.EmptyToBeaker:
                            // All goes to EmptyToBeakerAll, and a single syringe is converted
                            // through ToSyringeId.
                            if (_activeSyringe == SyringeIdInView.All)
                            {
                                if (_burette.EmptyToBeakerAll())
                                {
                                    View.ArrowsUpVisible = false;
                                    View.ArrowsRightVisible = true;
                                    View.ArrowsDownVisible = false;
                                    View.ArrowsLeftVisible = false;
                                }
                            }
                            else
                            {
                                if (_burette.EmptyToBeaker(ToSyringeId(_activeSyringe)))
                                {
                                    View.ArrowsUpVisible = false;
                                    View.ArrowsRightVisible = true;
                                    View.ArrowsDownVisible = false;
                                    View.ArrowsLeftVisible = false;
                                }
                            }

                            break;

                        case BuretteCommand.EmptyToBottle:
                            // EmptyToBottle and ManualFill take no syringe argument, so the active
                            // syringe selection does not affect them.
                            if (_burette.EmptyToBottle())
                            {
                                View.ArrowsUpVisible = false;
                                View.ArrowsRightVisible = false;
                                View.ArrowsDownVisible = false;
                                View.ArrowsLeftVisible = true;
                            }
                            break;

                        case BuretteCommand.ManualFill:
                            if (_burette.ManualFill())
                            {
                                View.ArrowsUpVisible = false;
                                View.ArrowsRightVisible = false;
                                View.ArrowsDownVisible = true;
                                View.ArrowsLeftVisible = false;
                            }
                            break;

                        case BuretteCommand.StopOperation:
                            // Stop acts only when an operation is running; on an idle burette the
                            // arrows stay as they are.
                            if (_burette.State != BuretteState.Idle)
                            {
                                _burette.StopOperation();
                                View.ArrowsUpVisible = true;
                                View.ArrowsRightVisible = false;
                                View.ArrowsDownVisible = false;
                                View.ArrowsLeftVisible = false;
                            }
                            break;
                    }

                    // The command is cleared after every Ok, so a second Ok does nothing until the
                    // view sets a new command.
                    View.Command = BuretteCommand.None;

                    break;

                case ButtonState.Home:
                    // Same deferral as the Back buttons, but the flag makes ExitSequence navigate
                    // Home.
                    _isHomePressed = true;
                    if (_burette.State != BuretteState.Idle)
                    {
                        Messenger.Default.Register<BuretteMessage>(this, BuretteMessageHandler);
                        _burette.StopOperation();
                        _previousExit = true;
                    }
                    else
                    {
                        ExitSequence();
                    }

                    break;

                default:
                    // Buttons not handled here, such as Abort or Select, go to the base presenter.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Gets the message describing the active syringe.
        /// </summary>
        /// <value>description of the active syringe followed by the manual activation text</value>
        private string ActiveMessage
        {
            get
            {
                // Builds the syringe's description, one space, then the ManualActivation resource
                // text.
                return _activeSyringe.GetDescription() + " " + Properties.Resources.ManualActivation;
            }
        }

        private void BuretteMessageHandler(BuretteMessage message)
        {
            // Only finished or canceled operations end a deferred exit; other operations are
            // ignored and the registration stays active.
            switch (message.Operation)
            {
                case BuretteMessageOperation.EmptyToBeakerFinished:
                case BuretteMessageOperation.EmptyToBottleFinished:
                case BuretteMessageOperation.ManualFillFinished:
                case BuretteMessageOperation.DeliverFinished:
                case BuretteMessageOperation.ManualFillCanceled:
                case BuretteMessageOperation.FillFinished:
                case BuretteMessageOperation.PurgeFinished:
                    // Unregistering first keeps later burette messages from starting ExitSequence
                    // again.
                    Messenger.Default.Unregister(this);
                    ExitSequence();
                    break;
            }
        }

        /// <summary>
        /// Detaches the completion handler, starts a Fill, then requests navigation synchronously
        /// on the view's context. NavigationProfile.Home is used in both branches, and only the
        /// mode differs.
        /// </summary>
        private void ExitSequence()
        {
            // No more need for feedback from burette
            _burette.OperationCompleted -= ActionCompletedHandler;

            // Start filling...
            _burette.Fill();

            if (_isHomePressed)
            {
                View.SynchronizationContext.Send(delegate { OnNavigationRequested(NavigationMode.Home, NavigationProfile.Home); });
            }
            else
            {
                View.SynchronizationContext.Send(delegate { OnNavigationRequested(NavigationMode.Back, NavigationProfile.Home); });
            }
        }
        #endregion
    }
}
