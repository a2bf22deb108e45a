/*
 * Titration calculation settings: a BlankEQPIndex, lists of result and equation parameters, and
 * the inherited VolumeCalculation. The constructor starts both lists empty. Equals and GetHashCode
 * cover all four values field by field through EqualityHelper.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class TitrationCalculationParameters : CalculationParameters
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add items to a new instance
        /// straight away.
        /// </summary>
        public TitrationCalculationParameters()
        {
            this.Results = new List<TitrationResultParameters>();
            this.Equations = new List<TitrationEquationParameters>();
        }

        public int BlankEQPIndex { get; set; }

        public List<TitrationResultParameters> Results { get; set; }

        public List<TitrationEquationParameters> Equations { get; set; }

        public override bool Equals(Object obj)
        {
            TitrationCalculationParameters cal = obj as TitrationCalculationParameters;
            if (cal == null)
                return false;

            // Compares every field here instead of calling base.Equals, so VolumeCalculation is
            // checked directly alongside the titration fields.
            bool areEqual = true;
            areEqual &= EqualityHelper.AreEquals(this.BlankEQPIndex, cal.BlankEQPIndex);
            areEqual &= EqualityHelper.AreEquals(this.VolumeCalculation, cal.VolumeCalculation);
            areEqual &= EqualityHelper.AreEquals(this.Results, cal.Results);
            areEqual &= EqualityHelper.AreEquals(this.Equations, cal.Equations);

            return areEqual;
        }

        public override int GetHashCode()
        {
            // Starts a fresh seed of 17 rather than using base.GetHashCode(), and folds in the
            // same four fields Equals checks, in the same order.
            int iSeed = 17;
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.BlankEQPIndex);
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.VolumeCalculation);
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.Results);
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.Equations);
            return iSeed;
        }
    }
}
