using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Gives the concentration (titer) of the titrants of an application.
    /// </summary>
    public interface ITitrantConcentrationManager
    {
        /// <summary>Concentration of the titrant of this usage id: its last calibration, else its titer.</summary>
        TitrantConcentration GetConcentration(string titrantUsageId);

        /// <summary>Unit of the concentration of the titrant of this usage id.</summary>
        TitrantUnit GetConcentrationUnit(string titrantUsageId);
    }
}
