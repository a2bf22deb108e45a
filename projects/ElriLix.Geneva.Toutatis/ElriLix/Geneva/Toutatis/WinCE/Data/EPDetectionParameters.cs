/*
 * Extends DetectionParameters with a list of EP ordinates, and makes equality and hashing include
 * that list on top of the base class result.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class EPDetectionParameters : DetectionParameters
    {
        public List<double> EPOrdinates { get; set; }

        public override bool Equals(Object obj)
        {
            EPDetectionParameters dp = obj as EPDetectionParameters;
            if (dp == null)
                return false;

            // Starts from the base comparison so the fields of DetectionParameters still count,
            // then the list is compared through EqualityHelper.
            bool areEqual = base.Equals(obj);
            areEqual &= EqualityHelper.AreEquals(this.EPOrdinates, dp.EPOrdinates);

            return areEqual;
        }

        public override int GetHashCode()
        {
            // Seeding with the base hash keeps hashing in line with Equals, which also folds in
            // the base result.
            int iSeed = base.GetHashCode();
            iSeed = EqualityHelper.AddToHashCode(iSeed, this.EPOrdinates);
            return iSeed;
        }
    }
}
