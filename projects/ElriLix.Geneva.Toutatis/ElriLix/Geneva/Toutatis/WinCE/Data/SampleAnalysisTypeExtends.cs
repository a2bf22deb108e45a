using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Data.Properties.WinCEDataResources;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Extension class for <see cref="SampleAnalysisType"/>
    /// </summary>
    public static class SampleAnalysisTypeExtends
    {
        /// <summary>
        /// Takes the sample analysis types that can be chosen.
        /// </summary>
        /// <param name="blankDefined">Whether a blank is defined.</param>
        /// <returns>The selectable analysis types.</returns>
        public static IEnumerable<SampleAnalysisType> TakeSampleAnalysisTypeChoices(bool blankDefined)
        {
            IEnumerable<Enum> blankEnums = Geneva.WinCE.Tools.EnumHelper.Enumerate(SampleAnalysisType.Sample).Where(analysisType => !((SampleAnalysisType)analysisType).IsTitrantCalibration() && (blankDefined || !((SampleAnalysisType)analysisType).UsesBlank()));

            return blankEnums.Cast<SampleAnalysisType>();
        }

        /// <summary>
        /// Takes the descriptions of the titrant calibration types.
        /// </summary>
        /// <returns>The titrant calibration type descriptions.</returns>
        public static IEnumerable TakeTitrantCalibrationTypeChoices()
        {
            IEnumerable<Enum> blankEnums = Geneva.WinCE.Tools.EnumHelper.Enumerate(SampleAnalysisType.Sample).Where(analysisTypeChoice => ((SampleAnalysisType)analysisTypeChoice).IsTitrantCalibration());

            foreach (Enum analysisTypeChoice in blankEnums)
            {
                yield return analysisTypeChoice.GetDescription();
            }
        }

        /// <summary>
        /// To label.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Returns label.</returns>
        public static string ToLabel(this SampleAnalysisType type)
        {
            switch (type)
            {
                case SampleAnalysisType.SampleWithBlank:
                    return SampleAnalysisType.Sample.GetDescription();
                case SampleAnalysisType.QCWithBlank:
                    return SampleAnalysisType.QC.GetDescription();
                case SampleAnalysisType.DefineBlank:
                    return Resources.AnalysisType_Blank;
                default:
                    return type.GetDescription();
            }
        }

        /// <summary>
        /// To label.
        /// </summary>
        /// <param name="resultType">The result type.</param>
        /// <returns>Returns label.</returns>
        public static string ToLabel(this ResultType resultType)
        {
            switch (resultType)
            {
                case ResultType.SampleAnalysis:
                    return SampleAnalysisType.Sample.GetDescription();
            }
            return resultType.GetDescription();
        }

        /// <summary>
        /// To result type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The result type.</returns>
        public static ResultType ToResultType(this SampleAnalysisType type)
        {
            switch (type)
            {
                case SampleAnalysisType.QC:
                case SampleAnalysisType.QCWithBlank:
                    return ResultType.QC;
                case SampleAnalysisType.DefineBlank:
                    return ResultType.Blank;
                default:
                    return ResultType.SampleAnalysis;
            }
        }

        /// <summary>
        /// Determines whether the specified type uses blank.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// <c>True</c> if type uses a blank; otherwise, <c>false</c>.
        /// </returns>
        public static bool UsesBlank(this SampleAnalysisType type)
        {
            return type == SampleAnalysisType.QCWithBlank || type == SampleAnalysisType.SampleWithBlank || type == SampleAnalysisType.CalibrationWithBlank;
        }

        private static bool IsTitrantCalibration(this SampleAnalysisType type)
        {
            return type == SampleAnalysisType.Calibration || type == SampleAnalysisType.CalibrationWithBlank;
        }
    }
}
