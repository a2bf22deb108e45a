namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion


    /// <summary>
    /// KCl conductivity standard described by a third degree polynomial of the temperature.
    /// </summary>
    internal class KClConductivityStandard : ConductivityStandard
    {
        #region Fields

        private double _a0;
        private double _a1;
        private double _a2;
        private double _a3;

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="a0">Constant coefficient.</param>
        /// <param name="a1">First degree coefficient.</param>
        /// <param name="a2">Second degree coefficient.</param>
        /// <param name="a3">Third degree coefficient.</param>
        internal KClConductivityStandard(double a0, double a1, double a2, double a3)
        {
            this._a0 = a0;
            this._a1 = a1;
            this._a2 = a2;
            this._a3 = a3;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calculate the conductivity by the measured temperature.
        /// r(t) = a0 + a1 * t + a2 * t^2 + a3 * t^3
        /// </summary>
        /// <param name="measuredTemperature">Measured temperature</param>
        /// <returns>Conductivity result in uS/cm</returns>
        public override Conductivity CalculateConductivity(
            Celsius measuredTemperature)
        {
            double t = measuredTemperature.ConvertTo(TemperatureUnit.Celsius);

            double conductivity = _a0 + (_a1 * t) +
                (_a2 * Math.Pow(t, 2)) +
                (_a3 * Math.Pow(t, 3));

            return new Conductivity(
                conductivity,
                ConductivityUnit.uSPerCm,
                Resolution.TwoDecimals);
        }

        #endregion
    }
}
