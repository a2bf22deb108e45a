using ElriLix.Geneva.Common.Data;
using System.Collections.Generic;

using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IResultsRepository : IRepository<ToutatisResult>
    {
        IEnumerable<ToutatisResult> GetToutatisResultsAccordingFilter(bool fullResults);

        /// <summary>
        /// Gets the last titrant calibration for a titrant.
        /// </summary>
        /// <param name="titrant">titrant</param>
        /// <returns>TitrantInformation</returns>
        TitrantInformation GetLastTitrantCalibration(Titrant titrant);

        /// <summary>
        /// Gets the last blank result.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <returns>ToutatisResult.</returns>
        ToutatisResult GetLastBlank(int applicationId);

        /// <summary>
        /// Delete the results according to the selected filter
        /// </summary>
        /// <returns>True if delete success, else false.</returns>
        bool DeleteToutatisResultsAccordingFilter();

        /// <summary>
        /// Gets the application names in the results.
        /// </summary>
        IEnumerable<string> ApplicationNames { get; }

        /// <summary>
        /// Gets the user names in the results.
        /// </summary>
        IEnumerable<string> UserNames { get; }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        FilterInformation Filter { get; set; }

        /// <summary>
        /// Gets or sets the selected result id.
        /// </summary>
        int SelectedResultId { get; set; }

        /// <summary>
        /// Returns true if the data are in cache, indicating if we need to query the data or not
        /// </summary>
        bool AreDataInCache(bool fullResults);

        /// <summary>
        /// Returns true if the titrantInformation cache is invalid, indicating if we need to trigger an update or not
        /// </summary>
        bool AreTitrantInformationInCacheInvalid();

        /// <summary>
        /// Returns true if the blankInformation cache is invalid, indicating if we need to trigger an update or not
        /// </summary>
        bool AreBlankInformationInCacheInvalid();
    }
}
