using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents an <see cref="Electrode"/> calibration result.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="SpecificElectrodeCalibrationResult"/> class.</typeparam>
    public class ElectrodeCalibrationResult<T> : IAlarmContainer where T : SpecificElectrodeCalibrationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectrodeCalibrationResult{T}"/> class.
        /// </summary>
        public ElectrodeCalibrationResult()
        { 
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectrodeCalibrationResult{T}"/> class.
        /// </summary>
        /// <param name="calibrationResult">The calibration result.</param>
        public ElectrodeCalibrationResult(T calibrationResult)
        {
            this.OperationResults = new List<ElectrodeOperationResult>();
            this.SpecificCalibrationResult = calibrationResult;
            this.ClearAlarm();
        }

        /// <summary>
        /// Gets or sets the specific caltyper.
        /// </summary>
        /// <value>The specific caltyper.</value>
        public T SpecificCalibrationResult { get; set; }

        /// <summary>
        /// Gets the representations.
        /// </summary>
        /// <value>The representations.</value>
        [XmlIgnore]
        public IEnumerable<string> MagnitudesRepresentation
        {
            get
            {
                return this.SpecificCalibrationResult.ResultsRepresentation;
            }
        }

        /// <summary>
        /// Gets the average temperature.
        /// </summary>
        /// <value>The average temperature.</value>
        public Celsius AverageTemperature
        {
            get
            {
                if (this.OperationResults.Count == 0)
                {
                    return new Celsius(double.NaN);
                }
                double average = this.OperationResults.Average(analysisResult => analysisResult.MeasurementResult.Temperature.Value);

                return new Celsius(average);
            }
        }
        /// <summary>
        /// Gets the calibration curve.
        /// </summary>
        /// <value>The calibration curve.</value>
        public CalibrationCurve CalibrationCurve
        {
            get
            {
                if (this.OperationResults.Count <= 1)
                {
                    return null;
                }

                var curve = new CalibrationCurve(string.Empty);
                foreach (var analysisResult in this.OperationResults)
                {
                    var calibrationMarkPoint = new CalibrationMarkPoint
                                                   {
                                                       Y = analysisResult.MeasurementResult.SecondaryResult.Value,
                                                       YLabel = string.Empty,
                                                       X = analysisResult.SolutionValue.Value,
                                                       XLabel = string.Empty,
                                                       Name = analysisResult.SolutionName
                                                   };
                    curve.AddCalibrationMark(calibrationMarkPoint);
                }

                double pOrdinate = curve.CalibrationMarks.Min(mp => mp.X) * 0.9;
                
                // Primary ordinate interpolated at this home-made abscissa
                double sOrdinate = curve.GetOrdinateAt(pOrdinate);
                curve.AddPoint(new CalibrateCurvePoint(pOrdinate, sOrdinate));

                pOrdinate = curve.CalibrationMarks.Max(mp => mp.X) * 1.1;
                sOrdinate = curve.GetOrdinateAt(pOrdinate);
                curve.AddPoint(new CalibrateCurvePoint(pOrdinate, sOrdinate));

                return curve;
            }
        }

        /// <summary>
        /// Gets the alarms.
        /// </summary>
        /// <value>The alarms.</value>
        public ResultAlarms Alarms { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return this.SpecificCalibrationResult.ToString();
        }

        /// <summary>
        /// Gets or sets the operation results.
        /// </summary>
        /// <value>The operation results.</value>
        public List<ElectrodeOperationResult> OperationResults { get; set; }
    }
}
