using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class TitrantBase
    {
        private Titer _titer;

        public TitrantBase()
        {
            _titer = new Titer();
        }

        /// <summary>
        /// Titrant identifier
        /// </summary>
        public String SolutionName { get; set; }

        /// <summary>
        /// Nominal titrant concentration
        /// </summary>
        public TitrantConcentration NominalConcentration { get; set; }

        /// <summary>
        /// Titrant concentration
        /// </summary>
        public Titer Titer
        {
            get
            {
                if (double.IsNaN(_titer.Value) || double.IsInfinity(_titer.Value) || MathHelper.AlmostZero(_titer.Value))
                {
                    _titer = NominalConcentration == null ? new Titer(Double.NaN) : new Titer(NominalConcentration.Value) { Resolution = _titer.Resolution };
                }
                return _titer;
            }
            set
            {
                _titer = value;
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            TitrantBase other = obj as TitrantBase;
            if (other == null)
            {
                return false;
            }

            Boolean isEquals = true;

            isEquals &= SolutionName.AreEquals(other.SolutionName);
            isEquals &= NominalConcentration.AreEquals(other.NominalConcentration);

            return isEquals;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash.AddToHashCode(SolutionName);
            hash = hash.AddToHashCode(NominalConcentration);
            return hash;
        }

        private string Description
        {
            get
            {
                return NominalConcentration == null ? string.Empty : string.Format(CultureInfo.CurrentCulture, "{0} {1}", NominalConcentration.Value, NominalConcentration.Unit.GetDescription());
            }
        }

        public override string ToString()
        {
            return SolutionName == null ? string.Empty : String.Format(CultureInfo.CurrentCulture, "{0} {1}", SolutionName, Description);
        }

        public String ShortDescription
        {
            get
            {
                return NominalConcentration == null ? string.Empty : string.Format(CultureInfo.CurrentCulture, "{0} {1}", NominalConcentration.Value, NominalConcentration.ShortTitrantUnit.GetDescription());
            }
        }

        public string ToShortString()
        {
            return SolutionName == null ? string.Empty : String.Format(CultureInfo.CurrentCulture, "{0} {1}", SolutionName, ShortDescription);
        }
    }

    public class Titrant : TitrantBase
    {
        public Titrant()
        {
            SyringeId = SyringeId.Two;
            ActionMethods = new List<ActionMethod>();
        }

        /// <summary>
        /// Identifier of the titrant
        /// </summary>
        [XmlAttribute]
        public String UsageId { get; set; }

        /// <summary>
        /// Identifier of the syringe to use
        /// </summary>
        public SyringeId SyringeId { get; set; }

        /// <summary>
        /// List of all connected actions to this titrant
        /// </summary>
        public List<ActionMethod> ActionMethods { get; set; }

        /// <summary>
        /// Calibration method
        /// </summary>
        public TitrantCalibrationMethod CalibrationMethod { get; set; }

        public bool SameLine(Titrant other)
        {
            return other != null &&
                SolutionName == other.SolutionName &&
                NominalConcentration != null && other.NominalConcentration != null &&
                NominalConcentration.Unit == other.NominalConcentration.Unit &&
                NominalConcentration.Value.AlmostEqual(other.NominalConcentration.Value);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            Titrant other = obj as Titrant;
            if (other == null)
            {
                return false;
            }

            Boolean isEquals = base.Equals(obj);

            isEquals &= ActionMethods.AreEquals(other.ActionMethods);
            isEquals &= CalibrationMethod.AreEquals(other.CalibrationMethod);

            return isEquals;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash.AddToHashCode(CalibrationMethod);
            hash = hash.AddToHashCode(ActionMethods);
            return hash;
        }

        public Titrant LightClone()
        {
            return new Titrant { SolutionName = SolutionName, NominalConcentration = NominalConcentration == null ? null : new TitrantConcentration { Value = NominalConcentration.Value, Unit = NominalConcentration.Unit } };
        }
    }
}
