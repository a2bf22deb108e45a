using System;
using System.Linq;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using Range = ElriLix.Geneva.Common.Data.Range;


namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public static class ResultValidation
    {
        internal static void CheckAcceptanceLimit(Range limit, double result, ref ResultAlarms individualAlarms, Resolution resolution)
        {
            if (limit == null)
                return;
            if (limit is Common.Data.AcceptanceLimit)
            {
                var answer = limit as Common.Data.AcceptanceLimit;
                if (answer.Active == false)
                    return;
            }

            if (limit.Include(Math.Round(result, ResolutionHelper.NumberOfDigits(resolution)))) return;

            individualAlarms |= ResultAlarms.OutOfSpecification;
        }

        internal static void CheckSampleAnalysisAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution, double noEQPResultValue)
        {

            if (CheckEquivalencePointFoundAlarms(acceptanceLimit, ref resultValue, ref alarms, resultResolution)) return;

            if (alarms.HasFlag(ResultAlarms.EventsRecognitionError) ||
                alarms.HasFlag(ResultAlarms.ReactionIsTooFast) ||
                alarms.HasFlag(ResultAlarms.ReactionIsTooSlow) ||
                alarms.HasFlag(ResultAlarms.CalculationTooManyDerivativeZero))
            {
                resultValue = double.NaN;
                alarms &= ~ResultAlarms.NoEquivalencePointFound;
            }
            else if (alarms.HasFlag(ResultAlarms.CalculationNoSignalVariation))
            {
                resultValue = 0;
                alarms &= ~ResultAlarms.NoEquivalencePointFound;
                CheckAcceptanceLimit(acceptanceLimit, resultValue, ref alarms, resultResolution);
            }
            else if (alarms.HasFlag(ResultAlarms.CalculationPhSignalCurveDescendant) || alarms.HasFlag(ResultAlarms.CalculationTooManyDerivativeInfinity))
            {
                resultValue = double.PositiveInfinity;
                alarms &= ~ResultAlarms.NoEquivalencePointFound;
            }
            else
            {
                resultValue = noEQPResultValue;
            }
        }

        internal static void CheckCalibrationAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution)
        {
            if (CheckEquivalencePointFoundAlarms(acceptanceLimit, ref resultValue, ref alarms, resultResolution)) return;
            // For a calibration when an eqp is not found (error at burette level for example)
            // the answer shall be set to NaN
            resultValue = double.NaN;
            if (alarms.HasFlag(ResultAlarms.EventsRecognitionError) || alarms.HasFlag(ResultAlarms.ReactionIsTooFast) ||
                alarms.HasFlag(ResultAlarms.ReactionIsTooSlow) || alarms.HasFlag(ResultAlarms.CalculationNoSignalVariation) ||
                alarms.HasFlag(ResultAlarms.CalculationPhSignalCurveDescendant))
            {
                alarms = alarms & (~ResultAlarms.NoEquivalencePointFound) & (~ResultAlarms.ReactionIsTooFast) &
                         (~ResultAlarms.ReactionIsTooSlow) & (~ResultAlarms.CalculationNoSignalVariation) &
                         (~ResultAlarms.CalculationPhSignalCurveDescendant);
                alarms |= ResultAlarms.EventsRecognitionError;
            }
        }

        private static bool CheckEquivalencePointFoundAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution)
        {
            if (alarms.HasFlag(ResultAlarms.NoEquivalencePointFound))
                return false;
            CheckAcceptanceLimit(acceptanceLimit, resultValue, ref alarms, resultResolution);

            // Clean alarms
            alarms = alarms & (~ResultAlarms.EventsRecognitionError) & (~ResultAlarms.ReactionIsTooFast) &
                     (~ResultAlarms.ReactionIsTooSlow) &
                     (~ResultAlarms.CalculationNoSignalVariation) & (~ResultAlarms.CalculationPhSignalCurveDescendant) &
                     (~ResultAlarms.ReactionNotFinished) & (~ResultAlarms.EndPointNotReached) &
                     (~ResultAlarms.SignalUnstable);
            return true;
        }

        public static bool ContainsBlank(this ToutatisResult result)
        {
            if (result == null || result.Type != ResultType.Recorded)
            {
                return false;
            }

            if (result.AnalysisResults == null || result.AnalysisResults.Final == null)
            {
                return false;
            }

            var mode = result.AnalysisResults.Final.FirstOrDefault();
            if (mode == null)
            {
                return false;
            }

            var final = mode.FirstOrDefault();
            if (final == null)
            {
                return false;
            }

            var magnitude = final.Result;
            var value = magnitude.Value;
            if (Double.IsNaN(value) || Double.IsInfinity(value))
            {
                return false;
            }

            return true;
        }
    }
}
