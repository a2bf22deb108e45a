using System;
using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Titration remote debugger that also writes its traces and stop causes to the logger.
    /// </summary>
    internal class TitrationDebugger : TitrationRemoteDebugger
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Creates the debugger writing to the remote debugger and to the logger.
        /// </summary>
        public TitrationDebugger(IRemoteDebugger remoteDebugger, ILogger logger)
            : base(remoteDebugger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Writes a trace line to the logger and to the remote debugger.
        /// </summary>
        public void Trace(string format, params object[] args)
        {
            string message = args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            _logger.Log(LoggerSeverity.Debug, "RUN", message);
            LogMessage(message);
        }

        /// <summary>
        /// Logs why a titration stops.
        /// </summary>
        public void LogStopCause(string source, string cause, TitrationData titrationData)
        {
            Trace("{0}: {1}. Stop cause= {2}, terminate request= {3}", source, cause, titrationData.StopCause, titrationData.TerminateRequest);
        }

        /// <summary>
        /// Logs why a titration stops, as its stop cause description tells.
        /// </summary>
        public void LogStopCause(string source, TitrationData titrationData)
        {
            LogStopCause(source, titrationData.StopCauseDescription, titrationData);
        }
    }
}
