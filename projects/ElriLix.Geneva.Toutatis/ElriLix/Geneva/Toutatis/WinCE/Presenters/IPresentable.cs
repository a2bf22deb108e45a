using ElriLix.Geneva.Toutatis.WinCE.Views;
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presentable interface
    /// </summary>
    public interface IPresentable
    {
        #region Properties
        /// <summary>
        /// Gets the associated view.
        /// </summary>
        IView BaseView { get; }
        /// <summary>
        /// Gets the presentable id.
        /// </summary>
        PresentableId Id { get; set; }
        #endregion
        
        #region Methods
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        void Initialize();
        /// <summary>
        /// Terminates this instance.
        /// </summary>
        void Terminate();

        /// <summary>
        /// Clears presenter buttons state.
        /// </summary>
        void ClearButtonStates();

        ///<summary>
        /// Displays a message with no user action is possible.
        /// A user message while is automatically closed, when the user logs, yields to a procedure or when the programs retrieves a function from the yielded procedure.
        /// </summary>
        /// <param name="waitingMessage">Message to display.</param>
        void ShowAutoHideWaitingBox(string waitingMessage);

        /// <summary>
        /// Event triggered when navigation is required.
        /// </summary>
        event EventHandler<NavigationEventArgs> NavigationRequested;
        #endregion
    }
}
