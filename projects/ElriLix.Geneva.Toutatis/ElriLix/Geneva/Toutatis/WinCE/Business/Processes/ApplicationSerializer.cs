/*
 * Writes a named application to a location as XML. It picks the application held by the run
 * context when the name matches, otherwise looks it up among the loaded applications, then hands
 * it to an ApplicationXmlSerializer built with the logger and the target location.
 */
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class ApplicationSerializer : IApplicationSaver
    {
        private readonly RunContext _runContext;
        private readonly ILogger _logger;

        public ApplicationSerializer(RunContext runContext, ILogger logger)
        {
            _logger = logger;
            _runContext = runContext;
        }

        public void Save(string applicationName, string location)
        {
            Data.ToutatisApplication application;
            // String == compares ordinally and is case-sensitive, so names differing only in case
            // fall through to the loaded applications.
            if (_runContext.Application != null && _runContext.Application.Name == applicationName)
            {
                application = _runContext.Application;
            }
            else
            {
                application = _runContext.ApplicationsLoaded.GetApplicationByName(applicationName);
            }

            var serializer = new ApplicationXmlSerializer(_logger, location);
            serializer.Save(application, false);
        }
    }
}
