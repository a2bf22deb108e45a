namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Tools related to Resolution <see cref="Resolution"/>
    /// </summary>
    public static class ResolutionHelper
    {
        public const string InfinityRepresentation = "###";
        public const string NaNRepresentation = "---";

        /// <summary>Gets a nullable double to string.</summary>
        /// <param name="standardDeviation">   The standard deviation. </param>
        /// <param name="relativeStandardDeviation"> The relative standard deviation. </param>
        /// <param name="resolution"> The resolution. </param>
        /// <param name="unit"> The unit. </param>
        /// <returns> The nullable double as a string.</returns>
        public static string StatisticToString(this double? standardDeviation, double? relativeStandardDeviation, Resolution resolution, string unit)
        {
            string sd = standardDeviation.HasValue ? standardDeviation.Value.ToString(resolution, unit) : NaNRepresentation;
            string rsd = relativeStandardDeviation.HasValue ? relativeStandardDeviation.Value.ToString(Resolution.TwoDecimals, "%") : NaNRepresentation;
            return string.Format(CultureInfo.InvariantCulture, "SD: {0}, RSD: {1}", sd, rsd);
        }

        /// <summary> Converts a value to a string. </summary>
        ///
        /// <param name="value">      The value. </param>
        /// <param name="resolution"> The resolution. </param>
        ///
        /// <returns> The converted string. </returns>
        public static string ToString(this double value, Resolution resolution)
        {
            if (Double.IsNaN(value))
                return NaNRepresentation;

            if (Double.IsInfinity(value))
                return InfinityRepresentation;

            if (resolution == Resolution.TooManyDecimals)
                return value.ToString(CultureInfo.CurrentCulture);

            NumberFormat.NumberDecimalDigits = NumberOfDigits(resolution);
            return value.ToString("N", NumberFormat);
        }

        /// <summary> Converts a value to a string. </summary>
        ///
        /// <param name="value">      The value. </param>
        /// <param name="resolution"> The resolution. </param>
        /// <param name="unit">       The unit. </param>
        ///
        /// <returns> The given data converted to a string. </returns>
        public static string ToString(this double value, Resolution resolution, string unit)
        {
            if (Double.IsNaN(value))
                return NaNRepresentation;

            if (Double.IsInfinity(value))
                return InfinityRepresentation;

            string valueAsString;
            if (resolution == Resolution.TooManyDecimals)
            {
                valueAsString = value.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                NumberFormat.NumberDecimalDigits = NumberOfDigits(resolution);
                valueAsString = value.ToString("N", NumberFormat);
            }

            if (!string.IsNullOrEmpty(unit))
                return valueAsString + " " + unit;

            return valueAsString;
        }

        /// <summary> Gets the minimum resolution of this and the argument. </summary>
        ///
        /// <param name="value">         Unique identifier for the result value. </param>
        /// <param name="maxResolution"> Maximum resolution. </param>
        ///
        /// <returns> The optimal resolution. </returns>
        public static Resolution GetOptimalResolution(this double value, Resolution maxResolution)
        {
            value = Math.Abs(value);
            var newResolution = value >= 10000.0
                                    ? Resolution.Integer
                                    : (value >= 1000.0 ? Resolution.OneDecimal : (value >= 100.0 ? Resolution.TwoDecimals : (value >= 10 ? Resolution.ThreeDecimals : (value >= 1 ? Resolution.FourDecimals : (value >= 0.1 ? Resolution.FiveDecimals : (value >= 0.01 ? Resolution.SixDecimals : Resolution.TooManyDecimals))))));
            if (newResolution.NumberOfDigits() >= maxResolution.NumberOfDigits())
                return maxResolution;
            return newResolution;
        }

        /// <summary> Gets the number of digits represented by this <see cref="Resolution"/>. </summary>
        ///
        /// <param name="value"> Resolution. </param>
        ///
        /// <returns> The number of digits represented by this <see cref="Resolution"/>'. </returns>
        public static int NumberOfDigits(this Resolution value)
        {
            switch (value)
            {
                case Resolution.Integer:
                    return 0;

                case Resolution.OneDecimal:
                    return 1;

                case Resolution.TwoDecimals:
                    return 2;

                case Resolution.ThreeDecimals:
                    return 3;

                case Resolution.FourDecimals:
                    return 4;

                case Resolution.FiveDecimals:
                    return 5;

                case Resolution.SixDecimals:
                    return 6;

                default:
                    return 8;
            }
        }

        /// <summary>
        /// Changes the number format.
        /// </summary>
        /// <param name="numberFormat">The number format.</param>
        public static void ChangeNumberFormat(NumberFormatInfo numberFormat)
        {
            NumberFormat = numberFormat;
        }

        // ReSharper disable once InconsistentNaming
        private static NumberFormatInfo NumberFormat = new CultureInfo(CultureInfo.CurrentCulture.LCID).NumberFormat;
    }
}
