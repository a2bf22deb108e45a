/*
 * Wraps an application repository and keeps, per application name, the XML text it returns, so
 * repeated lookups of the same name skip the repository. Before every XML lookup it asks the
 * repository whether cached XML is stale and, if so, refetches each name already held. A name not
 * yet held is fetched once on first request and stored.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ApplicationsCacheAccess : CacheAccess<ToutatisApplication>, IApplicationsRepository
    {
        private readonly IApplicationsRepository _repository;
        /// <summary>
        /// Maps each application name to the XML string last fetched for it. Entries are only added
        /// or overwritten, never removed, and whatever string the repository returns is stored as
        /// is.
        /// </summary>
        private readonly Dictionary<string, string> _applicationsXmlFormat;

        public ApplicationsCacheAccess(IApplicationsRepository repository) : base(repository)
        {
            _repository = repository;
            _applicationsXmlFormat = new Dictionary<string, string>();
        }
        #region IApplicationsRepository Members

        public ToutatisApplication GetApplicationByName(string applicationName)
        {
            return _repository.GetApplicationByName(applicationName);
        }

        public string GetApplicationXMLFileByName(string applicationName)
        {
            if (_repository.AreApplicationsXMLFilesInCacheInvalid())
            {
                List<string> cachedApplications = new List<string>(_applicationsXmlFormat.Keys);
                foreach (string cachedApplication in cachedApplications)
                {
                    _applicationsXmlFormat[cachedApplication] = _repository.GetApplicationXMLFileByName(cachedApplication);
                }
            }

            if (_applicationsXmlFormat.ContainsKey(applicationName))
            {
                return _applicationsXmlFormat[applicationName];
            }
            else
            {
                string xmlFormat = _repository.GetApplicationXMLFileByName(applicationName);
                _applicationsXmlFormat.Add(applicationName, xmlFormat);

                return xmlFormat;
            }
        }

        public bool AreApplicationsXMLFilesInCacheInvalid()
        {
            return _repository.AreApplicationsXMLFilesInCacheInvalid();
        }
        #endregion
    }
}
