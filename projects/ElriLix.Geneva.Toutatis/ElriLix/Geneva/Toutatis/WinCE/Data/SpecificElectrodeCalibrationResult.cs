using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents a specific electrode calibration result.
    /// </summary>
    [XmlInclude(typeof (ConductivityElectrodeCalibrationResult))]
    [XmlInclude(typeof (LDOElectrodeCalibrationResult))]
    [XmlInclude(typeof (pHElectrodeCalibrationResult))]
    [XmlInclude(typeof (ISEElectrodeCalibrationResult))]
    public abstract class SpecificElectrodeCalibrationResult
    {
        /// <summary>
        /// Gets the magnitudes.
        /// </summary>
        /// <value>The magnitudes.</value>
        protected internal abstract IEnumerable<string> ResultsRepresentation { get; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public abstract override string ToString();

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificElectrodeCalibrationResult"/> class.
        /// </summary>
        public SpecificElectrodeCalibrationResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificElectrodeCalibrationResult"/> class.
        /// </summary>
        /// <param name="date">The date.</param>
        protected SpecificElectrodeCalibrationResult(DateTime date) 
        {
            this.Date = date;
        }

        /// <summary>
        /// Generated description for the database
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the calibration date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; set; }


        /// <summary>
        /// Gets a value indicating whether the last calibration has expired.
        /// </summary>
        /// <value><c>true</c> if expired; otherwise, <c>false</c>.</value>
        public virtual bool Expired()
        {
            return false;
        }

        internal static string FormatResultRepresentation(string name, Magnitude magnitude)
        {
            string labelName = string.IsNullOrEmpty(name) ? magnitude.TypeName : name;
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", labelName, magnitude);
        }
    }
}
