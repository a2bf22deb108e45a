/*
 * Volume calculation settings that pair the inherited VolumeCalculation with a single
 * VolumeResultParameters result. The constructor creates that result, so it is not null on a new
 * instance.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class VolumeCalculationParameters : CalculationParameters
    {
        public VolumeCalculationParameters()
        {
            this.Result = new VolumeResultParameters();
        }

        public VolumeResultParameters Result { get; set; }

        public override bool Equals(Object obj)
        {
            VolumeCalculationParameters vol = obj as VolumeCalculationParameters;
            if (vol == null)
                return false;

            // Compares both fields directly. base.Equals is not called, so VolumeCalculation is
            // checked here.
            bool areEqual = true;
            areEqual &= EqualityHelper.AreEquals(this.VolumeCalculation, vol.VolumeCalculation);
            areEqual &= EqualityHelper.AreEquals(this.Result, vol.Result);

            return areEqual;
        }

        public override int GetHashCode()
        {
            // The hash uses the same two fields as Equals, starting from a seed of 17, so equal
            // objects produce equal hashes.
            int iSeed = 17;
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.VolumeCalculation);
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.Result);
            return iSeed;
        }
    }
}
