namespace ElriLix.Geneva.WinCE.Tools
{
    using System;

    /// <summary>
    /// Comparisons of floating point values within a tolerance, and bounding of values.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>Tolerance of the comparisons of doubles that give none.</summary>
        private const double DefaultDoubleEpsilon = 1e-10;

        /// <summary>Tolerance of the comparisons of floats.</summary>
        private const float DefaultFloatEpsilon = 1e-6f;

        /// <summary>Gets whether two doubles differ by no more than the default tolerance.</summary>
        public static bool AlmostEqual(double a, double b)
        {
            return Math.Abs(a - b) <= DefaultDoubleEpsilon;
        }

        /// <summary>Gets whether two floats differ by no more than the default tolerance.</summary>
        public static bool AlmostEqual(float a, float b)
        {
            return Math.Abs(a - b) <= DefaultFloatEpsilon;
        }

        /// <summary>Gets whether two doubles differ by more than the default tolerance.</summary>
        public static bool AlmostNotEqual(double a, double b)
        {
            return !AlmostEqual(a, b);
        }

        /// <summary>Gets whether two doubles differ by more than the given tolerance.</summary>
        public static bool AlmostNotEqual(double a, double b, DoubleDifference difference)
        {
            return Math.Abs(a - b) > difference.Epsilon;
        }

        /// <summary>Gets whether a double is zero within the default tolerance.</summary>
        public static bool AlmostZero(double value)
        {
            return AlmostEqual(value, 0.0);
        }

        /// <summary>Bounds a value to [min, max].</summary>
        public static T RestrictTo<T>(T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }

            return value.CompareTo(max) > 0 ? max : value;
        }

        /// <summary>
        /// A tolerance under which two doubles count as equal.
        /// </summary>
        public class DoubleDifference
        {
            /// <summary>Initializes a new instance of the <see cref="DoubleDifference"/> class.</summary>
            /// <param name="epsilon">The tolerance.</param>
            public DoubleDifference(double epsilon)
            {
                Epsilon = epsilon;
            }

            /// <summary>Gets the tolerance.</summary>
            public double Epsilon { get; private set; }
        }
    }
}
