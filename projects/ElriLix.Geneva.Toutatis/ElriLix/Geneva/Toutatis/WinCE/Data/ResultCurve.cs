using System.Collections.Generic;
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Represents a result curve.
    /// </summary>
    public class ResultCurve
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCurve"/> class.
        /// </summary>
        public ResultCurve() : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCurve"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ResultCurve(string name) : this(name, CurveAbscisseType.Unknown, CurveOrdinateType.Unknown)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultCurve"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="abscisseType">The volume unit.</param>
        /// <param name="ordinateType">Type of the ordinate.</param>
        public ResultCurve(string name, CurveAbscisseType abscisseType, CurveOrdinateType ordinateType)
        {
            this.Name = name;
            this.AbsisseType = abscisseType;
            this.OrdinateType = ordinateType;
            this.Ordinates = new List<Double>();
            this.Potentials = new List<Double>();
            this.Volumes = new List<Double>();
            this.Times = new List<double>();
            this.Temperatures = new List<double>();
        }

        /// <summary>
        /// Adds the point.
        /// </summary>
        /// <param name="point">The measurement point.</param>
        public void AddPoint(ResultCurvePoint point)
        {
            Ordinates.Add(point.Ordinate);
            Volumes.Add(point.Volume);
            Times.Add(point.Time);
            Potentials.Add(point.Potential);
            Temperatures.Add(point.Temperature);
        }

        /// <summary>
        /// Name of the curve.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the abscisse type.
        /// </summary>
        /// <value>The abscisse type.</value>
        public CurveAbscisseType AbsisseType { get; set; }

        /// <summary>
        /// Gets or sets the type of the ordinate.
        /// </summary>
        /// <value>The type of the ordinate.</value>
        public CurveOrdinateType OrdinateType { get; set; }

        /// <summary>
        /// Gets or sets the measurement values.
        /// </summary>
        /// <value>The measurements.</value>
        public List<Double> Ordinates { get; set; }

        /// <summary>
        /// Gets or sets the potential values.
        /// </summary>
        /// <value>The measurements.</value>
        public List<Double> Potentials { get; set; }

        /// <summary>
        /// Gets or sets the volumes.
        /// </summary>
        /// <value>The volumes.</value>
        public List<Double> Volumes { get; set; }
        /// <summary>
        /// Gets or sets the times.
        /// </summary>
        /// <value>The times.</value>
        public List<Double> Times { get; set; }

        /// <summary>
        /// Gets or sets the temperatures.
        /// </summary>
        /// <value>The temperatures.</value>
        public List<double> Temperatures { get; set; }
    }
}
