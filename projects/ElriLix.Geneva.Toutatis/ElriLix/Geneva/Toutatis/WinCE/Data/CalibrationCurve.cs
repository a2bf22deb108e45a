/*
 * Keeps a volume-versus-potential curve together with a set of calibration marks, and fits a
 * least-squares line through the marks. AddPoint only appends raw samples to the base curve's
 * Ordinates and Volumes lists and plays no part in the fit. AddCalibrationMark stores or replaces
 * the mark at its X and then recomputes the slope, offset and coefficient of determination at
 * once. GetOrdinateAt and CoefficientOfDetermination therefore reflect the marks added so far;
 * before any mark, the fields are still zero and GetOrdinateAt returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class CalibrationCurve : ResultCurve
    {
        private double _slope;
        private double _offset;
        private double _coefficientOfDetermination;
        /// <summary>
        /// Keyed by X, so the marks enumerate in ascending X and each X holds at most one mark.
        /// </summary>
        private readonly SortedList<double, CalibrationMarkPoint> _markPoints;

        public CalibrationCurve(String name)
            : base(name, CurveAbscisseType.Volume, CurveOrdinateType.Potential)
        {
            _markPoints = new SortedList<double, CalibrationMarkPoint>();
        }

        public void AddPoint(CalibrateCurvePoint point)
        {
            Ordinates.Add(point.Ordinate);
            Volumes.Add(point.Abscissa);
        }

        public void AddCalibrationMark(CalibrationMarkPoint markPoint)
        {
            // The indexer assignment overwrites a mark that already has this X, where Add would
            // throw, and the fit then uses the newer mark.
            _markPoints[markPoint.X] = markPoint;
            CalculateLinearRegressionCalibrationMarks();
        }

        private void CalculateLinearRegressionCalibrationMarks()
        {
            double sumtot_x = 0;
            double sumtot_xx = 0;
            double sumtot_y = 0;
            double sumtot_yy = 0;
            double sumtot_xy = 0;
            int nbpts = 0;
            // All five sums are gathered in one pass, so the fit costs one walk over the marks per
            // added mark.
            foreach (CalibrationMarkPoint calibrationMarkPoint in CalibrationMarks)
            {
                sumtot_x += calibrationMarkPoint.X;
                sumtot_xx += calibrationMarkPoint.X * calibrationMarkPoint.X;
                sumtot_y += calibrationMarkPoint.Y;
                sumtot_yy += calibrationMarkPoint.Y * calibrationMarkPoint.Y;
                sumtot_xy += calibrationMarkPoint.X * calibrationMarkPoint.Y;

                nbpts++;
            }

            double Nx = (double)nbpts;
            // Den and Det are n times the sum of squared deviations of X and of Y, and Cov is the
            // same for their cross product; with a single mark Den is 0, so the slope comes out as
            // NaN.
            double Den = (Nx * sumtot_xx - sumtot_x * sumtot_x);
            double Det = (Nx * sumtot_yy - sumtot_y * sumtot_y);
            double Cov = (Nx * sumtot_xy - sumtot_x * sumtot_y);
            // For marks (1,2), (2,4) and (3,6): n=3, Σx=6, Σxx=14, Σy=12, Σxy=28, so Den=42−36=6,
            // Cov=84−72=12 and slope=2.
            _slope = Cov / Den;			//Get the slope by the linear regression algorithm

            // For the same marks: (12 − 2·6)/3 = 0.
            _offset = (sumtot_y - _slope * sumtot_x) / Nx;    //Calculation of the ordinate at the origin b
            // This is Pearson's r, which is squared on the next line; for the example,
            // Det=3·56−144=24 and r=12/√(6·24)=1, so R²=1.
            _coefficientOfDetermination = Cov / Math.Sqrt(Den * Det);
            _coefficientOfDetermination *= _coefficientOfDetermination;
        }

        public String CoefficientOfDetermination
        {
            get
            {
                // Uses four decimals in the current culture, so 0.99876 shows as "0.9988", or
                // "0,9988" under a comma-decimal culture.
                return _coefficientOfDetermination.ToString("0.0000", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public double GetOrdinateAt(double x)
        {
            return _offset + (_slope * x);
        }

        #region Properties

        /// <summary>
        /// Gets the calibration mark points.
        /// </summary>
        /// <value>The calibration marks.</value>
        public IEnumerable<CalibrationMarkPoint> CalibrationMarks
        {
            get
            {
                // The projection is lazy and reads the live sorted list each time it is
                // enumerated, in ascending X.
                return _markPoints.Select(markPoint => markPoint.Value);
            }
        }

        #endregion
    }

    public class CalibrateCurvePoint
    {
        public double Ordinate;
        public double Abscissa;

        /// <summary>
        /// The abscissa comes first in the argument list but is stored in the second field;
        /// AddPoint sends it to Volumes.
        /// </summary>
        public CalibrateCurvePoint(double abscissa, double ordinate)
        {
            Ordinate = ordinate;
            Abscissa = abscissa;
        }
    }

    public class CalibrationMarkPoint
    {
        public CalibrationMarkPoint(double x, double y, String xTextValue, String yTextValue, string name)
        {
            X = x;
            Y = y;
            XLabel = xTextValue;
            YLabel = yTextValue;
            Name = name;
        }

        /// <summary>
        /// Creates a mark at (0,0) with empty label and name strings instead of nulls.
        /// </summary>
        public CalibrationMarkPoint()
        {
            X = 0;
            Y = 0;
            XLabel = "";
            YLabel = "";
            Name = "";
        }

        #region Properties

        public double X { get; set; }

        public double Y { get; set; }

        public string XLabel { get; set; }

        public string YLabel { get; set; }

        public string Name { get; set; }

        #endregion

    }
}
