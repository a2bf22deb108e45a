/*
 * Pairs a Titrant with the inherited installation, calibration and replacement dates.
 */
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.Printer
{

    public class ReagentDetails : CalibrationDetails
    {
        public Titrant Reagent { get; set; }
    }
}
