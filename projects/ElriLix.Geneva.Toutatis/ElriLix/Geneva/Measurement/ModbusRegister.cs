namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Holding register addresses of an Intellical probe's general information.
    /// </summary>
    internal enum ModbusRegister : ushort
    {
        BootVersion = 4,
        ApplicationVersion = 5,
        MaxBaudRate = 6,
        MaxCurrent = 7,
        ProbeDefinitionVersion = 8,
        FirstUsedDate = 9,

        /// <summary>First of the four temperature coefficients (two registers each).</summary>
        TemperatureCoefficientOne = 10,
        MeasurementFlags = 18,
        SerialNumberDayYear = 9992,
        SerialNumberDeviceId = 9993,
        SerialNumberNumberInTheDay = 9994,
        FactoryId = 9996
    }
}
