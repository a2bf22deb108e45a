/*
 * Holds per-parameter arguments: a kind, a name, a manual temperature, a pH value, a probe object
 * and two flags. SetDefaultValues resets the kind-dependent subset.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class LegacyDataArguments
    {
        #region Properties

        public ParameterId ParameterId { get; set; }
        public string Name { get; set; }
        public double ManualTemperature { get; set; }
        public object LegacyIntellicalProbe { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets only ParameterId, ManualTemperature (to 25), Name and, for pH, PhIso.
        /// DataModified, HomeButtonPressed and LegacyIntellicalProbe keep their values, and so does
        /// PhIso for kinds other than pH.
        /// </summary>
        public void SetDefaultValues(ParameterId parameterId)
        {
            ParameterId = parameterId;
            ManualTemperature = 25d;
            if (ParameterId == ParameterId.pH)
            {
                Name = "PHC";
                PhIso = 7.0d;
            }
            else if (ParameterId == ParameterId.ISE)
            {
                Name = "ISE";
            }
            else if (ParameterId == ParameterId.ORP)
            {
                Name = "MTC";
            }
            else
            {
                // Any kind other than pH, ISE or ORP gets an empty name.
                Name = string.Empty;
            }
        }

        #endregion Methods

        #region Fields

        public bool DataModified { get; set; }
        public double PhIso { get; set; }
        public bool HomeButtonPressed { get; set; }

        #endregion Fields
    }
}
