using ElriLix.Geneva.Common.Data;
using System.Collections.Generic;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface ISyringeVerificationResultsRepository : IRepository<SyringeTestResults>
    {
        IEnumerable<SyringeTestResults> GetSyringeResults(bool fullResults);

        int SelectedResultId { get; set; }

        List<int> SaveSyringeResults(SyringeTestResults item);

        IEnumerable<SyringeTestResults> LoadResult(List<int> results);

        IEnumerable<SyringeTestResults> GetSyringeResultsByFilter(bool fullResults);

        SyringeTestResults GetSyringeResultsByIdForDetaildatalog(int syringeResultsId);

        FilterInformation Filter { get; set; }

        bool DeleteSyringeResultsAccordingFilter();

        /// <summary>
        /// Gets the syringe result for data log.
        /// </summary>
        /// <param name="fullResults">if set to <c>true</c> [full results].</param>
        /// <returns>List of Result elements.</returns>
        IEnumerable<List<string>> GetSyringeResultForDataLog(bool fullResults);
    }
}
