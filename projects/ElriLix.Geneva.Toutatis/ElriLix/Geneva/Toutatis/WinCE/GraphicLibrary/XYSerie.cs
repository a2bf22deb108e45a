/*
 * Wraps a Renvaren NumericSeries so it can be plotted either as a line of measured values or, through
 * the internal constructor, as a single highlighted marker point. The values live in the private
 * list _points. Each add or insert copies the whole list into a new array, pushes that array into
 * Series.Values and then raises ValuesAdded. Visibility and axis choice are both stored in
 * Series.DisplayType, and the Visible setter raises VisibilityChanged. Initialize must run before
 * Name, Color or any other property is touched, because they all forward to Series.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using Renvaren.Drawing;
    using Renvaren.UICharts;

    /// <summary>
    /// Defines an ordinate serie that is an X Y series of values.
    /// <para>Specification 10.2.3 for the control element.</para>
    /// </summary>
    public sealed class XYSerie
    {
        #region fields
        /// <summary>The event handler for the value added.</summary>
        private EventHandler _valuesAdded = delegate { };
        
        /// <summary>The event handler for the visibility.</summary>
        private EventHandler _visibilityChanged = delegate { };

        /// <summary>True if the serie is a marker serie.</summary>
        private readonly bool _isMarker;

        /// <summary>The points to be drawn.</summary>
        private readonly List<double> _points;

        /// <summary>True if the serie is displayed on the secondary axis.</summary>
        private bool _isSecondaryAxis;
        #endregion

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="XYSerie"/> class.
        /// </summary>
        /// <param name="name">The lengend text of the serie.</param>
        /// <param name="color">The color to display the serie, the marker should have the same color.</param>
        public XYSerie(string name, Color color)
            : this(name, color, new List<double>(50))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XYSerie"/> class.
        /// </summary>
        /// <param name="name">The lengend text of the serie.</param>
        /// <param name="color">The color to display the serie, the marker should have the same color.</param>
        /// <param name="values">The values of the serie.</param>
        public XYSerie(string name, Color color, IEnumerable<double> values)
        {
            // The list constructor copies the given values, so later changes to the caller's
            // collection do not reach the chart. A null argument throws ArgumentNullException
            // here. _points is the only store of values, and Series.Values is always rebuilt from
            // it.
            _points = new List<double>(values);

            // This call must come before the Name and Color assignments. Those properties forward
            // to Series, which is null until Initialize creates it.
            Initialize();

            // Initialize set the defaults "SeriesY" and Lime, and these two lines overwrite them
            // with the caller's values.
            Name = name;
            Color = color;
            // Ordinary series stay out of the legend. Only the marker constructor switches the
            // legend entry back on.
            Series.ShowInLegend = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XYSerie" /> class ( class for markers ).
        /// </summary>
        /// <param name="marker">An ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYMarker to display.</param>
        /// <param name="markerIndex">The index of the marker on the serie ( x axis ).</param>
        internal XYSerie(XYMarker marker, int markerIndex)
            : this(marker.Name, marker.Color, new List<double>(markerIndex))
        {
            // The readonly flag can still be set here because this is a constructor body. It runs
            // after the chained constructor has built Series from an empty list.
            _isMarker = true;
            // The chained call received new List<double>(markerIndex), which is an empty list with
            // that capacity, so _points starts empty. This loop adds markerIndex + 1 copies of
            // YValue. For example, markerIndex 3 gives four equal points at indices 0 to 3. A
            // negative markerIndex has already thrown in the List capacity constructor.
            for (int i = 0; i <= markerIndex; ++i)
            {
                _points.Add(marker.YValue);
            }

            // Series.Values still holds the empty array built in Initialize, so the filled list
            // must be pushed again. ValuesAdded is not raised for a marker.
            Values = _points.ToArray();
            Series.Labels.DisplayType = PointDisplayType.VisibleForSelectedPoint;
            // The marker is drawn as columns with a value label, not as the line that
            // Initialize chose.
            Series.ViewType = ViewType.Column;
            // The selected point takes the series colour and is drawn as a circle of radius 5.
            // SelectedIndex is markerIndex, which is the last of the repeated points.
            Series.SelectedColor = Color;
            Series.Markers.SelectedRadius = 5;
            Series.Markers.Type = MarkerType.Circle;
            Series.Markers.DisplayType = PointDisplayType.VisibleForSelectedPoint;
            Series.SelectedIndex = markerIndex;
            Series.ShowInLegend = true;
            // The coordinates appear only when both labels are non-empty. For example, Name "EP1"
            // with XLabel "12.5" and YLabel "250" gives "EP1: 12.5, 250", while a missing YLabel
            // gives just "EP1".
            if( string.IsNullOrEmpty(marker.XLabel) || string.IsNullOrEmpty(marker.YLabel))
            {
                Series.LegendText = string.Format(CultureInfo.CurrentCulture, "{0}", marker.Name);
            }
            else
            {
                Series.LegendText = string.Format(CultureInfo.CurrentCulture, "{0}: {1}, {2}", marker.Name, marker.XLabel, marker.YLabel);
            }
        }
    #endregion

        #region events
        /// <summary>
        /// Occurs when we add value to the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public event EventHandler ValuesAdded
        {
            // The backing field starts as an empty delegate, and outside code cannot remove that
            // delegate. The field therefore never becomes null, and OnValuesAdded can invoke it
            // without a null check.
            add { _valuesAdded += value; }
            remove { _valuesAdded -= value; }
        }

        /// <summary>
        /// Occurs when we change the visibility propertyof the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public event EventHandler VisibilityChanged
        {
            add { _visibilityChanged += value; }
            remove { _visibilityChanged -= value; }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the Name.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public string Name
        {
            // Name and Color keep no copy of their own. They read and write the wrapped Series
            // directly.
            get { return Series.Name; }
            set { Series.Name = value; }
        }

        /// <summary>
        /// Gets or sets the color of the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public Color Color
        {
            get { return Series.Color; }
            set { Series.Color = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the serie is displayed on the secondary axis.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public bool SecondaryAxisDisplay
        {
            get
            {
                return _isSecondaryAxis;
            }

            set
            {
                // _isSecondaryAxis must be updated before Visible is set, because the Visible
                // setter reads SecondaryAxisDisplay to pick PrimaryData or SecondaryData.
                _isSecondaryAxis = value;
                Series.IsSecondary = value;
                // Any assignment, including false, makes the series visible and raises
                // VisibilityChanged. This also happens once during Initialize, when only the empty
                // delegate is attached.
                Visible = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the serie is visible on the chart.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public bool Visible
        {
            get
            {
                // Visibility is not stored separately. It is derived from DisplayType, and any
                // value other than the two data types counts as hidden. A marker series also
                // starts with DisplayType PrimaryData, so it reports visible.
                return Series.DisplayType == DisplayType.PrimaryData ||
                                Series.DisplayType == DisplayType.SecondaryData;
            }

            set
            {
                if (value)
                {
                    // With the secondary axis on, a visible series uses SecondaryData; otherwise
                    // it uses PrimaryData.
                    Series.DisplayType = SecondaryAxisDisplay ? DisplayType.SecondaryData : DisplayType.PrimaryData;
                }
                else
                {
                    Series.DisplayType = DisplayType.Hidden;
                }

                // The event is raised on every assignment, even when the value does not change.
                OnVisibilityChanged();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the serie is an ordinate serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public bool IsOrdinate
        {
            get
            {
                // Marker series never count as ordinate series, and neither do hidden ones. For
                // example, a visible series on the secondary axis that is not a marker returns
                // true.
                return (!_isMarker && (Series.DisplayType == DisplayType.PrimaryData || Series.DisplayType == DisplayType.SecondaryData));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the serie is a marker serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public bool IsMarker
        {
            get { return _isMarker; }
        }

        /// <summary>
        /// Gets or sets the values of the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        public double[] Values
        {
            get
            {
                // The getter returns the array last pushed into Series, which every mutator
                // rebuilds from _points.
                return Series.Values;
            }

            private set
            {
                Series.Values = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Adds a value to the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        /// <param name="value">The value to add.</param>
        public void AddValue(double value)
        {
            // Every add copies the whole list into a new array, so each call costs time
            // proportional to the series length. Fifty single adds allocate arrays of 1 to 50
            // elements.
            _points.Add(value);
            Values = _points.ToArray();
            OnValuesAdded();
        }

        /// <summary>
        /// Inserts a value to the serie.
        /// <para>Specification 11.2.7 for the element.</para>
        /// </summary>
        /// <param name="index">The index where we want to add the value.</param>
        /// <param name="value">The value to add.</param>
        internal void InsertValue(int index, double value)
        {
            // The index must lie between 0 and the current count, or List.Insert throws
            // ArgumentOutOfRangeException. An insert raises ValuesAdded, the same event as an add.
            _points.Insert(index, value);
            Values = _points.ToArray();
            OnValuesAdded();
        }

        /// <summary>
        /// Adds several values to the serie.
        /// <para>Specification 10.2.3 for the control element.</para>
        /// </summary>
        /// <param name="values">The values to add.</param>
        public void AddValues(IEnumerable<double> values)
        {
            // A null sequence throws here. An empty sequence still rebuilds the array and raises
            // ValuesAdded.
            _points.AddRange(values);
            Values = _points.ToArray();
            OnValuesAdded();
        }
        #endregion

        #region internal properties
        /// <summary>
        /// Gets the Renvaren.UICharts.NumericSeries that represents the serie.
        /// </summary>
        internal NumericSeries Series
        {
            get;
            private set;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Initializes the serie.
        /// </summary>
        private void Initialize()
        {
            // Series is created with default name, colour, line display and line view. Its
            // values come from _points, which the public constructor has already filled.
            Series = new NumericSeries
            {
                Color = Color.Lime,
                DisplayType = DisplayType.PrimaryData,
                Name = "SeriesY",
                ViewType = ViewType.Line,
                Values = _points.ToArray()
            };
            // This font applies to the point labels, which are shown on marker series.
            Series.Labels.Font = new Font("Tahoma", 7.0f, FontStyle.Bold);
            // The assignment goes through the property setter rather than the field. That sets
            // DisplayType to Line and raises VisibilityChanged once.
            SecondaryAxisDisplay = false;
        }

        /// <summary>
        /// Raises the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYSerie.ValuesAdded event.
        /// </summary>
        private void OnValuesAdded()
        {
            _valuesAdded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.XYSerie.VisibilityChanged event.
        /// </summary>
        private void OnVisibilityChanged()
        {
            _visibilityChanged(this, EventArgs.Empty);
        }
        #endregion

        #region public methods ( override )
        /// <summary>
        /// Returns a string that represents the <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A string that represents the System.Object.
        /// </returns>
        public override string ToString()
        {
            // The arguments are reordered, so the kind ({4}) comes before the axis. An example
            // result is "Serie 'pH', 12 pts, ordinate, 1st axis, visible". The point count is
            // taken from _points, not from Series.Values.
            return string.Format("Serie '{0}', {1} pts, {4}, {2}, {3}", this.Name, _points.Count, this.SecondaryAxisDisplay ? "2nd axis" : "1st axis", this.Visible ? "visible" : "hidden", this.IsMarker ? "marker" : "ordinate");
        }
        #endregion
    }
}
