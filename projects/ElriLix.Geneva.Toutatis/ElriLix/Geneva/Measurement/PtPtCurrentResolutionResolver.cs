/*
 * Picks the unit and decimal count for a current given in nanoamperes, so the displayed step grows
 * with magnitude. Values up to 999.9 use 0.1 nA steps, then steps of 1, 10 and 100 nA follow.
 * Everything above 999.9 is divided into microamperes.
 */
namespace ElriLix.Geneva.Measurement
{
    using System;

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.WinCE.Tools;

    internal static class PtPtCurrentResolutionResolver
    {
        public static Current Resolve(double nA)
        {
            if (double.IsNaN(nA))
            {
                return new Current(double.NaN, CurrentUnit.uA, Resolution.Integer); // mean overflow
            }

            // Bands test the magnitude, so -2500 nA resolves like 2500 nA while the returned value
            // keeps its sign.
            double absoluteValue = Math.Abs(nA);

            if (absoluteValue <= 999.9)
            {
                /*
                    0.1 nA :    0.0 ≤ x ≤    999.9  → 1 decimal in nanoAmpere
                */
                return new Current(nA, CurrentUnit.nA, Resolution.OneDecimal);
            }

            // Upper bounds are inclusive and each test only checks the next bound, so 999.95 nA,
            // just above the first bound, lands in this band.
            if (absoluteValue <= 9999.9)
            {
                /*
                    1 nA :   1000 ≤ x ≤   9999.9  → 3 decimals in microAmpere
                */

                return new Current(nA / CurrentComposite.NanoPerMicro, CurrentUnit.uA, Resolution.ThreeDecimals);
            }

            if (absoluteValue <= 99999.9)
            {
                /*
                    10 nA :  10000 ≤ x ≤ 99999.9  → 2 decimals in microAmpere
                */

                return new Current(nA / CurrentComposite.NanoPerMicro, CurrentUnit.uA, Resolution.TwoDecimals);
            }

            /*
               100 nA :          x > 99999.9 → 1 decimal in microAmpere
            */

            return new Current(nA / CurrentComposite.NanoPerMicro, CurrentUnit.uA, Resolution.OneDecimal);
        }
    }
}
