/*
 * Stands in for an IResultsRepository without touching any storage. Every query returns a new
 * empty list or a newly built default object, every write or delete reports 0 or false, and the
 * setters throw away what they are given.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeResultsRepository :IResultsRepository
    {
        #region Implementation of IRepository<ToutatisResult>

        /// <summary>
        /// Nothing is stored, and the returned id is always 0 whatever item is passed.
        /// </summary>
        public int Save(ToutatisResult item)
        {
            return 0;
        }

        public IEnumerable<ToutatisResult> AllItems
        {
            get { return new List<ToutatisResult>(); }
        }

        /// <summary>
        /// Any id, whether it exists or not, yields a new default ToutatisResult rather than null,
        /// so callers never see a missing item.
        /// </summary>
        public ToutatisResult GetItemById(int itemId)
        {
            return new ToutatisResult();
        }

        public bool Update(ToutatisResult item)
        {
            return false;
        }

        public bool Delete(int itemId)
        {
            return false;
        }

        #endregion

        public IEnumerable<ToutatisResult> GetToutatisResultsAccordingFilter(bool fullResults)
        {
            return new List<ToutatisResult>();
        }

        public TitrantInformation GetLastTitrantCalibration(Titrant titrant)
        {
            return new TitrantInformation();
        }

        public ToutatisResult GetLastBlank(int applicationId)
        {
            return new ToutatisResult();
        }

        public bool DeleteToutatisResultsAccordingFilter()
        {
            return false;
        }

        public IEnumerable<string> ApplicationNames { get { return new List<string>(); } }
        public IEnumerable<string> UserNames { get { return new List<string>(); } }

        /// <summary>
        /// Each read builds a new FilterInformation and the setter drops its value, so changes made
        /// to a fetched filter are not seen by a later read.
        /// </summary>
        public FilterInformation Filter
        {
            get { return new FilterInformation(); }
            set { }
        }

        public int SelectedResultId
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Always false, so callers that check the cache treat nothing as loaded.
        /// </summary>
        public bool AreDataInCache(bool fullResults)
        {
            return false;
        }

        public bool AreTitrantInformationInCacheInvalid()
        {
            return false;
        }

        public bool AreBlankInformationInCacheInvalid()
        {
            return false;
        }

        public bool DatabaseFull
        {
            get { return false; }
        }
    }
}
