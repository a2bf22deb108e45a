/*
 * Stands in for a syringe verification results repository and stores nothing. Queries return new
 * empty lists, a single-item lookup returns a new default result, and updates and deletes report
 * false. Most members have no effect.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeSyringeResultsRepository : ISyringeVerificationResultsRepository
    {
        #region IRepository<SyringeResults> Members

        public int Save(SyringeTestResults item)
        {
            return 0;
        }

        public IEnumerable<SyringeTestResults> AllItems
        {
            get { return new List<SyringeTestResults>(); }
        }

        public SyringeTestResults GetItemById(int itemId)
        {
            return new SyringeTestResults();
        }

        public bool Update(SyringeTestResults item)
        {
            return false;
        }

        public bool Delete(int itemId)
        {
            return false;
        }

        public IEnumerable<SyringeTestResults> GetSyringeResults(bool fullResults)
        {
            return new List<SyringeTestResults>();
        }

        /// <summary>
        /// The getter always returns 0 and the setter discards its value, so a selection never
        /// persists.
        /// </summary>
        public int SelectedResultId
        {
            get
            {
                return 0;
            }

            set
            {
                
            }
        }

        public List<int> SaveSyringeResults(SyringeTestResults item)
        {
            return new List<int>();
        }

        /// <summary>
        /// Calls made through the interface reach this explicit member and get an empty list, while
        /// direct calls on the class reach the public void LoadResult below.
        /// </summary>
        IEnumerable<SyringeTestResults> ISyringeVerificationResultsRepository.LoadResult(List<int> results)
        {
            return new List<SyringeTestResults>();
        }

        public IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(bool fullResults)
        {
            return new List<SyringeTestResults>();
        }

        public IEnumerable<List<string>> GetSyringeResultForDataLog(bool fullResults)
        {
            return new List<List<string>>();
        }

        /// <summary>
        /// Unlike the other members, this throws NotImplementedException instead of returning a
        /// placeholder, so callers reaching it through this class fail.
        /// </summary>
        public SyringeTestResults GetSyringeResultsByIdForDetaildatalog(int syringeResultsId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The only member that holds a value: whatever filter is assigned is returned unchanged.
        /// </summary>
        public FilterInformation Filter { get; set; }

        public bool DeleteSyringeResultsAccordingFilter()
        {
            return false;
        }

        public void LoadResult(List<int> results)
        {
            
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers that read the result without a null
        /// check will fail.
        /// </summary>
        public List<int> Save(SyringeTestResults syringeTestResults, List<SyringeTestVolumeResult> syringeTestVolumeResults)
        {
            return null;
        }

        #endregion
    }
}
