namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using ElriLix.Geneva.Toutatis.WinCE.Data;

    /// <summary>
    /// Base Titration Stability Computer class.
    /// </summary>
    internal class TitrationStabilityComputer
    {
        private readonly CurveStabilityComputer _stabilityComputer;
        private readonly DerivativeComputer _derivativeComputer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TitrationStabilityComputer"/> class.
        /// </summary>
        /// <param name="lenght">Size of fifo</param>
        /// <param name="stabilityCriteria">Stability criteris.</param>
        public TitrationStabilityComputer(int lenght, double stabilityCriteria)
        {
            _stabilityComputer = new CurveStabilityComputer(lenght, stabilityCriteria);
            _derivativeComputer = new DerivativeComputer();
        }

        /// <summary>
        /// Reset the Stability computer
        /// </summary>
        internal void Reset()
        {
            _derivativeComputer.Reset();
            ResetStabilityComputation();
        }

        /// <summary>
        /// Reset the Stability parrameters (used with new titration)
        /// </summary>
        internal void ResetStabilityComputation()
        {
            _stabilityComputer.Reset();
        }

        /// <summary>
        /// compute the stablity of a measure point to add in titration curve.
        /// </summary>
        /// <param name="point">Point of the titration curve</param>
        /// <param name="measurementType">The measurement mode</param>
        /// <returns>True of Fals.</returns>
        public bool ComputeStability(CurvePoint point, TitrationMeasurementType measurementType)
        {
            if (!_derivativeComputer.AddPoint(point, measurementType))
            {
                return false;
            }

            point.Stable = _stabilityComputer.CheckStability(point.Drift);
            return true;
        }
    }
}
