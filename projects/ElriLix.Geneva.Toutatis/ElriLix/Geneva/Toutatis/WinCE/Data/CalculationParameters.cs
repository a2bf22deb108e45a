/*
 * Holds the titration volume calculation setting for calculation parameter types and gives value
 * equality on it. Equals compares VolumeCalculation through EqualityHelper, and GetHashCode folds
 * the same field into a seed of 17, so equal objects hash alike.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class CalculationParameters
    {
        public CalculationParameters()
        {
        }

        public TitrationVolumeCalculation VolumeCalculation { get; set; }

        public override bool Equals(Object obj)
        {
            CalculationParameters cal = obj as CalculationParameters;
            // An object that is not a CalculationParameters, including null, is unequal.
            if (cal == null)
                return false;

            bool areEqual = true;
            areEqual &= EqualityHelper.AreEquals(this.VolumeCalculation, cal.VolumeCalculation);

            return areEqual;
        }

        public override int GetHashCode()
        {
            int iSeed = 17;
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.VolumeCalculation);
            return iSeed;
        }
    }
}
