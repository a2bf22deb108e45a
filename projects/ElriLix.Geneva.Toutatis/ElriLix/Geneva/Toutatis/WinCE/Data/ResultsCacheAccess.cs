/*
 * Wraps a results repository and keeps two in-memory caches: the last calibration for each titrant
 * and the last blank result for each application id. Before each lookup it asks the repository
 * whether that kind of cached data is invalid; if so, it refetches every key already held. A key
 * not yet held is fetched once and then added. All other members pass straight through to the
 * wrapped repository, which owns the invalid flags, the filter and the selection.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ResultsCacheAccess : IResultsRepository
    {
        readonly IResultsRepository _resultsRepository;

        /// <summary>
        /// Last blank result for each application id. Entries are overwritten on refresh but never
        /// removed.
        /// </summary>
        readonly Dictionary<int, ToutatisResult> _blanks;

        /// <summary>
        /// Last calibration for each titrant. Lookups use Titrant's own equality and hash code.
        /// </summary>
        readonly Dictionary<Titrant, TitrantInformation> _titrants;

        public ResultsCacheAccess(IResultsRepository repository)
        {
            _resultsRepository = repository;
            _titrants = new Dictionary<Titrant, TitrantInformation>();
            _blanks = new Dictionary<int, ToutatisResult>();
        }

        #region IResultsRepository Members

        public IEnumerable<ToutatisResult> GetToutatisResultsAccordingFilter(bool fullResults)
        {
            return _resultsRepository.GetToutatisResultsAccordingFilter(fullResults);
        }

        public TitrantInformation GetLastTitrantCalibration(Titrant titrant)
        {
            if (_resultsRepository.AreTitrantInformationInCacheInvalid())
            {
                // The keys are copied to a list first, so the loop can overwrite values without
                // iterating the dictionary it changes. Example: with titrants A and B cached and
                // the flag raised, asking for C makes three repository calls: A, B, then C for the
                // miss.
                List<Titrant> cachedTitrants = new List<Titrant>(_titrants.Keys);
                foreach (Titrant cachedTitrant in cachedTitrants)
                {
                    _titrants[cachedTitrant] = _resultsRepository.GetLastTitrantCalibration(cachedTitrant);
                }
            }
            // Whether the flag drops after the refresh depends on the wrapped repository; while it
            // stays raised, every call refetches all cached titrants.
            if (_titrants.ContainsKey(titrant))
            {
                return _titrants[titrant];
            }
            else
            {
                // Cache miss!
                TitrantInformation information = _resultsRepository.GetLastTitrantCalibration(titrant);
                _titrants.Add(titrant, information);
                
                return information;
            }
        }

        public ToutatisResult GetLastBlank(int applicationId)
        {
            if (_resultsRepository.AreBlankInformationInCacheInvalid())
            {
                // Same refresh as for titrants, keyed by application id: every cached blank is
                // refetched even when only one was asked for.
                List<int> cachedApplicationIds = new List<int>(_blanks.Keys);
                foreach(int cachedApplicationId in cachedApplicationIds)
                {
                    _blanks[cachedApplicationId] = _resultsRepository.GetLastBlank(cachedApplicationId);
                }
            }

            if (_blanks.ContainsKey(applicationId))
            {
                return _blanks[applicationId];
            }
            else
            {
                // Cache miss!
                ToutatisResult blank = _resultsRepository.GetLastBlank(applicationId);
                _blanks.Add(applicationId, blank);
                
                return blank;
            }
        }

        public bool DeleteToutatisResultsAccordingFilter()
        {
            return _resultsRepository.DeleteToutatisResultsAccordingFilter();
        }

        /// <summary>
        /// Names, filter, selection and the cache-state queries below are not cached here; each
        /// read reaches the wrapped repository.
        /// </summary>
        public IEnumerable<string> ApplicationNames
        {
            get { return _resultsRepository.ApplicationNames; }
        }

        public IEnumerable<string> UserNames
        {
            get { return _resultsRepository.UserNames; }
        }

        public FilterInformation Filter
        {
            get
            {
                return _resultsRepository.Filter;
            }
            set
            {
                _resultsRepository.Filter = value;
            }
        }

        public int SelectedResultId
        {
            get
            {
                return _resultsRepository.SelectedResultId;
            }
            set
            {
                _resultsRepository.SelectedResultId = value;
            }
        }

        public bool AreDataInCache(bool fullResults)
        {
            return _resultsRepository.AreDataInCache(fullResults);
        }

        public bool AreTitrantInformationInCacheInvalid()
        {
            return _resultsRepository.AreTitrantInformationInCacheInvalid();
        }

        public bool AreBlankInformationInCacheInvalid()
        {
            return _resultsRepository.AreBlankInformationInCacheInvalid();
        }
        #endregion

        #region IRepository<ToutatisResult> Members

        /// <summary>
        /// Writes pass through without touching either dictionary, so cached blanks and
        /// calibrations change only when the wrapped repository reports them invalid.
        /// </summary>
        public int Save(ToutatisResult item)
        {
            return _resultsRepository.Save(item);
        }

        public IEnumerable<ToutatisResult> AllItems
        {
            get { return _resultsRepository.AllItems; }
        }

        public ToutatisResult GetItemById(int itemId)
        {
            return _resultsRepository.GetItemById(itemId);
        }

        public bool Update(ToutatisResult item)
        {
            return _resultsRepository.Update(item);
        }

        public bool Delete(int itemId)
        {
            return _resultsRepository.Delete(itemId);
        }
        #endregion
    }
}
