namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;

    /// <summary>
    /// Navigator base class
    /// </summary>
    internal abstract class Navigator
    {
        /// <summary>
        /// Gets a new initial presentable as navigation target
        /// </summary>
        /// <returns>Presentable</returns>
        public abstract IPresentable GetInitialPresenter();

        /// <summary>
        /// Gets the new navigation target state
        /// </summary>
        /// <param name="args">The navigtion args</param>
        /// <param name="changeNavigator">Navigator change request</param>
        /// <returns>Presentable</returns>
        public abstract IPresentable GetNavigationTarget(NavigationEventArgs args, Action<Navigator> changeNavigator);

        /// <summary>
        /// Initializes a new instance of the Navigator class
        /// </summary>
        /// <param name="context">The navigator context</param>
        protected Navigator(NavigatorContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Get the navigation profile for the current context
        /// </summary>
        /// <param name="analysisState">The analysis state</param>
        /// <returns>Navigation Profile</returns>
        internal virtual NavigationProfile GetAnalysisNavigationProfile(AnalysisState analysisState)
        {
            return NavigationProfile.None;
        }

        /// <summary>
        /// Gets the NavigatorContext
        /// </summary>
        protected NavigatorContext Context { get; private set; }
    }
}
