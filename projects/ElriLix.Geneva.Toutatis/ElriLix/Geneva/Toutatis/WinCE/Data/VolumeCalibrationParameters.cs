/*
 * Describes the standard solution used for a volume calibration. Equality compares its type, name
 * and concentration, and GetHashCode combines those same three values so that equal instances hash
 * alike. ToString shows it as "name - concentration".
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class VolumeCalibrationParameters
    {
        public SolutionType SolutionType { get; set; }

        public string SolutionName { get; set; }

        public StandardConcentration SolutionConcentration { get; set; }

        public override bool Equals(object obj)
        {
            VolumeCalibrationParameters other = obj as VolumeCalibrationParameters;
            if (other == null)
            {
                return false;
            }

            Boolean isEquals = true;
            isEquals &= SolutionName.AreEquals(other.SolutionName);
            isEquals &= SolutionType.AreEquals(other.SolutionType);
            isEquals &= SolutionConcentration.AreEquals(other.SolutionConcentration);

            return isEquals;
        }

        public override int GetHashCode()
        {
            // Starts from 17 and folds in the same three properties that Equals compares; any
            // property added to one method needs adding to the other.
            int hash = 17;
            hash = hash.AddToHashCode(SolutionName);
            hash = hash.AddToHashCode(SolutionType);
            hash = hash.AddToHashCode(SolutionConcentration);
            return hash;
        }

        public override string ToString()
        {
            // Uses the current culture, so "NaOH - 0.1 mol/L" could show a comma decimal,
            // depending on how the concentration formats itself.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", SolutionName, SolutionConcentration);
        }
    }
}
