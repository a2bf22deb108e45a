/*
 * Holds one stored titration result and its replicate lists for sample analyses, electrode
 * calibrations and syringe tests, with Type choosing which list the summary reads. The constructor
 * runs Clear, so a new instance always starts with zeroed ids and three empty lists.
 */
using System;
using System.Globalization;

using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ToutatisResult : IDatabaseStorable
    {
        /// <summary>
        /// Calling Clear here means the three replicate lists are never null on a new object, which
        /// ToString relies on when it reads Final.
        /// </summary>
        public ToutatisResult()
        {
            Clear();
        }

        public int DatabaseId { get; set; }
        public int BlankDatabaseId { get; set; }
        public ResultType Type { get; set; }

        public DateTime Date { get; set; }
        public User User { get; set; }
        public string ApplicationName { get; set; }
        public int ApplicationId { get; set; }

        public ReplicatesList<SampleAnalysisResults> AnalysisResults { get; set; }
        public ReplicatesList<ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult>> ElectrodeCalibrations { get; set; }
        public ReplicatesList<SyringeTestResults> SyringeResults { get; set; }

        /// <summary>
        /// Type selects the list: sample analysis, titrant calibration, QC, blank and volume
        /// calibration read AnalysisResults, electrode calibration reads ElectrodeCalibrations, and
        /// syringe verification reads SyringeResults; formatting uses the invariant culture.
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case ResultType.SampleAnalysis:
                    return string.Format(CultureInfo.InvariantCulture, "Smp Res: {0}", AnalysisResults.Final);
                case ResultType.ElectrodeCalibration:
                    return string.Format(CultureInfo.InvariantCulture, "Elec. Cal.: {0}", ElectrodeCalibrations.Final);
                case ResultType.TitrantCalibration:
                    return string.Format(CultureInfo.InvariantCulture, "Titr. Cal.: {0}", AnalysisResults.Final);
                case ResultType.QC:
                    return string.Format(CultureInfo.InvariantCulture, "QC: {0}", AnalysisResults.Final);
                case ResultType.Blank:
                    return string.Format(CultureInfo.InvariantCulture, "Blank: {0}", AnalysisResults.Final);
                case ResultType.VolumeCalibration:
                    return string.Format(CultureInfo.InvariantCulture, "Vol. Cal.: {0}", AnalysisResults.Final);
                case ResultType.SyringeVerification:
                    return string.Format(CultureInfo.InvariantCulture, "Syr. Ver.: {0}", SyringeResults.Final);
                // Any other Type value, including a number cast to ResultType that has no named
                // member, lands here and is printed as is.
                default:
                    return string.Format(CultureInfo.InvariantCulture, "Unknown result type: {0}", Type);
            }
        }

        /// <summary>
        /// Ids go to 0, Date to DateTime.MinValue, User to null and ApplicationName to empty; Type
        /// is left unchanged.
        /// </summary>
        public void Clear()
        {
            DatabaseId = 0;
            BlankDatabaseId = 0;
            Date = DateTime.MinValue;
            User = null;
            ApplicationName = string.Empty;
            ApplicationId = 0;

            // New lists replace the old ones, so code still holding an earlier list keeps its
            // replicates.
            AnalysisResults = new ReplicatesList<SampleAnalysisResults>();
            ElectrodeCalibrations = new ReplicatesList<ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult>>();
            SyringeResults = new ReplicatesList<SyringeTestResults>();
        }
    }
}
