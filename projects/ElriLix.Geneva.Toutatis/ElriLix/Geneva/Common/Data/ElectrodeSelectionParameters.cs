using System;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Holds data related to measurement parameters in order to select an electrode.
    /// </summary>
    public class ElectrodeSelectionParameters
    {
        #region Constructors

        #endregion

        #region Properties

        public MeasureId MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets the name, part of the complete name (on probe)
        /// </summary>
        public String PartOfName { get; set; }

        /// <summary>
        /// Gets or sets the name (on probe), which is preferred if present.
        /// </summary>
        public String PreferredName { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "type={0}, pref='{1}', part='{2}'", MeasurementType, PreferredName, PartOfName);
        }
        #region Helpers

        public override bool Equals(Object obj)
        {
            ElectrodeSelectionParameters other = obj as ElectrodeSelectionParameters;

            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(MeasurementType, other.MeasurementType);
            result &= EqualityHelper.AreEquals(PartOfName, other.PartOfName);                        
            result &= EqualityHelper.AreEquals(PreferredName, other.PreferredName);            
            return result;
        }
        public override int GetHashCode()
        {
            var code = 17;
            code = EqualityHelper.AddToHashCode(code, MeasurementType);
            code = EqualityHelper.AddToHashCode(code, PartOfName);
            code = EqualityHelper.AddToHashCode(code, PreferredName);
            return code;
        }

        #endregion
        #endregion
    }
}
