using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Creates and manages the presenter objects.
    /// </summary>
    public interface IPresenterFactory
    {
        /// <summary>
        /// Gets the presenter.
        /// </summary>
        /// <param name="id">The presenter identifier.</param>
        /// <returns>Requested presenter</returns>
        IPresentable GetPresenter(PresentableId id);

        /// <summary>
        /// Creates a Logger object
        /// </summary>
        /// <returns>Logger object</returns>
        ILogger CreateLogger();
    }
}
