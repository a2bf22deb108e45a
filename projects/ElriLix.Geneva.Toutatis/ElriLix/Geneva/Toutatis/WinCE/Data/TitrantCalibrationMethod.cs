/*
 * Defines a titration method used for titrant calibration, adding a reminder value and a standard
 * solution to TitrationMethod. Equality and hashing combine the base result with these two fields,
 * so equal objects hash alike.
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Define a Titrant calibration method.
    /// </summary>
    public class TitrantCalibrationMethod : TitrationMethod
    {
        /// <summary>
        /// Only this constructor sets ActiveOnSampleAnalysis to true; the other one leaves the base
        /// default.
        /// </summary>
        public TitrantCalibrationMethod()
        {
            ActiveOnSampleAnalysis = true;
        }

        public TitrantCalibrationMethod(AdditionParameters addition, StandardSolution standardSolution) : base(addition)
        {
            StandardSolution = standardSolution;
        }

        public int Reminder { get; set; }

        public StandardSolution StandardSolution { get; set; }

        #region Equality
        public override bool Equals(Object obj)
        {
            // The as-cast yields null both for null and for objects of another type, so both
            // compare unequal.
            TitrantCalibrationMethod otherMethod = obj as TitrantCalibrationMethod;
            if (otherMethod == null)
            {
                return false;
            }

            // Base fields are compared first; each &= then folds in one extra field, so any single
            // mismatch makes the result false.
            bool areEquals = base.Equals(obj);

            areEquals &= EqualityHelper.AreEquals(Reminder, otherMethod.Reminder);
            areEquals &= EqualityHelper.AreEquals(StandardSolution, otherMethod.StandardSolution);

            return areEquals;
        }

        public override int GetHashCode()
        {
            // Uses the same two extra fields as Equals, on top of the base hash.
            int hashCode = base.GetHashCode();

            hashCode = EqualityHelper.AddToHashCode(hashCode, Reminder);
            hashCode = EqualityHelper.AddToHashCode(hashCode, StandardSolution);

            return hashCode;
        }
        #endregion
    }
}
