/*
 * Wraps another syringe verification results repository and hands most calls straight to it. Save,
 * SaveSyringeResults, lookups by id, the filtered and data-log queries, the explicit LoadResult
 * and DeleteSyringeResultsAccordingFilter all return what the wrapped repository returns. Update,
 * Delete and GetSyringeResults answer locally without touching it. SelectedResultId and Filter are
 * ordinary properties held on this wrapper and are never passed to the wrapped repository.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class SyringeResultsCacheAccess : ISyringeVerificationResultsRepository
    {
        /// <summary>
        /// The single inner repository that receives the forwarded calls; the constructor stores it
        /// without checking it.
        /// </summary>
        private readonly ISyringeVerificationResultsRepository _resultsRepository;

        public SyringeResultsCacheAccess(ISyringeVerificationResultsRepository repository)
        {
            _resultsRepository = repository;
        }

        #region Implementation of IRepository<SyringeResults>

        public int Save(SyringeTestResults item)
        {
            return _resultsRepository.Save(item);
        }

        /// <summary>
        /// Nothing in this class assigns this property, so it is not taken from the wrapped
        /// repository.
        /// </summary>
        public IEnumerable<SyringeTestResults> AllItems { get; private set; }

        public SyringeTestResults GetItemById(int itemId)
        {
            return _resultsRepository.GetItemById(itemId);
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <returns>Returns always false.</returns>
        public bool Update(SyringeTestResults item)
        {
            return false;
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <returns>Returns always false.</returns>
        public bool Delete(int itemId)
        {
            return false;
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <returns>Returns always an empty collection.</returns>
        public IEnumerable<SyringeTestResults> GetSyringeResults(bool fullResults)
        {
            return new List<SyringeTestResults>();
        }

        /// <summary>
        /// Held only on this wrapper, so a value set here is not seen by the wrapped repository.
        /// </summary>
        public int SelectedResultId { get; set; }

        #endregion

        #region ISyringeTestResultsRepository Members

        public List<int> SaveSyringeResults(SyringeTestResults item)
        {
            return _resultsRepository.SaveSyringeResults(item);
        }

        /// <summary>
        /// Only an explicit interface member exists for LoadResult here, so it can be called only
        /// through an ISyringeVerificationResultsRepository reference.
        /// </summary>
        IEnumerable<SyringeTestResults> ISyringeVerificationResultsRepository.LoadResult(List<int> results)
        {
            return _resultsRepository.LoadResult(results);
        }

        public IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(bool fullResults)
        {
            return _resultsRepository.GetSyringeResultsByFilter(fullResults);
        }

        public IEnumerable<List<string>> GetSyringeResultForDataLog(bool fullResults)
        {
            return _resultsRepository.GetSyringeResultForDataLog(fullResults);
        }

        public SyringeTestResults GetSyringeResultsByIdForDetaildatalog(int syringeResultsId)
        {
            return _resultsRepository.GetSyringeResultsByIdForDetaildatalog(syringeResultsId);
        }

        /// <summary>
        /// This filter stays on the wrapper. The forwarded filtered queries and the filtered delete
        /// use whatever filter the wrapped repository holds.
        /// </summary>
        public FilterInformation Filter { get; set; }

        public bool DeleteSyringeResultsAccordingFilter()
        {
            return _resultsRepository.DeleteSyringeResultsAccordingFilter();
        }

        #endregion ISyringeTestResultsRepository Members
    }
}
