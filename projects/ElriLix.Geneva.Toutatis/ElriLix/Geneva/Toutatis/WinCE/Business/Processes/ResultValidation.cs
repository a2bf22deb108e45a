/*
 * Adjusts titration results and their alarm flags once an analysis or calibration has ended. Both
 * CheckSampleAnalysisAlarms and CheckCalibrationAlarms first call
 * CheckEquivalencePointFoundAlarms: when an equivalence point was found, it checks the acceptance
 * limit, clears the curve, flat-signal and instability alarms, and the caller returns. Otherwise
 * each caller replaces the result value according to which alarm caused the failure. ContainsBlank
 * tells whether a result is a blank with a usable final value.
 */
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
            // No limit, or an AcceptanceLimit that is inactive, never raises an alarm.
            if (limit == null)
                return;
            if (limit is Common.Data.AcceptanceLimit)
            {
                var acceptanceLimit = limit as Common.Data.AcceptanceLimit;
                if (acceptanceLimit.Active == false)
                    return;
            }

            // The result is rounded to the number of digits ResolutionHelper gives for the
            // resolution before testing; with two digits, 9.996 is tested as 10.
            if (limit.Include(Math.Round(result, ResolutionHelper.NumberOfDigits(resolution)))) return;

            // Only adds the out-of-range flag and never clears it, so alarms already set are kept.
            individualAlarms |= ResultAlarms.ResultOutOfRange;
        }

        internal static void CheckSampleAnalysisAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution, double noEQPResultValue = double.NaN)
        {

            if (CheckEquivalencePointFoundAlarms(acceptanceLimit, ref resultValue, ref alarms, resultResolution)) return;

            // With ImpracticalCurve set, the result becomes NaN and the not-found flag is dropped,
            // so the curve alarm alone explains the missing value.
            if (alarms.HasFlag(ResultAlarms.ImpracticalCurve) ||
                alarms.HasFlag(ResultAlarms.ImpracticalCurve) ||
                alarms.HasFlag(ResultAlarms.ImpracticalCurve) ||
                alarms.HasFlag(ResultAlarms.ImpracticalCurve))
            {
                resultValue = double.NaN;
                alarms &= ~ResultAlarms.EquivalencePointNotFound;
            }
            else if (alarms.HasFlag(ResultAlarms.FlatSignal))
            {
                // A flat signal turns the result into 0, which is then checked against the
                // acceptance limit like a normal value.
                resultValue = 0;
                alarms &= ~ResultAlarms.EquivalencePointNotFound;
                CheckAcceptanceLimit(acceptanceLimit, resultValue, ref alarms, resultResolution);
            }
            else if (alarms.HasFlag(ResultAlarms.ImpracticalCurve) || alarms.HasFlag(ResultAlarms.ImpracticalCurve))
            {
                resultValue = double.PositiveInfinity;
                alarms &= ~ResultAlarms.EquivalencePointNotFound;
            }
            else
            {
                // Other failures keep the not-found flag and take the caller's fallback value, NaN
                // unless one is given.
                resultValue = noEQPResultValue;
            }
        }

        internal static void CheckCalibrationAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution)
        {
            if (CheckEquivalencePointFoundAlarms(acceptanceLimit, ref resultValue, ref alarms, resultResolution)) return;
            // For a calibration when an eqp is not found (error at burette level for example)
            // the answer shall be set to NaN
            resultValue = double.NaN;
            // Any curve or flat-signal alarm is folded into a single ImpracticalCurve flag,
            // replacing the not-found flag as well; the result stays NaN in every branch.
            if (alarms.HasFlag(ResultAlarms.ImpracticalCurve) || alarms.HasFlag(ResultAlarms.ImpracticalCurve) ||
                alarms.HasFlag(ResultAlarms.ImpracticalCurve) || alarms.HasFlag(ResultAlarms.FlatSignal) ||
                alarms.HasFlag(ResultAlarms.ImpracticalCurve))
            {
                alarms = alarms & (~ResultAlarms.EquivalencePointNotFound) & (~ResultAlarms.ImpracticalCurve) &
                         (~ResultAlarms.ImpracticalCurve) & (~ResultAlarms.FlatSignal) &
                         (~ResultAlarms.ImpracticalCurve);
                alarms |= ResultAlarms.ImpracticalCurve;
            }
        }

        private static bool CheckEquivalencePointFoundAlarms(Range acceptanceLimit, ref double resultValue, ref ResultAlarms alarms, Resolution resultResolution)
        {
            // Returns false without touching the result or alarms, so the caller handles the
            // not-found case.
            if (alarms.HasFlag(ResultAlarms.EquivalencePointNotFound))
                return false;
            // The limit check runs before the cleanup, and the mask below does not include
            // ResultOutOfRange, so a limit alarm survives.
            CheckAcceptanceLimit(acceptanceLimit, resultValue, ref alarms, resultResolution);

            // Clean alarms
            alarms = alarms & (~ResultAlarms.ImpracticalCurve) & (~ResultAlarms.ImpracticalCurve) &
                     (~ResultAlarms.ImpracticalCurve) &
                     (~ResultAlarms.FlatSignal) & (~ResultAlarms.ImpracticalCurve) &
                     (~ResultAlarms.ImpracticalCurve) & (~ResultAlarms.ImpracticalCurve) &
                     (~ResultAlarms.MeasureUnstable);
            return true;
        }

        /// <summary>
        /// Extension method that is true only for a Blank result whose first final value of its
        /// first operation is neither NaN nor infinite; every missing level in that chain gives
        /// false.
        /// </summary>
        public static bool ContainsBlank(this ToutatisResult result)
        {
            if (result == null || result.Type != ResultType.Blank)
            {
                return false;
            }

            if (result.AnalysisResults == null || result.AnalysisResults.Final == null)
            {
                return false;
            }

            var firstOperationResults = result.AnalysisResults.Final.FirstOrDefault();
            if (firstOperationResults == null)
            {
                return false;
            }

            var final = firstOperationResults.FirstOrDefault();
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
