using System;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents an analysis method.
    /// </summary> 
    [XmlInclude(typeof(TitrantCalibrationMethod))]
    [XmlInclude(typeof(AnalysisTitrationMethod))]
    public class AnalysisMethod : Method
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisMethod"/> class.
        /// </summary> 
        protected AnalysisMethod()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisMethod" /> class.
        /// </summary>
        /// <param name="addition">The addition.</param>
        protected AnalysisMethod(AdditionParameters addition)
        { 
            this.Addition = addition;
        }

        /// <summary>
        /// The Titrant usage ID.
        /// </summary>
        public string TitrantUsageId { get; set; }
        /// <summary>
        /// Measurement type.
        /// </summary> 
        public TitrationMeasurementType MeasurementType { get; set; }
        /// <summary>
        /// Titering parameters.
        /// </summary> 
        public AdditionParameters Addition { get; set; }

        /// <summary>
        /// Detection parameters.
        /// </summary> 
        public DetectionParameters Detection { get; set; }

        /// <summary>
        /// To ordinate parameters.
        /// </summary>
        /// <returns>To ordinate parameters.</returns>
        public OrdinateParameters GetOrdinateParameters()
        {
            OrdinateParameters ordinateParameters;

            switch (this.MeasurementType)
            {
                case TitrationMeasurementType.pH:
                    ordinateParameters.Unit = "pH";
                    ordinateParameters.Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals;
                    ordinateParameters.Scale = new Range(0, 14);
                    break;
                case TitrationMeasurementType.mV:
                    ordinateParameters.Unit = "mV";
                    ordinateParameters.Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals;
                    ordinateParameters.Scale =  (Addition is KFAdditionParameters) ? new Range(-1500, 1500) : new Range(-1200, 1200);
                    break;
                case TitrationMeasurementType.uA:
                    ordinateParameters.Unit = "µA";
                    ordinateParameters.Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals;
                    ordinateParameters.Scale = new Range(-200, 200);
                    break;
                case TitrationMeasurementType.uSperCm:
                    ordinateParameters.Unit = "µS/cm";
                    ordinateParameters.Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals;
                    ordinateParameters.Scale = new Range(0, 99999);
                    break;
                default:
                    ordinateParameters.Unit = string.Empty;
                    ordinateParameters.Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals;
                    ordinateParameters.Scale = new Range();
                    break;
            }

            return ordinateParameters;
        }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// True in case of equality.
        /// </returns>
        public override bool Equals(object obj)
        {
            var theOther = obj as AnalysisMethod;
            if (theOther == null)
            {
                return false;
            }
            bool isSameObject = base.Equals(obj);
            isSameObject &= EqualityHelper.AreEquals(this.MeasurementType, theOther.MeasurementType);
            isSameObject &= EqualityHelper.AreEquals(this.Addition, theOther.Addition);
            isSameObject &= EqualityHelper.AreEquals(this.Detection, theOther.Detection);
            return isSameObject;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.MeasurementType);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Addition);
            hashCode = EqualityHelper.AddToHashCode(hashCode, this.Detection);
            return hashCode;
        }

        /// <summary>
        /// Ordinate parameters.
        /// </summary>
        public struct OrdinateParameters
        {
            /// <summary>
            /// unit.
            /// </summary> 
            public string Unit;
            /// <summary>
            /// resolution.
            /// </summary> 
            public Resolution Resolution;
            /// <summary>
            /// Scale.
            /// </summary> 
            public Range Scale;
        } 
    }
}
