/*
 * Adds a float offset to the shared Intellical calibration result for ORP records.
 */
namespace ElriLix.Geneva.Measurement
{
    public class OrpIntellicalLightCalibrationResult : IntellicalCalibrationResult
    {
        public float Offset { get; set; }
    }
}
