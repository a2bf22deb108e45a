/*
 * Computes a temperature-dependent factor: rho is a fourth-degree polynomial in temp built from C1
 * to C5, and rhoc is a fixed term divided by temp plus 273.15. The result combines both with
 * SdtWeightDensity and is scaled by 1000.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class SyringeVerificationHelper
    {
        private const double C1 = 999.85308;
        private const double C2 = 0.0632693;
        private const double C3 = 0.008523829;
        private const double C4 = 0.00006943248;
        private const double C5 = 0.0000003821216;
        private const double Pressure = 1013;
        private const double SdtWeightDensity = 8000;
        private const double RelHumidity = 0;

        public static double Z_Calculation(double temp)
        {
            //water density calculation according to BIPM/OIML 1st equation
            double rho = C1 + C2 * temp - C3 * Math.Pow(temp, 2) + C4 * Math.Pow(temp, 3) - C5 * Math.Pow(temp, 4);

            // With RelHumidity at 0 the humidity term drops out, leaving 352.96972 / (273.15 +
            // temp).
            double rhoc = (352.96972000000005 + RelHumidity * (0.020582 - 0.00252 * temp)) / (273.15 + temp);
            // Calculation For the Balance Stablity
            double zc = 1 / rho * (1 - rhoc / SdtWeightDensity) / (1 - rhoc / rho) * 1000;
            return zc;

        }
    }
}
