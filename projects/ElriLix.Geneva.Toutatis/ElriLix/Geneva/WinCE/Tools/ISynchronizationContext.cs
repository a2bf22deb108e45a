using System;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Interface for synchronization between threads.
    /// </summary>
    public interface ISynchronizationContext
    {
        /// <summary>
        /// Executes an action asynchronously in the GUI thread.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        /// <param name="state">The parameters of the method to execute.</param>
        void Post(Action<object> action, Object state);

        /// <summary>
        /// Executes an action asynchronously in the GUI thread.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        void Post(Action action);

        /// <summary>
        /// Executes an action synchronously in the GUI thread.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        /// <param name="state">The parameters of the method to execute.</param>
        void Send(Action<object> action, object state);

        /// <summary>
        /// Executes an action synchronously in the GUI thread.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        void Send(Action action);
    }
}
