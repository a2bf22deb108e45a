using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Represents a magnitude
    /// </summary>
    public abstract class Magnitude : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class.
        /// </summary>
        protected Magnitude()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        protected Magnitude(double value)
            : this(value, Resolution.TooManyDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="resolution">The resolution.</param>
        protected Magnitude(double value, Resolution resolution)
        {
            Value = value;
            Resolution = resolution;
        }

        /// <summary>
        /// Deep copy this instance
        /// </summary>
        /// <returns>the copy of this instance</returns>
        /// <remarks> Subclasses which contains Enum properties should override this method and set these values to the returned object</remarks>
        protected Magnitude DeepCopy()
        {
            return (Magnitude)MemberwiseClone();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value> The value.</value>
        public double Value { get; set; }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string TypeName { get { return CommonDataResources.ResourceManager.GetString(GetType().Name); } }

        /// <summary>
        /// Gets or sets the resolution.
        /// </summary>
        /// <value> The resolution.</value>
        public Resolution Resolution { get; set; }

        /// <summary>
        /// Gets the complete representation.
        /// </summary>
        /// <value> The complete representation.</value>
        public string CompleteRepresentation
        {
            get
            {
                return TypeName + ": " + ToString();
            }
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public abstract object Clone();

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public abstract override string ToString();

        #region equality implementation

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            var otherMagnitude = obj as Magnitude;
            if (otherMagnitude == null)
            {
                return false;
            }

            var isEqual = true;
            isEqual &= EqualityHelper.AreEquals(Value, otherMagnitude.Value);
            isEqual &= EqualityHelper.AreEquals(Resolution, otherMagnitude.Resolution);

            return isEqual;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            var hash = 17;

            hash = EqualityHelper.AddToHashCode(hash, Value);
            hash = EqualityHelper.AddToHashCode(hash, Resolution);

            return hash;
        }

        #endregion
    }


    /// <summary>
    /// Represents a duration magnitude
    /// </summary>
    public class Duration : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Duration"/> class.
        /// </summary>
        public Duration()
            : this(0, DurationUnit.s)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Duration"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public Duration(double value, DurationUnit unit)
            : base(value, Resolution.Integer)
        {
            Unit = unit;
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (Duration)DeepCopy();

            result.Unit = Unit;

            return result;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public DurationUnit Unit { get; set; }

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Duration;
            return other != null && base.Equals(obj) && EqualityHelper.AreEquals(Unit, other.Unit);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return EqualityHelper.AddToHashCode(base.GetHashCode(), Unit);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (!Double.IsNaN(Value))
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
            }

            return string.Empty;
        }

        /// <summary>
        /// converts this duration into hour min second format
        /// </summary>
        /// <returns> the formatted display of this instance value</returns>
        public string ToHourMinSecond()
        {
            var secondOfDuration = (int)Math.Round(ToSeconds());
            if (secondOfDuration < 60)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", secondOfDuration.ToString("D"),
                                     DurationUnit.s.GetDescription());
            }

            if (secondOfDuration < 3600)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2} {3}", (secondOfDuration / 60).ToString("D"),
                                     DurationUnit.min.GetDescription(), (secondOfDuration % 60).ToString("D2"), DurationUnit.s.GetDescription());
            }

            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2} {3} {4} {5}", (secondOfDuration / 3600).ToString("D"),
                                 DurationUnit.h.GetDescription(), (secondOfDuration % 3600 / 60).ToString("D2"), DurationUnit.min.GetDescription(), (secondOfDuration % 3600 % 60).ToString("D2"), DurationUnit.s.GetDescription());
        }

        /// <summary>
        /// Duration in milliseconds
        /// </summary>
        /// <returns></returns>
        public int Toms()
        {
            switch (Unit)
            {
                case DurationUnit.ms:
                    return (int)Value;
                case DurationUnit.s:
                    return (int)(Value * 1000);
                case DurationUnit.min:
                    return (int)(Value * (60 * 1000));
                case DurationUnit.h:
                    return (int)(Value * (60 * 60 * 1000));
                default:
                    return -1;
            }
        }


        /// <summary>
        /// Durationsins the seconds.
        /// </summary>
        /// <returns></returns>
        public double ToSeconds()
        {
            switch (Unit)
            {
                case DurationUnit.ms:
                    return Value / 1000;
                case DurationUnit.s:
                    return Value;
                case DurationUnit.min:
                    return Value * 60;
                case DurationUnit.h:
                    return Value * (60 * 60);
                default:
                    return double.NaN;
            }
        }

        #region Operators

        /// <summary>
        /// Operator: difference = minuend - subtrahend
        /// </summary>
        /// <param name="minuend">The minuend.</param>
        /// <param name="subtrahend">The subtrahend.</param>
        /// <returns></returns>
        public static Duration operator -(Duration minuend, Duration subtrahend)
        {
            var durationInMilliseconds = minuend.Toms() - subtrahend.Toms();
            var duration = new Duration(durationInMilliseconds, DurationUnit.ms);

            return duration.ConvertTo(minuend.Unit);
        }

        /// <summary>
        /// Operator: sum = d1 + d2
        /// </summary>
        /// <param name="d1">The d1 duration.</param>
        /// <param name="d2">The d2 duration.</param>
        /// <returns></returns>
        public static Duration operator +(Duration d1, Duration d2)
        {
            var durationInMilliseconds = d1.Toms() + d2.Toms();

            var duration = new Duration(durationInMilliseconds, DurationUnit.ms);
            return duration.ConvertTo(d1.Unit);
        }

        /// <summary>
        /// Operator: sum = duration + duration in ms
        /// </summary>
        /// <param name="duration">The d1 duration object.</param>
        /// <param name="ms">The duration value in ms.</param>
        /// <returns></returns>
        public static Duration operator +(Duration duration, int ms)
        {
            var durationInMilliseconds = duration.Toms() + ms;

            var durationResult = new Duration(durationInMilliseconds, DurationUnit.ms);
            return durationResult.ConvertTo(duration.Unit);
        }

        /// <summary>
        /// operator > (greater than)
        /// </summary>
        /// <param name="d1">The d1.</param>
        /// <param name="d2">The d2.</param>
        /// <returns></returns>
        public static bool operator >(Duration d1, Duration d2)
        {
            return d1.Toms() > d2.Toms();
        }

        /// <summary>
        /// operator &lt; (less than)
        /// </summary>
        /// <param name="d1">The d1.</param>
        /// <param name="d2">The d2.</param>
        /// <returns></returns>
        public static bool operator <(Duration d1, Duration d2)
        {
            return d1.Toms() < d2.Toms();
        }

        #endregion

        /// <summary>
        /// Converts to a specific duration unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">unit</exception>
        public Duration ConvertTo(DurationUnit unit)
        {
            var seconds = ToSeconds();
            switch (unit)
            {
                case DurationUnit.ms:
                    return new Duration(seconds * 1000, unit);

                case DurationUnit.s:
                    return new Duration(seconds, unit);

                case DurationUnit.min:
                    return new Duration(seconds / 60, unit);

                case DurationUnit.h:
                    return new Duration(seconds / 3600, unit);

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }
    }

    /// <summary>
    /// Represents a celsius magnitude
    /// </summary>
    public class Celsius : Magnitude
    {
        private const double SlopeCelsiusToFahrenheit = 1.8;
        private const double OffsetCelsiusToFahrenheit = 32;
        private const double OffsetCelsiusToKelvin = 273.15;

        /// <summary>
        /// Initializes a new instance of the <see cref="Celsius"/> class.
        /// </summary>
        public Celsius()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Celsius"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Celsius(double value)
            : base(value, Resolution.OneDecimal)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Celsius"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="temperatureUnit">The temperature unit.</param>
        public Celsius(double value, TemperatureUnit temperatureUnit)
            : base(Convert(value, temperatureUnit, TemperatureUnit.Celsius), Resolution.OneDecimal)
        {
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            return (Celsius)DeepCopy();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ToString(TemperatureUnit.Celsius);
        }

        /// <summary>
        /// Converts the <see cref="Celsius" /> to a string given by the parameter.
        /// </summary>
        /// <param name="unitToDisplay">The unit to display.</param>
        /// <returns></returns>
        public string ToString(TemperatureUnit unitToDisplay)
        {
            if (Double.IsNaN(Value))
            {
                return string.Empty;
            }

            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(ConvertTo(unitToDisplay), Resolution), unitToDisplay.GetDescription());
        }

        /// <summary>
        /// Converts to a specific Temperature unit.
        /// </summary>
        /// <param name="temperatureUnit">The temperature unit.</param>
        /// <returns></returns>
        public double ConvertTo(TemperatureUnit temperatureUnit)
        {
            return Convert(Value, TemperatureUnit.Celsius, temperatureUnit);
        }

        #region static methods for delta temperature conversions
        /// <summary>
        /// Converts a difference of temperature expressed in Celsius to a difference of temperature expressed in Fahrenheit
        /// </summary>
        /// <param name="celsius">The difference of temperature expressed in Celsius</param>
        /// <returns>The difference of temperature expressed in Fahrenheit</returns>
        public static double ConvertDeltaCelsiusToDeltaFahrenheit(double celsius)
        {
            return celsius * SlopeCelsiusToFahrenheit;
        }

        /// <summary>
        /// Converts a difference of temperature expressed in Celsius to a difference of temperature expressed in Kelvin
        /// </summary>
        /// <param name="celsius">The difference of temperature expressed in Celsius</param>
        /// <returns>The difference of temperature expressed in Kelvin</returns>
        public static double ConvertDeltaCelsiusToDeltaKelvin(double celsius)
        {
            return celsius;
        }

        /// <summary>
        /// Converts a difference of temperature expressed in Fahrenheit to a difference of temperature expressed in Celsius
        /// </summary>
        /// <param name="fahrenheit">The difference of temperature expressed in Fahrenheit</param>
        /// <returns>ThE difference of temperature expressed in Celsius</returns>
        public static double ConvertDeltaFahrenheitToDeltaCelsius(double fahrenheit)
        {
            return fahrenheit / SlopeCelsiusToFahrenheit;
        }

        /// <summary>
        /// Converts a difference of temperature expressed in Kelvin to a difference of temperature expressed in Celsius
        /// </summary>
        /// <param name="kelvin">The difference of temperature expressed in Kelvin</param>
        /// <returns>The difference of temperature expressed in Celsius</returns>
        public static double ConvertDeltaKelvinToDeltaCelsius(double kelvin)
        {
            return kelvin;
        }
        #endregion

        private static double Convert(double originTemperature, TemperatureUnit originTemperatureUnit, TemperatureUnit destinationTemperatureUnit)
        {
            if (originTemperatureUnit == destinationTemperatureUnit)
            {
                return originTemperature;
            }

            if (originTemperatureUnit == TemperatureUnit.Celsius && destinationTemperatureUnit == TemperatureUnit.Kelvin)
            {
                return originTemperature + OffsetCelsiusToKelvin;
            }

            if (originTemperatureUnit == TemperatureUnit.Kelvin && destinationTemperatureUnit == TemperatureUnit.Celsius)
            {
                return originTemperature - OffsetCelsiusToKelvin;
            }

            if (originTemperatureUnit == TemperatureUnit.Celsius && destinationTemperatureUnit == TemperatureUnit.Fahrenheit)
            {
                return (originTemperature * SlopeCelsiusToFahrenheit) + OffsetCelsiusToFahrenheit;
            }

            if (originTemperatureUnit == TemperatureUnit.Fahrenheit && destinationTemperatureUnit == TemperatureUnit.Celsius)
            {
                return (originTemperature - OffsetCelsiusToFahrenheit) / SlopeCelsiusToFahrenheit;
            }

            if (originTemperatureUnit == TemperatureUnit.Fahrenheit && destinationTemperatureUnit == TemperatureUnit.Kelvin)
            {
                return ((originTemperature - OffsetCelsiusToFahrenheit) / SlopeCelsiusToFahrenheit) + OffsetCelsiusToKelvin;
            }

            if (originTemperatureUnit == TemperatureUnit.Kelvin && destinationTemperatureUnit == TemperatureUnit.Fahrenheit)
            {
                return ((originTemperature - OffsetCelsiusToKelvin) * SlopeCelsiusToFahrenheit) + OffsetCelsiusToFahrenheit;
            }

            return originTemperature;
        }
    }

    /// <summary>
    /// Represents a pH sensibility magnitude
    /// </summary>
    public class pHSensibility : Magnitude
    {
        #region private fields

        private readonly pHSlope _slope;

        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="pHSensibility"/> class.
        /// </summary>
        public pHSensibility()
            : this(new pHSlope(0))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="pHSensibility"/> class.
        /// </summary>
        /// <param name="slope">The slope.</param>
        public pHSensibility(pHSlope slope)
            : base(slope.Value, Resolution.OneDecimal)
        {
            _slope = slope;
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                 ResolutionHelper.ToString(_slope.Sensibility, Resolution),
                                 "%");
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            return DeepCopy();
        }
    }

    /// <summary>
    /// Represents a pH slope magnitude
    /// </summary>
    public class pHSlope : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="pHSlope"/> class.
        /// </summary>
        public pHSlope()
            : this(-59.16)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="pHSlope"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public pHSlope(double value)
            : base(value, Resolution.TwoDecimals)
        {
        }

        /// <summary>
        /// Gets the sensibility.
        /// </summary>
        /// <value>The sensibility.</value>
        public double Sensibility
        {
            get
            {
                return (Value / -59.16) * 100;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                 ResolutionHelper.ToString(Value, Resolution),
                                 "mV/pH");
        }


        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            return DeepCopy();
        }
    }

    /// <summary>
    /// Represents a Cell constant magnitude
    /// </summary>
    public class CellConstant : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellConstant"/> class.
        /// </summary>
        public CellConstant()
            : this(0, CellConstantUnit.PerCm)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CellConstant"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public CellConstant(double value, CellConstantUnit unit)
            : base(value, Resolution.TwoDecimals)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public CellConstantUnit Unit { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (CellConstant)DeepCopy();

            result.Unit = Unit;

            return result;
        }
    }

    /// <summary>
    /// Represents an amount magnitude
    /// </summary>
    public class Amount : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Amount"/> class.
        /// </summary>
        public Amount()
            : this(double.NaN, AmountUnit.mL)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Amount"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public Amount(double value, AmountUnit unit)
            : this(value, unit, Resolution.Integer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Amount"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Amount(double value, AmountUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public AmountUnit Unit { get; set; }

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Amount;
            return other != null && base.Equals(obj) && EqualityHelper.AreEquals(Unit, other.Unit);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return EqualityHelper.AddToHashCode(base.GetHashCode(), Unit);
        }

        /// <summary>
        /// Gets a value indicating whether this amount have a weight unit (mg or g)
        /// </summary>
        public bool IsWeight
        {
            get
            {
                return Unit.IsWeight();
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (Amount)DeepCopy();

            result.Unit = Unit;

            return result;
        }
    }

    /// <summary>
    /// Represents a Concentration magnitude
    /// </summary>
    public class StandardConcentration : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardConcentration"/> class.
        /// </summary>
        public StandardConcentration()
            : this(double.NaN, StandardConcentrationUnit.eqPerL)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardConcentration"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public StandardConcentration(double value, StandardConcentrationUnit unit)
            : this(value, unit, Resolution.OneDecimal)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardConcentration"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public StandardConcentration(double value, StandardConcentrationUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public StandardConcentrationUnit Unit { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (StandardConcentration)DeepCopy();

            result.Unit = Unit;

            return result;
        }

        #region equality implementation

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is StandardConcentration))
            {
                return false;
            }

            var other = (StandardConcentration)obj;

            var result = base.Equals(obj);
            result &= EqualityHelper.AreEquals(Unit, other.Unit);

            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();

            hash = EqualityHelper.AddToHashCode(hash, Unit);

            return hash;
        }

        #endregion
    }

    /// <summary>
    /// Represents a volume magnitude
    /// </summary>
    public class Volume : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        public Volume()
            : this(0, VolumeUnit.mL, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public Volume(double value)
            : this(value, VolumeUnit.mL, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public Volume(double value, VolumeUnit unit)
            : this(value, unit, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Volume(double value, VolumeUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public VolumeUnit Unit { get; set; }

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Volume;
            return other != null && base.Equals(obj) && EqualityHelper.AreEquals(Unit, other.Unit);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return EqualityHelper.AddToHashCode(base.GetHashCode(), Unit);
        }

        /// <summary>
        /// Gets to ml.
        /// </summary>
        /// <returns></returns>
        public double TomL()
        {
            switch (Unit)
            {
                case VolumeUnit.mL:
                    return Value;
                case VolumeUnit.uL:
                    return Value / 1000;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Gets to ul.
        /// </summary>
        /// <returns></returns>
        public double TouL()
        {
            switch (Unit)
            {
                case VolumeUnit.mL:
                    return Value * 1000;
                case VolumeUnit.uL:
                    return Value;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (!Double.IsNaN(Value))
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
            }

            return string.Empty;
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (Volume)DeepCopy();

            result.Unit = Unit;

            return result;
        }
    }

    /// <summary>
    /// Represents a weight magnitude
    /// </summary>
    public class Weight : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Weight"/> class.
        /// </summary>
        public Weight()
            : this(0, WeightUnit.g)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Weight"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public Weight(double value, WeightUnit unit)
            : base(value, Resolution.TwoDecimals)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public WeightUnit Unit { get; set; }

        /// <summary>
        /// Determine if another structure is equal to the current structure
        /// </summary>
        /// <param name="obj"> the object to compare</param>
        /// <returns><c>true</c> if the 2 structures are equal <c>false</c> otherwise</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Weight;
            return other != null && base.Equals(obj) && EqualityHelper.AreEquals(Unit, other.Unit);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            return EqualityHelper.AddToHashCode(base.GetHashCode(), Unit);
        }

        /// <summary>
        /// Gets to grams.
        /// </summary>
        /// <returns></returns>
        public double Tog()
        {
            switch (Unit)
            {
                case WeightUnit.g:
                    return Value;
                case WeightUnit.kg:
                    return Value * 1000;
                case WeightUnit.mg:
                    return Value / 1000;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Gets to mg.
        /// </summary>
        /// <returns></returns>
        public double Tomg()
        {
            switch (Unit)
            {
                case WeightUnit.g:
                    return Value * 1000;
                case WeightUnit.kg:
                    return Value * 1000000;
                case WeightUnit.mg:
                    return Value;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance value under absolute.
        /// </returns>
        public string ToAbsoluteString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Math.Abs(Value), Resolution), Unit.GetDescription());
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            var result = (Weight)DeepCopy();

            result.Unit = Unit;

            return result;
        }
    }

    /// <summary>
    /// Represents a titer magnitude
    /// </summary>
    public class Titer : Magnitude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Titer"/> class.
        /// </summary>
        public Titer()
            : this(double.NaN)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Titer"/> class.
        /// </summary>
        /// <param name="titer">The titer.</param>
        public Titer(double titer)
            : this(titer, Resolution.ThreeDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Titer"/> class.
        /// </summary>
        /// <param name="titer">The titer.</param>
        /// <param name="resolution">The resolution.</param>
        public Titer(double titer, Resolution resolution)
            : base(titer, resolution)
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", ResolutionHelper.ToString(Value, Resolution));
        }

        #region Members of Magnitude
        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            return DeepCopy();
        }

        #endregion
    }

    /// <summary>
    /// Represents a Smart Drive Syringe Volume magnitude
    /// </summary>
    public class SyringeVolume : Magnitude
    {
        /// <summary>
        /// ctor
        /// </summary>
        public SyringeVolume()
            : this(0, SyringeVolumeUnit.mL, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="value">The volume value</param>
        public SyringeVolume(double value)
            : this(value, SyringeVolumeUnit.mL, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="value">The volume value</param>
        /// <param name="unit">The volume unit</param>
        public SyringeVolume(double value, SyringeVolumeUnit unit)
            : this(value, unit, Resolution.FourDecimals)
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="value">The volume value</param>
        /// <param name="unit">The volume Unit</param>
        /// <param name="resolution">The volume Resolution</param>
        public SyringeVolume(double value, SyringeVolumeUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="value">The volume value</param>
        /// <param name="unit">The volume Unit</param>
        /// <param name="resolution">The volume Resolution</param>
        /// <param name="maxSyringeVolume">The volume provided by the 100% of the syringe</param>
        public SyringeVolume(double value, SyringeVolumeUnit unit, Resolution resolution, double maxSyringeVolume)
            : base(value, resolution)
        {
            Unit = unit;
            MaxSyringeVolume = maxSyringeVolume;
        }

        /// <summary>
        /// Clone this instance
        /// </summary>
        /// <returns> a new instance of Magnitude which is a copy of this instance</returns>
        public override object Clone()
        {
            return DeepCopy();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (!Double.IsNaN(Value))
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", ResolutionHelper.ToString(Value, Resolution), Unit.GetDescription());
            }

            return string.Empty;
        }

        /// <summary>
        /// Method called when the value unit was changed
        /// </summary>
        /// <param name="syringeVolumeUnit">The new volume unit</param>
        public void UnitChanged(SyringeVolumeUnit syringeVolumeUnit)
        {
            if (syringeVolumeUnit != Unit)
            {
                if (syringeVolumeUnit == SyringeVolumeUnit.mL)
                {
                    Value = (Value / 100) * MaxSyringeVolume;
                }
                else
                {
                    Value = (Value * 100) / MaxSyringeVolume;
                }

                Unit = syringeVolumeUnit;
            }
        }

        /// <summary>
        /// The volume unit
        /// </summary>
        public SyringeVolumeUnit Unit { get; set; }
        /// <summary>
        /// The volume provided by the 100% of the Syringe
        /// </summary>
        public double MaxSyringeVolume { get; set; }
        /// <summary>
        /// Converts the current volume to a volume expressed in milliliters
        /// </summary>
        /// <returns></returns>
        public double TomL()
        {
            switch (Unit)
            {
                case SyringeVolumeUnit.mL:
                    return Value;
                case SyringeVolumeUnit.Percent:
                    return (Value * MaxSyringeVolume) / 100;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Converts the current volume to a volume expressed in Percentage
        /// </summary>
        /// <returns></returns>
        public double ToPercent()
        {
            switch (Unit)
            {
                case SyringeVolumeUnit.mL:
                    return (Value * 100) / MaxSyringeVolume;
                case SyringeVolumeUnit.Percent:
                    return Value;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Contains all of the information on a specified size and/or 
    /// model of syringe
    /// </summary>
    public class SyringeParameters
    {

        /// <summary>Name or type of syringe. For example 5mL, 10mL, 25mL, 50mL.</summary>
        public String Name
        {
            get;
            set;
        }
        /// <summary>Volume (in milliliters).</summary>
        public Double Volume
        {
            get;
            set;
        }
        /// <summary>Filling flow rate (in millimeters/minute).</summary>
        public Double FillingFlowRate
        {
            get;
            set;
        }
        /// <summary>Emptying flow rate (in millimeters/minute).</summary>
        public Double EmptyingFlowRate
        {
            get;
            set;
        }
        /// <summary>Delivering flow rate (in millimeters/minute).</summary>
        public Double DeliveringFlowRate
        {
            get;
            set;
        }
        /// <summary>
        /// Offset Stroke(in millimeters).
        ///  The distance between the start stroke mark
        ///  and the upper end of the 'inox' piston of the syringe
        ///  obtained for a volume of 100% of syringe
        /// </summary>
        public Double OffsetStroke
        {
            get;
            set;
        }
        /// <summary>
        /// Stroke of the syringe.
        ///  The distance from the start stroke mark to the stop stroke mark 
        ///  obtained for a volume of 100% of syringe
        /// </summary>
        public Double Stroke
        {
            get;
            set;
        }
        /// <summary>
        /// Get a human readable string rappresentation of the objecty
        /// </summary>
        /// <returns>A human readable string rappresentation of the objecty</returns>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Represents a numeric input
    /// </summary>
    public class NumericInput<T>
        where T : struct
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public T Value { get; set; }

        /// <summary>
        /// Gets the resolution.
        /// </summary>
        /// <value>The resolution.</value>
        public Resolution Resolution { get; set; }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        public T Minimum { get; set; }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        public T Maximum { get; set; }

        /// <summary>
        /// Gets the available units.
        /// </summary>
        /// <value>The available unit.</value>
        public IList<string> Units { get; set; }

        /// <summary>
        /// Gets the chosen unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets the information message.
        /// </summary>
        /// <value>The information message.</value>
        public string InformationMessage { get; set; }

        /// <summary>
        /// Gets the parameter's name.
        /// </summary>
        /// <value>
        /// The parameter's name.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the action to perform when this object is selected
        /// </summary>
        public Action ActionOnSelect { get; set; }
    }

    /// <summary>
    /// Contains pH buffer mathematics
    /// </summary>
    public abstract class pHBuffer
    {
        #region Equation properties

        /// <summary>
        /// Gets the buffer type.
        /// </summary>
        /// <value>The type of the buffer.</value>
        public abstract pHBufferType BufferType { get; }

        /// <summary>
        /// Gets A in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public abstract double A { get; }

        /// <summary>
        /// Gets B in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public abstract double B { get; }

        /// <summary>
        /// Gets C in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public abstract double C { get; }

        /// <summary>
        /// Gets D in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public abstract double D { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the buffer described by this type.
        /// </summary>
        /// <param name="type">The buffer type.</param>
        /// <returns></returns>
        public static pHBuffer GetBuffer(pHBufferType type)
        {
            switch (type)
            {
                case pHBufferType.ColorCoded4:
                    return new ColorCodedPH4();
                case pHBufferType.ColorCoded7:
                    return new ColorCodedPH7();
                case pHBufferType.ColorCoded10:
                    return new ColorCodedPH10();
                case pHBufferType.DIN1:
                    return new DinPH1();
                case pHBufferType.DIN4:
                    return new DinPH4();
                case pHBufferType.DIN9:
                    return new DinPH9();
                case pHBufferType.IUPAC1:
                    return new IUPACBufferPH1();
                case pHBufferType.IUPAC4:
                    return new IUPACBufferPH4();
                case pHBufferType.IUPAC6:
                    return new IUPACBufferPH6();
                case pHBufferType.IUPAC7:
                    return new IUPACBufferPH7();
                case pHBufferType.IUPAC9:
                    return new IUPACBufferPH9();
                case pHBufferType.IUPAC10:
                    return new IUPACBufferPH10();
                case pHBufferType.IUPAC12:
                    return new IUPACBufferPH12();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Calculates the pH given the specified sample temperature.
        /// </summary>
        /// <param name="sampleTemperature">The sample temperature in degree celsius.</param>
        /// <returns></returns>
        public double CalculatePH(Celsius sampleTemperature)
        {
            double sampleTemperatureInKelvin = sampleTemperature.ConvertTo(TemperatureUnit.Kelvin);
            return (A / sampleTemperatureInKelvin) + B + (C * sampleTemperatureInKelvin) + (D * sampleTemperatureInKelvin * sampleTemperatureInKelvin);
        }

        /// <summary>
        /// Determines if the specified temperature in within the valid range for the current buffer.
        /// </summary>
        /// <param name="temperature">The temperature.</param>
        /// <returns></returns>
        public bool IsTemperatureInRange(Celsius temperature)
        {
            return temperature.ConvertTo(TemperatureUnit.Celsius) >= MinimumTemperatureCelsius &&
                   temperature.ConvertTo(TemperatureUnit.Celsius) <= MaximumTemperatureCelsius;
        }

        /// <summary>
        /// Determines if the buffer ispH is acceptable for this temperature.
        /// </summary>
        /// <param name="pH">The pH.</param>
        /// <param name="temperature">The temperature.</param>
        /// <returns></returns>
        public pHAcceptationResult IspHAcceptable(double pH, Celsius temperature)
        {
            var result = new pHAcceptationResult();
            result.IsTemperatureInRange = IsTemperatureInRange(temperature);

            double computedpH = CalculatePH(temperature);

            result.IspHAcceptable = Math.Abs(pH - computedpH) <= 298.5 / (temperature.ConvertTo(TemperatureUnit.Kelvin));

            return result;
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Minimums the temperature.
        /// </summary>
        /// <value>The minimum temperature.</value>
        public virtual double MinimumTemperatureCelsius
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Maximums the temperature.
        /// </summary>
        /// <value>The maximum temperature.</value>
        public virtual double MaximumTemperatureCelsius
        {
            get
            {
                return 95;
            }
        }

        #endregion
    }

    /// <summary>
    /// Color-Coded/NIST pH4.01 buffer
    /// </summary>
    /// <remarks>NIST: National Institute of Standards and Technology</remarks>
    public sealed class ColorCodedPH4 : pHBuffer
    {
        #region Public properties

        /// <summary>
        /// Gets the buffer type.
        /// </summary>
        /// <value>The type of the buffer.</value>
        public override pHBufferType BufferType
        {
            get { return pHBufferType.ColorCoded4; }
        }

        /// <summary>
        /// Gets A in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double A
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets B in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double B
        {
            get { return 6.6146; }
        }

        /// <summary>
        /// Gets C in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double C
        {
            get { return -0.018509; }
        }

        /// <summary>
        /// Gets D in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double D
        {
            get { return 3.2721E-05; }
        }

        #endregion
    }

    /// <summary>
    /// Color Coded/NIST pH Buffer (6.865) 
    /// </summary>
    public sealed class ColorCodedPH7 : pHBuffer
    {
        /// <summary>
        /// Gets the buffer type.
        /// </summary>
        /// <value>The type of the buffer.</value>
        public override pHBufferType BufferType
        {
            get { return pHBufferType.ColorCoded7; }
        }

        /// <summary>
        /// Gets A in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double A
        {
            get { return 1722.78; }
        }

        /// <summary>
        /// Gets B in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double B
        {
            get { return -3.6787; }
        }

        /// <summary>
        /// Gets C in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double C
        {
            get { return 0.016436; }
        }

        /// <summary>
        /// Gets D in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double D
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// Color Coded/NIST pH Buffer (10.02) 
    /// </summary>
    public sealed class ColorCodedPH10 : pHBuffer
    {
        #region Public properties

        /// <summary>
        /// Gets the buffer type.
        /// </summary>
        /// <value>The type of the buffer.</value>
        public override pHBufferType BufferType
        {
            get { return pHBufferType.ColorCoded10; }
        }

        /// <summary>
        /// Maximums the temperature.
        /// </summary>
        /// <value>The maximum temperature.</value>
        public override double MaximumTemperatureCelsius
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        /// Gets A in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double A
        {
            get { return 2557.1; }
        }

        /// <summary>
        /// Gets B in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double B
        {
            get { return -4.2846; }
        }

        /// <summary>
        /// Gets C in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double C
        {
            get { return 0.019185; }
        }

        /// <summary>
        /// Gets D in pH = A/T + B + CxT + DxTxT 
        /// </summary>
        public override double D
        {
            get { return 0; }
        }

        #endregion
    }
}
