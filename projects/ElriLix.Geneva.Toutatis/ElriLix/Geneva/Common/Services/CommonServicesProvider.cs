/*
 * Lazily builds an ElectrodeConnectionManager from the logger on the first GetSmartProbeConnector
 * call, then returns that same object on every later call.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Services
{
	public class CommonServicesProvider
	{
		#region Constructor

		public CommonServicesProvider(ILogger logger)
		{
			_logger = logger;
		}
		#endregion

		#region Public methods

		public ISmartProbeConnector GetSmartProbeConnector()
		{
			lock (_lock)
			{
				return _probeConnector ?? (_probeConnector = new ElectrodeConnectionManager(_logger));
			}
		}

		#endregion

		#region Members

		/// <summary>
		/// Static, so the connector built by one provider is returned by every other provider too,
		/// and the loggers passed to later providers are never used for it.
		/// </summary>
		private static ElectrodeConnectionManager _probeConnector;
		private readonly ILogger _logger;
		private readonly object _lock = new object();

		#endregion
	}
}
