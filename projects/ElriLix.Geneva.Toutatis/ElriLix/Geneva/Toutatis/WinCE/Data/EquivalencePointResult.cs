/*
 * Abstract base for operation results that also carry the equivalence point they were derived
 * from. The XmlInclude attributes let XmlSerializer handle TitrationResult and
 * VolumeCalibrationResult when an instance is serialized through this base type.
 */
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    [XmlInclude(typeof(TitrationResult))]
    [XmlInclude(typeof(VolumeCalibrationResult))]
    public abstract class EquivalencePointResult : OperationResult
    {
        protected EquivalencePointResult()
        {
        }

        protected EquivalencePointResult(string name, MeasurementMagnitude result, Celsius temperature, Duration duration, EquivalencePoint point)
            : base(name, result, temperature, duration)
        {
            EquivalencePoint = point;
        }

        public EquivalencePoint EquivalencePoint { get; set; }
    }
}
