namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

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
        public static bool AlmostEqual(this double a, double b)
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
        public static bool AlmostZero(this double value)
        {
            return AlmostEqual(value, 0.0);
        }

        /// <summary>Bounds a value to [min, max].</summary>
        public static T RestrictTo<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }

            return value.CompareTo(max) > 0 ? max : value;
        }

        /// <summary>Sample standard deviation (n - 1 denominator); NaN under two values.</summary>
        public static double SampleStandardDeviation(this IEnumerable<double> values)
        {
            var list = values.ToList();
            if (list.Count < 2)
            {
                return double.NaN;
            }

            double mean = list.Average();
            return Math.Sqrt(list.Sum(v => (v - mean) * (v - mean)) / (list.Count - 1));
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
