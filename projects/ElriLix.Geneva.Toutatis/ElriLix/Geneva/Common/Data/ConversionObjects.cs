namespace ElriLix.Geneva.Common.Data
{
    #region using derictivs

    using System;
    using System.Globalization;
    using System.Xml.Serialization;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion


    /// <summary>
    /// A magnitude is a physical quantity which quantifies the different properties of matter,
    /// like current, voltage,... This is an abstract class and is the base for any magnitude used in
    /// the software. It is made to ensure that the value contains in the magnitude is coherent
    /// with the IEEE standard 754. This standard specify that a double can contains 3 special values:
    /// NaN, infinity and minus infinity. We chose these values to say that a magnitude value is:
    ///		NaN : notValid ('---' displayed)
    ///		Infinity : overWhiteRange ('###' displayed)
    ///		Minus Infinity : underWhiteRange ('###' displayed)
    /// </summary>
    [XmlInclude(typeof(Conductivity))]
    [XmlInclude(typeof(EquationMagnitude))]
    [XmlInclude(typeof(pH))]
    [XmlInclude(typeof(Constant))]
    [XmlInclude(typeof(Conductance))]
    [XmlInclude(typeof(Current))]
    [XmlInclude(typeof(ResultConcentration))]
    [XmlInclude(typeof(TitrantConcentration))]
    [XmlInclude(typeof(Voltage))]
    [XmlInclude(typeof(Temperature))]
    public abstract class MeasurementMagnitude : Magnitude
    {
        #region Props

        /// <summary>
        /// Gets the unit description.
        /// </summary>
        /// <value>The unit description.</value>
        public abstract string UnitDescription
        {
            get;
        }

        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// Creates an empty magnitude.
        /// </summary>
        protected MeasurementMagnitude()
        {
        }

        /// <summary>
        /// Creates an magnitude initialized by the given value.
        /// </summary>
        /// <param name="value">The initialisation value.</param>
        /// <param name="resolution">The resolution.</param>
        protected MeasurementMagnitude(double value, Resolution resolution)
            : base(value, resolution)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>
        /// The string representation of the value of this instance.
        /// </returns>
        public override string ToString()
        {
            if (double.IsNaN(Value))
            {
                return "---";
            }

            if (double.IsInfinity(Value))
            {
                return "###";
            }

            return string.Format(
                CultureInfo.CurrentCulture,
                "{0} {1}",
                ResolutionHelper.ToString(Value, Resolution),
                UnitDescription);
        }

        #endregion
    }

    /// <summary>
    /// Constant object
    /// </summary>
    public class Constant : MeasurementMagnitude
    {
        #region Ctor/Dtor

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Constant()
        {
        }

        public Constant(double value)
            : this(value, Resolution.ThreeDecimals)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="resolution">The resolution.</param>
        public Constant(double value, Resolution resolution)
            : base(value, resolution)
        {
        }

        #endregion Ctor/Dtor

        #region Props

        public override string UnitDescription
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region ICloneable Membrs

        /// <summary>
        /// See <see cref="ICloneable.Clone"/>
        /// </summary>
        /// <returns>See <see cref="ICloneable.Clone"/></returns>
        public override object Clone()
        {
            return this.DeepCopy();
        }

        #endregion
    }

    /// <summary>
    /// pH object
    /// </summary>
    public class pH : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public pH()
        {
        }

        public pH(double value)
            : this(value, Resolution.ThreeDecimals)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="resolution">The resolution.</param>
        public pH(double value, Resolution resolution)
            : base(value, resolution)
        {
        }

        #endregion Ctor/Dtors

        #region Props

        public override string UnitDescription
        {
            get
            {
                return "pH";
            }
        }

        #endregion

        #region ICloneable Membrs

        /// <summary>
        /// See <see cref="ICloneable.Clone"/>
        /// </summary>
        /// <returns>See <see cref="ICloneable.Clone"/></returns>
        public override object Clone()
        {
            return this.DeepCopy();
        }

        #endregion
    }

    public class EquationMagnitude : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public EquationMagnitude()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EquationMagnitude class.
        /// </summary>
        /// <param name="value">Value to be used for the magnitude</param>
        /// <param name="resolution">Magnitude's resolution.</param>
        /// <param name="unit">Unit's label used for ToString method.</param>
        public EquationMagnitude(
            double value,
            string unit,
            Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        #endregion Ctor/Dtors

        #region Props

        /// <summary>
        /// Gets or sets the Unit label to use.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// See <see cref="MeasurementMagnitude.UnitDescription"/>
        /// </summary>
        public override string UnitDescription
        {
            get
            {
                return this.Unit;
            }
        }

        #endregion

        #region Methods

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (EquationMagnitude)this.DeepCopy();
            result.Unit = Unit;

            return result;
        }

        #endregion

        #endregion
    }

    public class ResultConcentration : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public ResultConcentration()
        {
        }

        public ResultConcentration(double value, ResultConcentrationUnit unit)
            : base(value, Resolution.ThreeDecimals)
        {
            this.Unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the ResultConcentration class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public ResultConcentration(double value, ResultConcentrationUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion Ctor/Dtors

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public ResultConcentrationUnit Unit { get; set; }

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(Unit);
            }
        }

        #endregion

        #region Methods

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (ResultConcentration)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion

        #endregion
    }

    public class Conductance : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Conductance()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Conductance class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Conductance(double value, ConductanceUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion (Of "Ctor/Dtors")

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public ConductanceUnit Unit { get; set; }

        /// <summary>
        /// Gets the Conductance value in Siemens
        /// </summary>
        public double Siemens
        {
            get
            {
                switch (Unit)
                {
                    case ConductanceUnit.nS:
                        return Value / Math.Pow(10, 9);

                    case ConductanceUnit.uS:
                        return Value / Math.Pow(10, 6);

                    case ConductanceUnit.mS:
                        return Value / 1000;

                    case ConductanceUnit.S:
                        return Value;

                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Gets the Conductance value in milliSiemens
        /// </summary>
        public double MilliSiemens
        {
            get
            {
                switch (Unit)
                {
                    case ConductanceUnit.nS:
                        return Value / Math.Pow(10, 6);

                    case ConductanceUnit.uS:
                        return Value / Math.Pow(10, 3);

                    case ConductanceUnit.mS:
                        return Value;

                    case ConductanceUnit.S:
                        return Value * Math.Pow(10, 3);

                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Description of the Unit.
        /// </summary>
        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(Unit);
            }
        }

        #endregion (Of "Props")

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (Conductance)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion (Of "ICloneable Members")
    }

    /// <summary>
    /// Represent a conductivity value
    /// </summary>
    public class Conductivity : MeasurementMagnitude
    {
        #region Props

        #region Compensation

        /// <summary>
        /// Gets or sets the type of the compensation.
        /// </summary>
        /// <value>The type of the compensation.</value>
        public ConductivityTemperatureCompensationType CompensationType { get; set; }

        /// <summary>
        /// Return or set the temperature used by the conductivity compensation
        /// </summary>
        public Celsius ReferenceTemperature { get; set; }

        /// <summary>
        /// Return or set the temperature coefficient use by the conductivity compensation
        /// </summary>
        public double TemperatureCoefficient { get; set; }

        #endregion

        #endregion

        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Conductivity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Conductivity class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Conductivity(double value, ConductivityUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public ConductivityUnit Unit { get; set; }

        /// <summary>
        /// Gets the conductivity value expressed in SiemensPerMeter.
        /// </summary>
        /// <value>The conductivity value expressed in SiemensPerMeter.</value>
        private double SiemensPerMeter
        {
            get
            {
                switch (Unit)
                {
                    case ConductivityUnit.uSPerCm:
                        return Value / 10000;

                    case ConductivityUnit.mSPerCm:
                        return Value / 10;

                    case ConductivityUnit.SPerCm:
                        return Value * 100;

                    case ConductivityUnit.SPerM:
                        return Value;

                    default:
                        return double.NaN;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Calculate the new conductivity value with the given unit and return it.
        /// </summary>
        /// <param name="unit">Given conductivity unit.</param>
        /// <returns>The calculate conductivity value.</returns>
        public double ConvertTo(ConductivityUnit unit)
        {
            switch (unit)
            {
                case ConductivityUnit.uSPerCm:
                    return SiemensPerMeter * 10000;

                case ConductivityUnit.mSPerCm:
                    return SiemensPerMeter * 10;

                case ConductivityUnit.SPerCm:
                    return SiemensPerMeter / 100;

                case ConductivityUnit.SPerM:
                    return SiemensPerMeter;

                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// Description of the Unit.
        /// </summary>
        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(Unit);
            }
        }
        #endregion

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (Conductivity)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Represents a voltage value
    /// </summary>
    public class Voltage : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Voltage()
        {
        }

        public Voltage(double value)
            : this(value, VoltageUnit.mV, Resolution.OneDecimal)
        {
        }

        public Voltage(double value, VoltageUnit unit)
            : this(value, unit, Resolution.OneDecimal)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Voltage class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Voltage(double value, VoltageUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion Ctor/Dtors

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public VoltageUnit Unit { get; set; }

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(this.Unit);
            }
        }

        #endregion

        #region Methods

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (Voltage)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Object for current measurement (mA, uA, nA)
    /// </summary>
    public class Current : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Current()
        {
        }

        public Current(double value)
            : this(value, CurrentUnit.uA)
        {
        }

        public Current(double value, CurrentUnit unit)
            : this(value, unit, Resolution.ThreeDecimals)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Current class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public Current(double value, CurrentUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public CurrentUnit Unit { get; set; }

        #endregion

        #region Methods

        public double TouA()
        {
            double retVal = Value;
            switch (this.Unit)
            {
                case CurrentUnit.mA:
                    retVal *= 1000;
                    break;
                case CurrentUnit.nA:
                    retVal /= 1000;
                    break;
                case CurrentUnit.A:
                    retVal *= 1000000;
                    break;
                default:
                    break;
            }

            return retVal;
        }

        #endregion

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (Current)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(this.Unit);
            }
        }
    }

    /// <summary>
    /// Titrant concentration
    /// </summary>
    public class TitrantConcentration : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public TitrantConcentration()
        {
        }

        public TitrantConcentration(double value, TitrantUnit unit)
            : this(value, unit, Resolution.Integer)
        {
        }

        public TitrantConcentration(double value, TitrantUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        #endregion

        #region Props

        public TitrantUnit Unit { get; set; }

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(Unit);
            }
        }

        public TitrantShortUnit ShortTitrantUnit
        {
            get
            {
                switch (Unit)
                {
                    case TitrantUnit.eqPerL:
                        return TitrantShortUnit.N;

                    case TitrantUnit.meqPerL:
                        return TitrantShortUnit.mN;

                    case TitrantUnit.molPerL:
                        return TitrantShortUnit.M;

                    case TitrantUnit.mmolPerL:
                        return TitrantShortUnit.mM;

                    case TitrantUnit.mgPermL:
                        return TitrantShortUnit.mgPermL;

                    default:
                        throw new InvalidOperationException("Unit is not those expected");
                }
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            if (double.IsNaN(Value) || double.IsInfinity(Value))
            {
                return base.ToString();
            }

            return string.Format(
                CultureInfo.CurrentCulture,
                "{0} {1}",
                ResolutionHelper.ToString(Value, this.Resolution),
                EnumHelper.GetDescription(Unit));
        }

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (TitrantConcentration)this.DeepCopy();
            result.Unit = Unit;

            return result;
        }

        /// <summary>
        /// See <see cref="Object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">See <see cref="Object.Equals(object)"/></param>
        /// <returns>See <see cref="Object.Equals(object)"/></returns>
        public override bool Equals(object obj)
        {
            var toTest = obj as TitrantConcentration;

            if (toTest == null)
            {
                return false;
            }

            bool result = base.Equals(obj);

            result &= EqualityHelper.AreEquals(Unit, toTest.Unit);

            return result;
        }

        /// <summary>
        /// See <see cref="Object.GetHashCode()"/>
        /// </summary>
        /// <returns>See <see cref="Object.GetHashCode()"/></returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = EqualityHelper.AddToHashCode(hash, Unit);
            return hash;
        }
        #endregion
    }

    #region ResultVolume

    /// <summary>
    /// Result volume
    /// </summary>
    public class ResultVolume : MeasurementMagnitude
    {
        #region Ctor/Dtor

        /// <summary>
        /// Used for serialization
        /// </summary>
        public ResultVolume()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ResultVolume class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="resolution">The resolution.</param>
        public ResultVolume(double value, VolumeUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            Unit = unit;
        }

        #endregion (Of "Ctor/Dtor")

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public VolumeUnit Unit { get; set; }

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(Unit);
            }
        }

        #endregion (Of "Props")

        #region ICloneable Members

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (ResultVolume)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion (Of "ICloneable Members")
    }

    #endregion (Of "ResultVolume")

    /// <summary>
    /// Temperature object (°C, °F)
    /// </summary>
    public class Temperature : MeasurementMagnitude
    {
        #region Ctor/Dtors

        /// <summary>
        /// Used for serialization
        /// </summary>
        public Temperature()
        {
        }

        public Temperature(double value, TemperatureUnit unit, Resolution resolution)
            : base(value, resolution)
        {
            this.Unit = unit;
        }

        #endregion Ctor/Dtors

        #region Props

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public TemperatureUnit Unit { get; set; }

        public override string UnitDescription
        {
            get
            {
                return EnumHelper.GetDescription(this.Unit);
            }
        }

        #endregion

        #region Methods

        #region ICloneable Membrs

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>Deep copy of the instance.</returns>
        public override object Clone()
        {
            var result = (Temperature)this.DeepCopy();
            result.Unit = this.Unit;

            return result;
        }

        #endregion

        #endregion
    }

}
