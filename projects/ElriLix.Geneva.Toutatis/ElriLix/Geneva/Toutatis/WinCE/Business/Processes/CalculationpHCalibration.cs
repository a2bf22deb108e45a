namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElriLix.Geneva.Common.Data;

    /// <summary>
    /// Calculate slope and offset for calibration  
    /// </summary>
    internal static class CalculationpHCalibration
    {
        /// <summary>
        /// Standard temperature for calibration buffers is 25 C degrees
        /// </summary>
        private const double T25 = 298.15d;

        /// <summary>
        /// Calculate slope and offset for calibration using multi buffers by linear regression. Distinct buffers must be used
        /// </summary>
        /// <param name="buffers">The list of buffers</param>
        /// <param name="pHIso">pHIso of electrode</param>
        /// <returns>SlopeOffset, the pair of slope and offset</returns>
        internal static SlopeOffset CalculateCalibrationMultiBuffers(IList<pHStandardBuffer> buffers, double pHIso)
        {
            if (buffers == null) { throw new ArgumentNullException("buffers"); }
            if (buffers.Count() < 2) { throw new ArgumentOutOfRangeException("buffers", "At least one buffer is expected"); }
            double sumMeasure = 0;
            double sumAx = 0;
            double sum2Ax = 0;
            double sumAxMeasure = 0;
            SlopeOffset slopeOffset = new SlopeOffset();
            foreach (var buffer in buffers)
            {
                var t = buffer.Temperature.ConvertTo(TemperatureUnit.Kelvin);
                var ax = (buffer.pHAtStandardTemperature - pHIso) * t / T25;

                sumMeasure += buffer.Measure.Value;
                sumAx += ax;
                sum2Ax += ax * ax;
                sumAxMeasure += ax * buffer.Measure.Value;
            }
            double bufferCount = buffers.Count();

            double det = bufferCount * sum2Ax - (sumAx * sumAx);
            slopeOffset.Slope = ((bufferCount * sumAxMeasure) - sumAx * sumMeasure) / det;
            slopeOffset.Offset = ((sumMeasure * sum2Ax) - sumAx * sumAxMeasure) / det;
            return slopeOffset;
        }

        /// <summary>
        /// Calculate calibration using one buffer and given slope
        /// </summary>
        /// <param name="buffer">pH buffer to use for calibration</param>
        /// <param name="slopeOffset">Current slope of electrode</param>
        /// <param name="pHIso">pHIso of electrode</param>
        /// <returns>Calibration</returns>
        internal static SlopeOffset CalculateCalibrationOneBuffer(pHStandardBuffer buffer, SlopeOffset slopeOffset, double pHIso)
        {
            SlopeOffset newCalibration = new SlopeOffset();
            newCalibration.Slope = slopeOffset.Slope;
            newCalibration.Offset = buffer.Measure.Value - slopeOffset.Slope * (buffer.pHAtStandardTemperature - pHIso) * buffer.Temperature.ConvertTo(TemperatureUnit.Kelvin) / T25;
            return newCalibration;
        }
    }
}
