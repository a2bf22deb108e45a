/*
 * Holds the calibration values a printout needs: sensitivity, pH slope, cell constant and titrant
 * concentration, where Titrant starts null until assigned.
 */
using ElriLix.Geneva.Common.Data;
namespace ElriLix.Geneva.Toutatis.Printer
{
    public class CalibrationData
    {
        public CalibrationData()
        {
            Titrant = null;
        }
        public double Sensibility { get; set; }
        public pHSlope Slope { get; set; }
        public double CellConstant { get; set; }
        public TitrantConcentration Titrant { get; set; }
    }
}
