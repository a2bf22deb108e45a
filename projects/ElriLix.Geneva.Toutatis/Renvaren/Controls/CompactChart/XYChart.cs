/*
 * Draws the shared frame of XY charts: a main axis along one direction, one or two value axes
 * across it, and the position of each data point along the main axis, leaving the series
 * themselves to DrawSeries overrides. DrawChart runs in a fixed order: PrepareChart, the main axis
 * range, choosing the primary and secondary axes from the visible series, their ranges, XPos,
 * series drawing inside an optional clip, then the axis annotation. Axes are created lazily and
 * forward their changes through OnPropertyChanged. Y1SeriesName and Y2SeriesName can name a series
 * whose cached range alone sets a value axis. Pointer queries turn the object under a point into
 * tooltip text or into the clicked series and index.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Base class for XY-chart types like <see cref="T:Renvaren.Controls.CompactChart.LineChart"/> or <see cref="T:Renvaren.Controls.CompactChart.BarChart"/>.
    /// </summary>
    public class XYChart : Chart
    {
        private Axis _MainAxis;
        private Axis _PrimaryAxis;
        private Axis _SecondaryAxis;
        /// <summary>
        /// Kept on the chart as well as on the axis, so a main axis created later by CreateAxis
        /// still gets the setting.
        /// </summary>
        private bool _CategoryAxis;
        private bool _isVertical;
        /// <summary>
        /// Pixel position of every data point along the main axis, filled in DrawChart before
        /// DrawSeries runs and reused while DataCount stays the same.
        /// </summary>
        protected int[] XPos;
        /// <summary>
        /// Series named by Y1SeriesName, or null; when set, its cached minimum and maximum fix the
        /// primary axis range.
        /// </summary>
        protected Series Y1Series;
        protected Series Y2Series;
        /// <summary>
        /// Empty means the axis has no named series, and the setters store null as this empty
        /// string.
        /// </summary>
        private string _y1seriesName = "";
        private string _y2seriesName = "";

        protected internal XYChart(CompactChart parent)
            : base(parent)
        {
        }

        #region Properties & Events

        /// <summary>
        /// Each axis forwards its PropertyChanged to the chart, so editing an axis counts as a
        /// change of the chart.
        /// </summary>
        protected virtual Axis CreateAxis(AxisType axisType)
        {
            Axis axis = new Axis();
            axis.PropertyChanged += new EventHandler(OnAxisChanged);
            if (axisType == AxisType.Main)
                axis.IsCategoryAxis = CategoryAxis;
            return axis;
        }
        private void OnAxisChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(e);
        }

        /// <summary>
        /// Gets the main axis of the chart. 
        /// </summary>
        /// <devdoc>Main axis is always displayed.</devdoc>
        public Axis MainAxis
        {
            get
            {
                // Created on first access, so merely reading the property creates the axis.
                if (_MainAxis == null)
                {
                    _MainAxis = CreateAxis(AxisType.Main);
                }
                return _MainAxis;
            }
        }

        /// <summary>
        /// Gets the primary axis of the chart. 
        /// </summary>
        public Axis PrimaryAxis
        {
            get
            {
                if (_PrimaryAxis == null)
                {
                    _PrimaryAxis = CreateAxis(AxisType.Primary);
                }
                return _PrimaryAxis;
            }
        }

        /// <summary>
        /// Gets the secondary axis of the chart. 
        /// </summary>
        public Axis SecondaryAxis
        {
            get
            {
                if (_SecondaryAxis == null)
                {
                    _SecondaryAxis = CreateAxis(AxisType.Secondary);
                }
                return _SecondaryAxis;
            }
        }

        /// <summary>
        /// Gets or sets if the main axis displayed categories rather than values.
        /// </summary>
        public virtual bool CategoryAxis
        {
            get
            {
                return _CategoryAxis;
            }
            set
            {
                if (_CategoryAxis != value)
                {
                    _CategoryAxis = value;
                    // An axis not created yet picks the value up in CreateAxis.
                    if (_MainAxis != null)
                    {
                        _MainAxis.IsCategoryAxis = value;
                    }
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Overrides
        public override string GetDisplayText(int x, int y)
        {
            // GetDataAt yields the object under the point; an Axis or a DataPoint gives text, and
            // anything else gives an empty string.
            object data = GetDataAt(x, y);
            Axis axis = data as Axis;
            if (axis != null)
            {
                // A vertical axis measures along y and a horizontal one along x.
                double number = axis.IsVertical ? axis.GetValue(y) : axis.GetValue(x);
                // The cast truncates toward zero, so a pointer value of 2.7 on a category axis
                // shows the text of independent value 2.
                if (axis.IsCategoryAxis)
                {
                    //create label
                    return IndependentSeries.GetText((int)number);
                }
                else
                {
                    //create number
                    return string.Format(axis.FormatString, number);
                }
            }
            DataPoint pt = data as DataPoint;
            if (pt != null)
            {
                //create point's label
                return pt.Series.GetText(pt.Index);
            }
            return "";
        }

        public override Series GetClickSeries(int x, int y)
        {
            object data = GetDataAt(x, y);
            DataPoint pt = data as DataPoint;
            if (pt != null)
                return pt.Series;
            // Null here and -1 in GetClickIndex mean the point did not hit a data point.
            return null;
        }

        public override int GetClickIndex(int x, int y)
        {
            object data = GetDataAt(x, y);
            DataPoint pt = data as DataPoint;
            if (pt != null)
                return pt.Index;
            return -1;
        }

        /// <summary>
        /// Indicates, whether the chart should display zero line on primary and secondary scale.
        /// </summary>
        protected virtual bool ShouldDisplayZero
        {
            get
            {
                // Handed to ComputeAxis for the primary and secondary axes; the main axis always
                // gets true.
                return true;
            }
        }
        #endregion

        #region Vertical

        public bool Vertical
        {
            get
            {
                return _isVertical;
            }
            set
            {
                if (_isVertical != value)
                {
                    // The main axis is laid out with this flag and the value axes with its
                    // inverse, so they always run at right angles.
                    _isVertical = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws the chart.
        /// </summary>
        /// <param name="graphics">Graphics for drawing.</param>
        /// <param name="seriesCollection">Collection of series for drawing.</param>
        /// <param name="chartArea">Area for chart drawing. The area does not include axis annotation</param>
        public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea)
        {
            //prepares series
            if (!PrepareChart(seriesCollection, chartArea))
            {
                //not enough space or data for drawing
                return;
            }
            Series series;

            Axis mainAxis = MainAxis;
            double min, max;
            // Only an automatic main axis is recomputed; a manual one keeps its range and is only
            // mapped onto the chart area.
            if (mainAxis.AxisComputation == AxisComputation.Automatic)
            {
                if (mainAxis.IsCategoryAxis)
                {
                    min = 0;
                    // With 5 data points the category range is 0 to 5 when CrossBetween is set and
                    // 0 to 4 when it is not.
                    max = DataCount - (mainAxis.CrossBetween ? 0 : 1);
                }
                else
                {
                    // A value-type main axis spans the cached range of the independent series.
                    min = IndependentSeries.Minimum;
                    max = IndependentSeries.Maximum;
                }
                mainAxis.ComputeAxis(min, max, true);
            }
            mainAxis.SetRange(chartArea, _isVertical);

            Axis primaryAxis = null;
            Axis secondaryAxis = null;
            //initialize axes if it is necessary
            int visibleCount = this.VisibleCount;
            int i;
            // Stops once both a primary and a secondary series have been seen, and fetches, and so
            // creates, only the axes in use. For visible series secondary, primary, primary, the
            // secondary axis is taken at i = 0 and the primary at i = 1, then the loop breaks; if
            // every series is primary, the secondary axis stays null.
            for (i = 0; i < visibleCount; i++)
            {
                series = VisibleSeries[i];
                if (series.IsSecondary)
                {
                    if (secondaryAxis == null)
                    {
                        secondaryAxis = SecondaryAxis;
                    }
                    if (primaryAxis == null)
                    {
                        continue;
                    }
                    break;
                }
                if (primaryAxis == null)
                {
                    primaryAxis = PrimaryAxis;
                }
                if (secondaryAxis != null)
                {
                    break;
                }
            }
            //if one of axes is automatic compute their range
            bool primaryAutomatic = primaryAxis != null && primaryAxis.AxisComputation == AxisComputation.Automatic;
            bool secondaryAutomatic = secondaryAxis != null && secondaryAxis.AxisComputation == AxisComputation.Automatic;
            if (primaryAutomatic || secondaryAutomatic)
            {
                // Non-dynamic automatic ranges start at 0 to 1 and only widen, so values 3 to 8
                // give 0 to 8, and values -2 to 0.5 give -2 to 1.
                double min1 = 0, max1 = 1;
                double min2 = 0, max2 = 1;
                // A dynamic-unit axis takes exactly the range of its named series, and the loop
                // below does not merge the visible series into it.
                if (primaryAxis != null && primaryAxis.IsDynamicUnit)
                {
                    min1 = Y1Series.Minimum;
                    max1 = Y1Series.Maximum;
                }
                if (secondaryAxis != null && secondaryAxis.IsDynamicUnit)
                {
                    min2 = Y2Series.Minimum;
                    max2 = Y2Series.Maximum;
                }
                for (int i2 = 0; i2 < visibleCount; i2++)
                {
                    series = VisibleSeries[i2];
                    if (series.IsSecondary)
                    {
                        if (secondaryAutomatic && !secondaryAxis.IsDynamicUnit)
                        {
                            if (series.Minimum < min2)
                                min2 = series.Minimum;
                            if (series.Maximum > max2)
                                max2 = series.Maximum;
                        }
                        continue;
                    }
                    else
                    {
                        if (primaryAutomatic && !primaryAxis.IsDynamicUnit)
                        {
                            if (series.Minimum < min1)
                                min1 = series.Minimum;
                            if (series.Maximum > max1)
                                max1 = series.Maximum;
                        }
                    }
                }
                // Axes with a manual computation keep their configured range.
                if (primaryAutomatic)
                {
                    primaryAxis.ComputeAxis(min1, max1, ShouldDisplayZero);
                }
                if (secondaryAutomatic)
                {
                    secondaryAxis.ComputeAxis(min2, max2, ShouldDisplayZero);
                }
            }
            // When only secondary series are visible, the secondary axis takes the primary
            // position and no second value axis is drawn.
            if (primaryAxis == null)
            {
                primaryAxis = secondaryAxis;
                secondaryAxis = null;
            }
            primaryAxis.SetRange(chartArea, !_isVertical);
            if (secondaryAxis != null)
            {
                secondaryAxis.SetRange(chartArea, !_isVertical);
            }

            //prepare positions of categories
            if (XPos == null || XPos.Length != DataCount)
            {
                // Reallocated only when the number of points changes.
                XPos = new int[DataCount];
            }
            for (i = 0; i < DataCount; i++)
            {
                if (mainAxis.IsCategoryAxis)
                {
                    // With CrossBetween the first category sits at 1, matching the 0 to DataCount
                    // range above, so 3 points map to positions 1, 2 and 3.
                    XPos[i] = mainAxis.GetPosition(i + (mainAxis.CrossBetween ? 1 : 0));
                }
                else
                {
                    // Reads the independent series' cache by position i, so that cache must hold
                    // at least DataCount values.
                    XPos[i] = mainAxis.GetPosition(IndependentSeries.GetCachedValue(i));
                }
            } //end for

            //draw chart
            if (Parent != null && Parent.ChartAreaClip)
            {
                // The series are clipped to where the chart area meets the caller's clip, and the
                // caller's clip is restored afterwards; the axes are drawn after this and are not
                // clipped.
                using (Region originalClip = graphics.Clip)
                {
                    using (Region tempClip = new Region(chartArea))
                    {
                        tempClip.Intersect(originalClip);
                        graphics.Clip = tempClip;
                        DrawSeries(graphics, primaryAxis, secondaryAxis);                    
                        graphics.Clip = originalClip;
                    }
                }
            }
            else
            {
                DrawSeries(graphics, primaryAxis, secondaryAxis);
            }

			// Each axis is drawn at the crossing position of the other, and the rectangle each
			// Draw returns is recorded with its axis through AddRectangle.
			int xPosition, yPosition;
			//draw main axis linear annotation           
			xPosition = mainAxis.CrossingPosition;
			yPosition = primaryAxis.CrossingPosition;
			AddRectangle(mainAxis.Draw(graphics, chartArea, yPosition, IndependentSeries), mainAxis);
            //draw primary axis              
            AddRectangle(primaryAxis.Draw(graphics, chartArea, xPosition, primaryAxis == _SecondaryAxis ? Y2Series : Y1Series), primaryAxis);
            //draw secondary axis
            if (secondaryAxis != null)
            {
                // The secondary axis sits at the far end of the main axis.
                AddRectangle(secondaryAxis.Draw(graphics, chartArea, mainAxis.MaximumPosition, Y2Series), secondaryAxis);
            }
        }

        /// <summary>
        /// Empty here; derived charts draw their values with XPos filled and both axis ranges set,
        /// and secondary may be null.
        /// </summary>
        public virtual void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
        {
        }
        #endregion

        protected override void PrepareIndependentSeries(SeriesCollection seriesCollection)
        {
            // Runs after the base preparation and resolves the named series, where an unknown name
            // throws IndexOutOfRangeException from the collection's name indexer. Each named
            // series is cached in full without sign change, so DrawChart can read its Minimum and
            // Maximum.
            base.PrepareIndependentSeries(seriesCollection);

            //create Primary Series
            if (_y1seriesName.Length > 0)
            {
                Y1Series = seriesCollection[_y1seriesName];
                if (PrimaryAxis != null)
                {
                    // From now on DrawChart takes the primary range from Y1Series alone.
                    PrimaryAxis.IsDynamicUnit = true;

                }
            }
            else
            {
                Y1Series = null;
                if (PrimaryAxis != null)
                {
                    // Clearing the name returns the axis to taking its range from the visible
                    // series.
                    PrimaryAxis.IsDynamicUnit = false;
                }
            }
            if (Y1Series != null)
            {
                Y1Series.CacheValues(0, Y1Series.Count, false);
            }

            //create Secondary Series
            if (_y2seriesName.Length > 0)
            {
                Y2Series = seriesCollection[_y2seriesName];
                if (SecondaryAxis != null)
                {
                    SecondaryAxis.IsDynamicUnit = true;
                }
            }
            else
            {
                Y2Series = null;
                if (SecondaryAxis != null)
                {
                    SecondaryAxis.IsDynamicUnit = false;
                }
            }
            if (Y2Series != null)
            {
                Y2Series.CacheValues(0, Y2Series.Count, false);
            }
        }


        public string Y1SeriesName
        {
            get
            {
                return _y1seriesName;
            }
            set
            {
                // Unlike the other setters, this one raises the change event even when the name is
                // unchanged.
                if (value == null)
                {
                    value = "";
                }
                _y1seriesName = value;
                OnPropertyChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Designer serialization hook: the name is written only when one is set.
        /// </summary>
        protected virtual bool ShouldSerializeY1SeriesName()
        {
            return _y1seriesName.Length > 0;
        }

        public string Y2SeriesName
        {
            get
            {
                return _y2seriesName;
            }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                _y2seriesName = value;
                OnPropertyChanged(EventArgs.Empty);
            }
        }
        protected virtual bool ShouldSerializeY2SeriesName()
        {
            return _y2seriesName.Length > 0;
        }

    }
}
