using System.Collections;

namespace ElriLix.Geneva.WinCE.Tools
{
    public static class EqualityHelper
    {
        /// <summary>
        /// The hash code base value for hash code helper.
        /// </summary>
        public const int HashCodeBaseValue = 17;

        /// <summary>
        /// Determines whether two object instance's property values are equal.
        /// </summary>
        /// <param name="a">The first object instance to compare.</param>
        /// <param name="b">The second object instance to compare.</param>
        /// <returns>
        /// 	<c>true</c> if both object instances are equal, otherwise <c>false</c>.
        /// </returns>
        public static bool AreEquals(this object a, object b)
        {
            if (a == null && b != null || a != null && b == null)
                return false;
            if (a == null && b == null)
                return true;

            if (a.GetType() != b.GetType())
                return false;

            if (b is float)
                return MathHelper.AlmostEqual((float)b, (float)a);

            if (b is double)
                return MathHelper.AlmostEqual((double)b, (double)a);

            var list = b as IList;

            if (list != null)
            {
                if (((IList)a).Count != list.Count)
                    return false;

                var equality = true;

                for (int u = 0; u < list.Count; u++)
                {
                    equality &= AreEquals(((IList)a)[u], list[u]);
                    if (!equality)
                        break;
                }

                return equality;
            }

            return a.Equals(b);
        }

        public static int AddToHashCode(this int a, object b)
        {
            var retVal = a;

            if (b == null)
                return retVal;

            var list = b as IList;
            if (list != null)
            {
                foreach (var bVal in list)
                {
                    retVal = retVal.AddToHashCode(bVal);
                }

                return retVal;
            }

            var hashCode = a * 23 + b.GetHashCode();

            return hashCode;
            
        }
    }
}
