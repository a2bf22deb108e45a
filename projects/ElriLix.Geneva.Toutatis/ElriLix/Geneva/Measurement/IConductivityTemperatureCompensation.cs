/*
 * Maps a conductivity value and its measured temperature to a compensated result, or back again.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    internal interface IConductivityTemperatureCompensation
    {
        ConductivityTemperatureCompensationResult Compensate(double measurement, Celsius measuredTemperature);
        ConductivityTemperatureCompensationResult Decompensate(double measurement, Celsius measuredTemperature);
    }
}
