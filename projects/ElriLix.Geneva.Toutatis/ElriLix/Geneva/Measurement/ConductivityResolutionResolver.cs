/*
 * Chooses the display unit and the number of decimals for a conductivity given in S/cm, scales the
 * value into that unit and returns it as a Conductivity. The value falls into one of six half-open
 * bands, split at 20 µS/cm, 200 µS/cm, 2 mS/cm, 20 mS/cm and 200 mS/cm. Each band sets a unit, a
 * multiplier and a resolution, and a single construction at the end applies them.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{   
    internal static class ConductivityResolutionResolver
    {
        /// <summary>
        /// Resolve the resolution based on the measurement value.
        /// </summary>
        /// <param name="conductivityInSPerCm">The result of the measurement.</param>
        /// <returns>The resulting conductivity.</returns>
        public static Conductivity Resolve(double conductivityInSPerCm)
        {
            // Infinity is rejected. NaN is passed on as a NaN result in S/cm, so a failed
            // measurement still yields a Conductivity.
            if (double.IsInfinity(conductivityInSPerCm))
                throw new ArgumentOutOfRangeException("conductivityInSPerCm", "IsInfinity");

            if (double.IsNaN(conductivityInSPerCm))
                return new Conductivity(double.NaN, ConductivityUnit.SPerCm, Resolution.OneDecimal);

            ConductivityUnit resultUnit;
            int multiplier;
            Resolution retResolution;

            // Zero and negative values also land here, because this band has no lower bound. The
            // lower-bound tests in the later branches repeat what the earlier branches have
            // already excluded.
            if (conductivityInSPerCm < 2E-05)
                // 0 µS/cm  <= x < 20 µS/cm
            {
                resultUnit = ConductivityUnit.uSPerCm;
                multiplier = 1000000;
                retResolution = Resolution.ThreeDecimals;
            }
            else if (conductivityInSPerCm >= 2E-05 && conductivityInSPerCm < 0.0002)
                // 20 µS/cm  <= x < 200 µS/cm
            {
                resultUnit = ConductivityUnit.uSPerCm;
                multiplier = 1000000;
                retResolution = Resolution.TwoDecimals;
            }
            else if (conductivityInSPerCm >= 0.0002 && conductivityInSPerCm < 0.002)
                // 200 µS/cm  <= x < 2 mS/cm
            {
                resultUnit = ConductivityUnit.uSPerCm;
                multiplier = 1000000;
                retResolution = Resolution.OneDecimal;
            }
            else if (conductivityInSPerCm >= 0.002 && conductivityInSPerCm < 0.02)
                // 2 mS/cm   <= x < 20 mS/cm
            {
                resultUnit = ConductivityUnit.mSPerCm;
                multiplier = 1000;
                retResolution = Resolution.ThreeDecimals;
            }
            else if (conductivityInSPerCm >= 0.02 && conductivityInSPerCm < 0.2)
                // 20 mS/cm  <= x < 200 mS/cm
            {
                resultUnit = ConductivityUnit.mSPerCm;
                multiplier = 1000;
                retResolution = Resolution.TwoDecimals;
            }
            else
                // x >= 200 mS/cm
            {
                // Values from 0.2 S/cm up stay in S/cm unscaled, so 0.5 gives 0.5 S/cm with four
                // decimals.
                resultUnit = ConductivityUnit.SPerCm;
                multiplier = 1;
                retResolution = Resolution.FourDecimals;
            }

            // Example: 1.5E-04 S/cm falls in the second band and gives 150 µS/cm with two
            // decimals. Exactly 0.002 goes to the mS/cm band as 2 mS/cm with three decimals,
            // because each band includes its lower bound.
            return new Conductivity(conductivityInSPerCm * multiplier, resultUnit, retResolution);
        }        
    }
}
