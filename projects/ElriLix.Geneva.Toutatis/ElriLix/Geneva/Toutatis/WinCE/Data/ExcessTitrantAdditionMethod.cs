/*
 * Records which analysis titration method usage created this action method. Equality and hashing
 * take that identifier into account, so two instances match only when the base comparison and the
 * identifier both agree.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class ExcessTitrantAdditionMethod : ActionMethod
    {
        /// <summary>
        /// Identifier of the analysis titration method usage that created this reagents addition method
        /// </summary>
        public string AnalysisTitrationMethodUsageId { get; set; }

        public override bool Equals(object obj)
        {
            // Null or any other type compares unequal, which also keeps the cast below from
            // throwing.
            if (!(obj is ExcessTitrantAdditionMethod))
            {
                return false;
            }

            var castedObject = (ExcessTitrantAdditionMethod)obj;
            
            bool isEquals = (base.Equals(obj));

            isEquals &= EqualityHelper.AreEquals(AnalysisTitrationMethodUsageId, castedObject.AnalysisTitrationMethodUsageId);

            return isEquals;
        }


        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, AnalysisTitrationMethodUsageId);

            return hashCode;
        }
    }
}
