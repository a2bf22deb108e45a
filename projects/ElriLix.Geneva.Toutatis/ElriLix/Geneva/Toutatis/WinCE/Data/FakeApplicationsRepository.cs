/*
 * Stands in for an applications repository and does no storage at all. Saves report id 0, updates
 * and deletes report false, and the list of all items is a new empty list on each read. Lookups
 * return a new default application, and the cache-invalid check always answers false.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeApplicationsRepository : IApplicationsRepository
    {
        #region Implementation of IRepository<ToutatisApplication>

        public int Save(ToutatisApplication item)
        {
            return 0;
        }

        public IEnumerable<ToutatisApplication> AllItems
        {
            get { return new List<ToutatisApplication>(); }
        }

        /// <summary>
        /// The id is ignored, so the caller never gets null here and cannot tell a missing
        /// application from a found one.
        /// </summary>
        public ToutatisApplication GetItemById(int itemId)
        {
            return new ToutatisApplication();
        }

        public bool Update(ToutatisApplication item)
        {
            return false;
        }

        public bool Delete(int itemId)
        {
            return false;
        }

        #endregion

        #region Implementation of IApplicationsRepository

        public ToutatisApplication GetApplicationByName(string applicationName)
        {
            return new ToutatisApplication();
        }

        /// <summary>
        /// An empty string is returned whatever name is passed.
        /// </summary>
        public string GetApplicationXMLFileByName(string applicationName)
        {
            return string.Empty;
        }

        public bool AreApplicationsXMLFilesInCacheInvalid()
        {
            return false;
        }

        #endregion
    }
}
