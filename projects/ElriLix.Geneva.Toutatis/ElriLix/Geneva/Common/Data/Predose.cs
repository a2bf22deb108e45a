using System;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    /// <summary>
    /// Holds data used for pre-dosing volumes or to stop at a specified ordinate.
    /// </summary>
    public class Predose
    {
        #region Constructors

        public Predose()
        {
            Type = PredoseType.None;
            Volume = 0d;
            Ordinate = new PredoseOrdinateParameters { Value = 0d, Speed = 10d };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the type of this instance (predose or ordinate).
        /// </summary>
        /// <value>The type.</value>
        public PredoseType Type { get; set; }

        private double _volume;
        
        /// <summary>
        /// Gets or sets a value indicating how much volume to predose.
        /// 0 value indicates NONE
        /// </summary>
        /// <value>The volume.</value>
        public double Volume { get { return _volume; } 
            set
            {
                if (Double.IsNaN(value) || (value < 0))
                    throw new ArgumentOutOfRangeException("value", "Volume should be positive or null");
                _volume = value; 
            }
        }

        /// <summary>
        /// Gets or sets the parameters used to stop at an ordinate.
        /// </summary>
        /// <value>The ordinate parameters.</value>
        public PredoseOrdinateParameters Ordinate { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            switch (Type)
            {
                case PredoseType.None:
                    return "None";
                case PredoseType.Volume:
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.000} mL", Volume);
                default:
                    return Ordinate.ToString();
            }
        }
        #region Helpers        

        public override bool Equals(Object obj)
        {
            Predose other = obj as Predose;
            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(Type, other.Type);
            result &= EqualityHelper.AreEquals(Volume, other.Volume);
            result &= EqualityHelper.AreEquals(Ordinate, other.Ordinate);
            return result;
        }

        public override int GetHashCode()
        {
            var code = 17;
            code = EqualityHelper.AddToHashCode(code, Type);
            code = EqualityHelper.AddToHashCode(code, Volume);
            code = EqualityHelper.AddToHashCode(code, Ordinate);
            return code;
        }

        #endregion
        #endregion
    }

    public class PredoseOrdinateParameters
    {
        /// <summary>
        /// Gets or sets the ordinate to stop the titration at.
        /// </summary>
        /// <value>The ordinate.</value>
        public double Value { get; set; }

        private double _speed;
        /// <summary>
        /// Gets or sets the speed of delivering the volume before the ordinate is reached (in ml/min).
        /// </summary>
        /// <value>The speed.</value>
        public double Speed { get { return _speed; }
            set
            {
                if (Double.IsNaN(value) || (value < 0))
                    throw new ArgumentOutOfRangeException("value", "Ordinate delivering speed should be positive or null");
                _speed = value;
            }
        }

        #region Helpers        

        public override bool Equals(Object obj)
        {
            PredoseOrdinateParameters other = obj as PredoseOrdinateParameters;
            if (other == null)
                return false;

            var result = true;
            result &= EqualityHelper.AreEquals(Value, other.Value);
            result &= EqualityHelper.AreEquals(Speed, other.Speed);
            return result;
        }
        public override int GetHashCode()
        {
            var code = 17;
            code = EqualityHelper.AddToHashCode(code, Value);
            code = EqualityHelper.AddToHashCode(code, Speed);
            return code;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Ordinate Value: {0:0.000}, Speed: {1:0.000}", Value, Speed);
        }

        #endregion
    }
}
