namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provides conversion of Magnitudes.
    /// </summary>
    public interface IMagnitudeConverter
    {
        /// <summary>
        /// Calculates the compensated measurement.
        /// </summary>
        /// <param name="measurement">The measurement (uncompensated)</param>
        /// <param name="temperature">The measurement temperature.</param>
        /// <returns>The corrected measurement according to the set conductivity compensation.</returns>
        double CalculateCompensatedMeasurement(double measurement, ElriLix.Geneva.Common.Data.Celsius temperature);

        /// <summary>
        /// Calculates the decompensated measurement.
        /// </summary>
        /// <param name="measurement">The measurement (compensated).</param>
        /// <param name="temperature">The measurement temperature.</param>
        /// <returns>The uncorrected measurement</returns>
        double CalculateDecompensatedMeasurement(double measurement, ElriLix.Geneva.Common.Data.Celsius temperature);
    }
}
