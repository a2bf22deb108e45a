/*
 * Turns a measured temperature into the expected conductivity of a reference solution. GetStandard
 * maps each ConductivityStandardType to a configured instance: a KClConductivityStandard built
 * from four polynomial coefficients, or a NaClConductivityStandard25C built from its conductivity
 * at 25 °C. Each instance also gets a Celsius validity window. Callers can test a temperature
 * against that window with IsTemperatureInRange. The CalculateConductivity overrides shown never
 * consult the window, so any range check has to be made separately, before the calculation.
 */
namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion



    /// <summary>
    /// Class calculating the conductivity depending on the temperature according to the buffer
    /// normal values.
    /// </summary>
    public abstract class ConductivityStandard
    {
        #region Methods

        /// <summary>
        /// Calculate the conductivity at the measured temperature according to the norm.
        /// </summary>
        /// <param name="measuredTemperature">Measured temperature.</param>
        /// <returns>Concuctivity result</returns>
        public abstract Conductivity CalculateConductivity(Celsius measuredTemperature);

        #endregion


        #region Static Methods

        /// <summary>
        /// Return the corresponding conductivity standard object by the conductivity standard
        /// type.
        /// </summary>
        /// <param name="type">Conductivity standard type.</param>
        /// <returns>A conductivity standard object filled.</returns>
        public static ConductivityStandard GetStandard(
            ConductivityStandardType type)
        {
            // Each call builds a new instance, so changing MinimumTemperature or
            // MaximumTemperature on a returned object never affects later calls.
            switch (type)
            {
                // KCl cases pass the coefficients a0 to a3 of a0 + a1·t + a2·t² + a3·t³, and the
                // result is in µS/cm. For example, KCl_1D at 0 °C gives 65140. At 25 °C it gives
                // 65140 + 42662.5 + 4416.25 − 907.03 ≈ 111311.72.
                case ConductivityStandardType.KCl_1D:
                    var kcl1D = new KClConductivityStandard(65140, 1706.5, 7.066, -0.05805);
                    kcl1D.MinimumTemperature = new Celsius(0);
                    kcl1D.MaximumTemperature = new Celsius(27);
                    return kcl1D;

                case ConductivityStandardType.KCl_0_1D:
                    var kcl1_0D = new KClConductivityStandard(7134.65, 208.431, 0.955158, -0.00577358);
                    kcl1_0D.MinimumTemperature = new Celsius(0);
                    kcl1_0D.MaximumTemperature = new Celsius(50);
                    return kcl1_0D;

                case ConductivityStandardType.KCl_0_01D:
                    var kcl1_00D = new KClConductivityStandard(773.093, 23.0993, 0.107177, -0.000574159);
                    kcl1_00D.MinimumTemperature = new Celsius(0);
                    kcl1_00D.MaximumTemperature = new Celsius(50);
                    return kcl1_00D;

                case ConductivityStandardType.KCl_0_1M:
                    var kcl1_0M = new KClConductivityStandard(7150d, 209.3, 0.944, -0.00577358);
                    kcl1_0M.MinimumTemperature = new Celsius(0);
                    kcl1_0M.MaximumTemperature = new Celsius(36);
                    return kcl1_0M;

                // With a3 at zero this curve is quadratic.
                case ConductivityStandardType.KCl_0_01M:
                    var kcl1_00M = new KClConductivityStandard(776d, 23.62, 0.075d, 0d);
                    kcl1_00M.MinimumTemperature = new Celsius(0);
                    kcl1_00M.MaximumTemperature = new Celsius(34);
                    return kcl1_00M;

                // With a2 and a3 at zero this curve is linear: 77.69 + 2.7696·t.
                case ConductivityStandardType.KCl_0_001M:
                    var kcl1_000M = new KClConductivityStandard(77.69d, 2.7696d, 0d, 0d);
                    kcl1_000M.MinimumTemperature = new Celsius(0);
                    kcl1_000M.MaximumTemperature = new Celsius(30);
                    return kcl1_000M;

                // NaCl cases wrap only the 25 °C value. The unit given here is also the unit of
                // the computed result, so this standard answers in mS/cm.
                case ConductivityStandardType.NaCl_18mSPerCm:
                    var nacl18mSPerCm = new NaClConductivityStandard25C(new Conductivity(18, ConductivityUnit.mSPerCm, Resolution.TooManyDecimals));
                    nacl18mSPerCm.MinimumTemperature = new Celsius(0);
                    nacl18mSPerCm.MaximumTemperature = new Celsius(100);
                    return nacl18mSPerCm;

                case ConductivityStandardType.NaCl_1000uSPerCm:
                    var nacl1000uSPerCm = new NaClConductivityStandard25C(new Conductivity(1000, ConductivityUnit.uSPerCm, Resolution.TooManyDecimals));
                    nacl1000uSPerCm.MinimumTemperature = new Celsius(0);
                    nacl1000uSPerCm.MaximumTemperature = new Celsius(100);
                    return nacl1000uSPerCm;

                case ConductivityStandardType.NaCl_0_05Percent:
                    var nacl0_05PerCent = new NaClConductivityStandard25C(new Conductivity(1015, ConductivityUnit.uSPerCm, Resolution.TooManyDecimals));
                    nacl0_05PerCent.MinimumTemperature = new Celsius(0);
                    nacl0_05PerCent.MaximumTemperature = new Celsius(100);
                    return nacl0_05PerCent;

                // This NaCl window reaches 110 °C, while the other NaCl windows stop at 100 °C.
                case ConductivityStandardType.NaCl_25uSPerCm:
                    var nacl25uSPerCm = new NaClConductivityStandard25C(new Conductivity(25, ConductivityUnit.uSPerCm, Resolution.TooManyDecimals));
                    nacl25uSPerCm.MinimumTemperature = new Celsius(0);
                    nacl25uSPerCm.MaximumTemperature = new Celsius(110);
                    return nacl25uSPerCm;


                // Any enum value without a case, including an undefined cast integer, throws
                // instead of returning null.
                default:
                    throw new ArgumentOutOfRangeException("type", "Unknown conductivity standard Type");
            }
        }

        #endregion

        /// <summary>
        /// A null bound means no limit on that side in IsTemperatureInRange.
        /// </summary>
        public Celsius MinimumTemperature { get; set; }
        public Celsius MaximumTemperature { get; set; }

        public bool IsTemperatureInRange(Celsius measuredTemperature)
        {
            // A null temperature throws rather than counting as out of range.
            if (measuredTemperature == null)
            {
                throw new ArgumentNullException(
                    "measuredTemperature", "Measured temperature is null");
            }

            // Both sides are converted to Celsius before comparing, and the bounds are inclusive.
            // For KCl_1D, exactly 27 °C passes, while any reading above 27 °C fails.
            if ((MinimumTemperature != null &&
                 measuredTemperature.ConvertTo(TemperatureUnit.Celsius)
                 < MinimumTemperature.ConvertTo(TemperatureUnit.Celsius))
                ||
                (MaximumTemperature != null &&
                 measuredTemperature.ConvertTo(TemperatureUnit.Celsius)
                 > MaximumTemperature.ConvertTo(TemperatureUnit.Celsius)))
            {
                return false;
            }

            return true;
        }
    }
}
