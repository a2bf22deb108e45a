/*
 * Computes the conductivity of a NaCl reference solution at any temperature from its known
 * conductivity at 25 °C. The constructor stores that reference value, and CalculateConductivity
 * converts it to mS/cm. It then evaluates two fifth-degree polynomials from the constant
 * coefficients: one in a temperature-scaled conductivity and one in the temperature. Their sum,
 * divided by 100, acts as a per-degree factor applied to (t − 25). The result is converted back to
 * the reference's own unit.
 */
namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion


    internal class NaClConductivityStandard25C : ConductivityStandard
    {
        #region Fields

        //Coefficients array b(b0 - b5)
        private const double _b0 = 1.863684548;
        /// <summary>
        /// The b constants weight powers 1 to 5 of tempExpression in CalculateConductivity.
        /// </summary>
        private const double _b1 = -0.00544966;
        private const double _b2 = 0.000155943;
        private const double _b3 = -0.0000017295;
        private const double _b4 = 8.54513E-09;
        private const double _b5 = -1.5461E-11;

        // a array (a0 - a5)
        private const double _a0 = 0;
        /// <summary>
        /// The a constants weight powers 1 to 5 of the Celsius temperature t. The zero constant
        /// above adds nothing.
        /// </summary>
        private const double _a1 = 0.00724474;
        private const double _a2 = -0.000011673;
        private const double _a3 = 7.44442E-08;
        private const double _a4 = -5.214E-09;
        private const double _a5 = 2.96306E-11;

        /// <summary>
        /// Supplies both the reference value and the output unit of every calculation.
        /// </summary>
        private Conductivity _conductivityAt25C;

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conductivityAt25C">The conductivity at reference temperature (25°C).</param>
        internal NaClConductivityStandard25C(Conductivity conductivityAt25C)
        {
            // Rejecting null here lets CalculateConductivity use the reference without checking it
            // again.
            if (conductivityAt25C == null)
            {
                throw new ArgumentNullException(
                    "conductivityAt25C", "The conductivity at reference temperature (25°C)");
            }

            this._conductivityAt25C = conductivityAt25C;
        }

        #endregion

        #region Methods

        #region Calculate conductivity (r(t)) procedure

        /// <summary>
        /// Calculate the conductivity by the measured temperature.
        /// r(t) = r25(1+((Sum(bi(r25(1+0.0187(t-25)))index i)/100) * (t-25))
        /// </summary>
        /// <param name="measuredTemperature">Measured temperature</param>
        /// <returns>Conductivity result</returns>
        public override Conductivity CalculateConductivity(
            Celsius measuredTemperature)
        {
            //Bring the value to the mS/cm unit
            double r25 = this._conductivityAt25C.ConvertTo(ConductivityUnit.mSPerCm);
            // Evaluating a fifth power of t means temperatures far outside the window that
            // GetStandard sets can give large swings.
            double t = measuredTemperature.ConvertTo(TemperatureUnit.Celsius);
            double referenceTemperature = 25.0;

            // With r25 = 1 mS/cm and t = 35, this is 1 × (1 + 0.0187 × 10) = 1.187.
            double tempExpression = r25 * (1 + 0.0187 * (t - referenceTemperature));
            double a1Array = _b0 + (_b1 * tempExpression) +
                (_b2 * Math.Pow(tempExpression, 2)) +
                (_b3 * Math.Pow(tempExpression, 3)) +
                (_b4 * Math.Pow(tempExpression, 4)) +
                (_b5 * Math.Pow(tempExpression, 5));

            // The polynomial in tempExpression and the polynomial in t are simply added.
            double expressionsSum = a1Array + _a0 + (_a1 * t) +
                (_a2 * Math.Pow(t, 2)) +
                (_a3 * Math.Pow(t, 3)) +
                (_a4 * Math.Pow(t, 4)) +
                (_a5 * Math.Pow(t, 5));

            // Turns a per-degree percentage into a fraction.
            double sumDividedBy100 = expressionsSum / 100;

            // At t = 25 the factor (t − 25) is 0, so the result equals r25 whatever the
            // polynomials give. NaCl_1000uSPerCm at 25 °C returns 1000 µS/cm.
            Conductivity datas = new Conductivity(
                r25 * (1 + sumDividedBy100 * (t - referenceTemperature)),
                ConductivityUnit.mSPerCm,
                Resolution.TooManyDecimals);

            //Return the bring back the converted result by the unit and the resolution expected
            return new Conductivity(
                datas.ConvertTo(this._conductivityAt25C.Unit),
                this._conductivityAt25C.Unit,
                Resolution.TwoDecimals);
        }

        #endregion

        #endregion
    }
}
