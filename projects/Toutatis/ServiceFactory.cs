using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;

// ReSharper disable once CheckNamespace
namespace ElriLix.Geneva.Toutatis.WinCE
{
    // This class will be call by UI layer, so it has to be internal as UI layer don't have accessibility to Hardware layer
    internal class ServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        [Inject]
        public ILogger Logger { get; set; }

        #region IServiceFactory Members


        public ILogger CreateLogger()
        {
            return Logger;
        }

        #endregion
    }
}
