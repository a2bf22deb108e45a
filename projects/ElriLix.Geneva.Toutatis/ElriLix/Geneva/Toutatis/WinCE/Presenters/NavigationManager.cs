using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Manages navigation between presenters.
    /// </summary>
    public class NavigationManager
    {
        #region States/Fields

        /// <summary>
        /// Indicates whether the final messages are from the emptying syringes process or from the close application.
        /// </summary>
        private enum MessagesToShow
        {
            /// <summary>
            /// The final messages are from the emptying syringes presenter.
            /// </summary>
            EmptyingSyringes,
            /// <summary>
            /// The final messages are from the close application presenter.
            /// </summary>
            ByeBye
        }

        /// <summary>
        /// Class name abbreviation.
        /// </summary>
        private const string ClassName = "NavigationManager";

        /// <summary>
        /// Context shared by all navigators.
        /// </summary>
        private readonly NavigatorContext _context;

        /// <summary>
        /// State listener.
        /// </summary>
        private readonly IAnalysisStateListener _analysisStateListener;

        /// <summary>
        /// The current active navigator.
        /// </summary>
        private Navigator _navigator;

        /// <summary>
        /// The initial or home presenter.
        /// </summary>
        private IPresentable _initialPresenter;
        #endregion States/Fields

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the NavigationManager class.
        /// </summary>
        /// <param name="presenterFactory">Presenter factory.</param>
        /// <param name="stateListener">Analysis state machine listener.</param>
        /// <param name="settingsProvider">System settings provider.</param>
        public NavigationManager(IPresenterFactory presenterFactory, IAnalysisStateListener stateListener, ISystemSettingsProvider settingsProvider)
        {
            _analysisStateListener = stateListener;
            _analysisStateListener.AnalysisStateChanged += AnalysisStateChangedHandler;
            _analysisStateListener.AnalysisStateChanging += AnalysisStateChangingHandler;
            _analysisStateListener.AutoHideWaitingBoxRequired += AutoHideWaitingBoxRequiredHandler;

            _analysisStateListener.IsAnalysisStateChangedPendingCallback =
                NavigationRequestMonitor.IsPending;

            _context = new NavigatorContext(presenterFactory, settingsProvider);

            _context.Logger.Log(LoggerSeverity.Information, "CTOR", "{0}", this);
        }
        #endregion Ctor

        #region Public Methods
        /// <summary>
        /// Initialize the navigation manager.
        /// </summary>
        /// <param name="service">If true a ServiceNavigator else a HomeNavigator,</param>
        /// <returns>The initial presenter.</returns>
        public IPresentable Initialize(bool service)
        {
            if (service)
            {
                _navigator = new ServiceNavigator(_context);
            }
            else
            {
                _navigator = new HomeNavigator(_context);
            }

            var presenter = _navigator.GetInitialPresenter();
            InitializePresentation(presenter);
            return presenter;
        }

        /// <summary>
        /// Shows the bye bye presenter.
        /// </summary>
        public void ShowFinalMessage()
        {
            _initialPresenter.BaseView.SynchronizationContext.Send(() => LaunchFinalPresenters(MessagesToShow.ByeBye));
        }

        /// <summary>
        /// Shows the emptying syringes presenter.
        /// </summary>
        public void ShowEmptyingSypringesMessage()
        {
            _initialPresenter.BaseView.SynchronizationContext.Send(() => LaunchFinalPresenters(MessagesToShow.EmptyingSyringes));
        }

        /// <summary>
        /// Launching final presenters.
        /// </summary>
        /// <param name="message">message.</param>
        private void LaunchFinalPresenters(MessagesToShow message)
        {
            TerminateCurrentPresentation();
            var presenter = _context.Factory.GetPresenter(message == MessagesToShow.ByeBye ? PresentableId.SystemTurnOff : PresentableId.MaintenanceEmptyingSyringe);
            InitializePresentation(presenter);
        }

        /// <summary>
        /// Terminate the navigation manager.
        /// </summary>
        public void Terminate()
        {
            _analysisStateListener.AnalysisStateChanged -= AnalysisStateChangedHandler;
            _analysisStateListener.AnalysisStateChanging -= AnalysisStateChangingHandler;
            _analysisStateListener.AutoHideWaitingBoxRequired -= AutoHideWaitingBoxRequiredHandler;

            _analysisStateListener.IsAnalysisStateChangedPendingCallback = null;

            TerminateCurrentPresentation();
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Initialize the presenter.
        /// </summary>
        /// <param name="presenter">Presenter to initialize.</param>
        private void InitializePresentation(IPresentable presenter)
        {
            _context.CurrentPresenter = presenter;
            if (_initialPresenter == null)
            {
                _initialPresenter = presenter;
            }

            presenter.Initialize();
            presenter.NavigationRequested += NavigationRequestedHandler;
        }

        /// <summary>
        /// Terminate the current presentation.
        /// </summary>
        private void TerminateCurrentPresentation()
        {
            _context.CurrentPresenter.NavigationRequested -= NavigationRequestedHandler;
            _context.CurrentPresenter.Terminate();

            // The previous presenter should not be set at null. When the abort or exit happened from the end original process presenter, after message box saying the process is completed, the presenter is automatically at null.
            _context.PreviousPresenter = _context.CurrentPresenter;
            _context.CurrentPresenter = null;
        }

        /// <summary>
        /// Handles the AnalysisStateChanging event of the state listenner.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void AnalysisStateChangingHandler(object sender, EventArgs e)
        {
            _context.CurrentPresenter.ClearButtonStates();
        }

        /// <summary>
        /// Handles the AutoHideWaitingBoxRequired event of the state listenner.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void AutoHideWaitingBoxRequiredHandler(object sender, AutoHideWaitingBoxRequiredEventArgs e)
        {
            _context.CurrentPresenter.ShowAutoHideWaitingBox(e.Message);
        }

        /// <summary>
        /// Handles the AnalysisStateChanged event of the state listenner.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="stepArguments">Step arguments.</param>
        private void AnalysisStateChangedHandler(object sender, AnalysisStateChangedEventArgs stepArguments)
        {
            var analysisState = stepArguments.AnalysisState;
            _context.Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.AnalysisStateChangedHandler: Post navigation request to '{1}' analysis state.", this, analysisState);

            var profile = _navigator.GetAnalysisNavigationProfile(analysisState);

            if (profile == NavigationProfile.None)
            {
                _context.Logger.Log(LoggerSeverity.Warning, "NAV", "{0}.AnalysisStateChangedHandler: No navigation target for analysis state={1}", ClassName, analysisState);
                return;
            }

            NavigationRequestMonitor.Add(profile, analysisState);

            // Post the navigation to the view's synchronization context, to be executed
            // after the current operation completes.
            _initialPresenter.BaseView.SynchronizationContext.Post(
                obj =>
                {
                    var args = new NavigationEventArgs(
                        NavigationMode.Automatic,
                        (NavigationProfile)obj);
                    Navigate(args);
                },
                profile);
        }

        /// <summary>
        /// Handles  the NavigationRequested event of a presenter.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Navigation request arguments.</param>
        private void NavigationRequestedHandler(object sender, NavigationEventArgs args)
        {
            _context.Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.NavigationRequestedHandler: Sender={1}, mode={2}, profile={3}", this, sender, args.Mode, args.Profile);

            NavigationRequestMonitor.Add(args.Mode, args.Profile);

            Navigate(args);
        }

        /// <summary>
        /// Navigate to a new presenter.
        /// </summary>
        /// <param name="args">Navigation arguments.</param>
        private void Navigate(NavigationEventArgs args)
        {
            var navigatorChanged = false;
            var presenter = _navigator.GetNavigationTarget(
                args,
                newNavigator =>
                {
                    _context.Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.NavigationRequestProcess: Navigator request changes to {1}", this, newNavigator);
                    _navigator = newNavigator;
                    navigatorChanged = true;
                });
            if (navigatorChanged)
            {
                presenter = _navigator.GetInitialPresenter();
            }

            if (presenter == null)
            {
                _context.Logger.Log(LoggerSeverity.Error, "NAV", "{0}.NavigationRequestProcess: No presenter found!", this);
                return;
            }

            NavigationRequestMonitor.Update(args.Mode, args.Profile, presenter.Id);

            TerminateCurrentPresentation();
            InitializePresentation(presenter);

            NavigationRequestMonitor.Remove(presenter.Id);
        }

        #endregion Private Methods

        #region Object overrides

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}<{1}>",
                ClassName,
                _navigator);
        }

        #endregion Object overrides
    }
}
