namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Location of a measurement in a probe definition parameter.
    /// </summary>
    internal enum MeasurementLocation : byte
    {
        /// <summary>The parameter's own measurement (pH, conductivity, mV...).</summary>
        Measurement = 1,

        /// <summary>The temperature measurement.</summary>
        Temperature = 2
    }
}
