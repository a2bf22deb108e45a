/*
 * Names five numeric file identifiers, 0x15 to 0x19, for probe definitions and calibration
 * results.
 */
namespace ElriLix.Geneva.Measurement
{
    enum FileNumber
    {
        GenericProbeDefinition = 0x15,
        FactoryCalibrationResult = 0x16,
        CurrentCalibrationResult = 0x17,
        CalibrationHistory = 0x18,
        SpecificProbeDefinition = 0x19
    }
}
