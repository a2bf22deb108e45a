/*
 * Draws a candlestick chart from up to four visible series (high, low, open, close), which are
 * picked by the names set in the *SeriesName properties. DrawChart must run first. It prepares the
 * data, scales MainAxis (category or value) and PrimaryAxis, draws both axes and fills XPos with
 * one pixel position per index. DrawSeries then uses XPos and MainAxis.UnitWidth to draw an upper
 * wick, a lower wick and a body for each index. Colours come from Color/SelectedColor or from the
 * series, depending on Style, and each part can be recoloured through OnCustomizeChartDraw. Every
 * part is registered with AddRectangle, which lets GetDisplayText, GetClickSeries and
 * GetClickIndex map a pixel back to a series and index.
 */
namespace Renvaren.Controls.CompactChart {
	using System;
	using System.Drawing;
	using System.ComponentModel;


	public class CandleStickChart : Chart {
		// internal fields
		private Color _color = Color.Empty;
		private Color _selectedColor = Color.Empty;
		private CandleStickStyle _style;
		private int _lineWidth = 1;
		private Axis _MainAxis, _PrimaryAxis;
		private string _highName = "", _lowName = "", _openName = "", _closeName = "";
		/// <summary>
		/// Pixel position along the main axis for each data index. DrawChart rebuilds it and
		/// reallocates it only when DataCount changes.
		/// </summary>
		protected int[] XPos;

		// creator
		protected internal CandleStickChart(CompactChart parent) : base(parent) {
			// The defaults are the first palette colour and the last default palette colour; the
			// ShouldSerialize methods compare against these same values.
			_color = Series.GetColor(0);
			_selectedColor = Series.GetColor(Series.GetDefaultColorLength() - 1);
		}

		public Color Color {
			get {
				// The getter refills the default if the colour was set to Color.Empty.
				if ( _color == Color.Empty )
					_color = Series.GetColor(0);

				return _color;
			}
			set {
				if ( !_color.Equals( value ) ) {
					_color = value;
					OnPropertyChanged ( EventArgs.Empty );
				}
			}
		}
		private bool ShouldSerializeColor() {
			return !_color.Equals( Series.GetColor(0) );
		}

		public Color SelectedColor {
			get {
				if ( _selectedColor == Color.Empty )
					_selectedColor = Series.GetColor(Series.GetDefaultColorLength() - 1);

				return _selectedColor;
			}
			set {
				if ( !_selectedColor.Equals( value ) ) {
					_selectedColor = value;
					OnPropertyChanged ( EventArgs.Empty );
				}
			}
		}
		private bool ShouldSerializeSelectedColor() {
			return !_selectedColor.Equals( Series.GetColor(Series.GetDefaultColorLength() - 1) );
		}

		/// <summary>
		/// Get or set value indicating CandleStick style.
		/// </summary>
		public CandleStickStyle Style {
			get { return _style; }
			set {
				if ( _style != value ) {
					_style = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool ShouldSerializeStyle() {
			return _style != (CandleStickStyle.Candles);
		}


		[DefaultValue(1)]
		public int LineWidth
		{
			get
			{
				return _lineWidth;
			}
			set 
			{
				if (!_lineWidth.Equals(value))
				{
					_lineWidth = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// The main axis becomes a category axis with CrossBetween; the primary axis gets a
		/// floating crossing. Both forward their changes, so editing an axis raises this chart's
		/// PropertyChanged.
		/// </summary>
		protected virtual Axis CreateAxis(Chart.AxisType axisType) {
			Axis axis = new Axis();
			axis.PropertyChanged += new EventHandler(this.OnAxisChanged);
			if (axisType == AxisType.Main) {
				axis.IsCategoryAxis = true;
				axis.CrossBetween = true;
			}
			if (axisType == AxisType.Primary) {
				axis.IsCrossingFloating = true;
			}
			return axis;
		}

		private void OnAxisChanged(object sender, EventArgs e) { 
			OnPropertyChanged(e);
		}

		/// <summary>
		/// The axis is created on first access, so it is never null when read through this
		/// property.
		/// </summary>
		public Axis MainAxis {
			get { 
				if (_MainAxis == null) _MainAxis = CreateAxis(AxisType.Main);
				return _MainAxis; 
			}
		}

		public Axis PrimaryAxis {
			get {
				if (_PrimaryAxis == null) _PrimaryAxis = CreateAxis(AxisType.Primary);
				return _PrimaryAxis;
			}
		}



		/// <summary>
		/// Returns the text displayed at the given position.
		/// </summary>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <returns></returns>
		public override string GetDisplayText(int x, int y) {
			// GetDataAt returns the object registered with AddRectangle at this pixel. For an
			// axis, the value under the cursor is formatted; for a data point, the series supplies
			// its text. Anything else gives an empty string.
			object data = GetDataAt(x, y);
			if (data is Axis) {
				Axis axis = (Axis)data;
				double value = axis.IsVertical ? axis.GetValue(y) : axis.GetValue(x);
				return String.Format(axis.FormatString, value);
			}
			if (data is DataPoint) {
				DataPoint point = (DataPoint)data;
				return point.Series.GetText(point.Index);
			}
			return "";
		}

		public override Series GetClickSeries(int x, int y) {
			object data = GetDataAt(x, y);
			if (data is DataPoint) {
				DataPoint point = (DataPoint)data;
				return point.Series;
			}
			return null;
		}

		public override int GetClickIndex(int x, int y) {
			object data = GetDataAt(x, y);
			if (data is DataPoint) {
				DataPoint point = (DataPoint)data;
				return point.Index;
			}
			return -1;
		}


		public override void DrawChart(Graphics graphics, SeriesCollection seriesCollection, Rectangle chartArea) {
			// Nothing is drawn when PrepareChart reports that the chart cannot be prepared.
			if(!PrepareChart(seriesCollection, chartArea)) return;

			Series series;
			Axis axis;

			axis = this.MainAxis;

			double min, max;

			// Automatic scaling of a category axis spans 0 to DataCount. For example, DataCount 4
			// gives 0..4, and the loop below places points at values 1..4.
			if(axis.AxisComputation == AxisComputation.Automatic) {
				if(axis.IsCategoryAxis) {
					min = 0;
					max = DataCount;
				}
				else {
					min = IndependentSeries.Minimum;
					max = IndependentSeries.Maximum;
				}
				axis.ComputeAxis(min, max, true);
			}
			axis.SetRange(chartArea, false);

			Axis paxis = this.PrimaryAxis;
			bool autoScalePrimary = (paxis != null) && (paxis.AxisComputation == AxisComputation.Automatic);

			if (autoScalePrimary) {
				double min2, max2;
				int seriesNum;

				min2 = double.MaxValue;
				max2 = double.MinValue;

				// The value axis range is the lowest Minimum and highest Maximum across all
				// visible series.
				for (seriesNum = 0; seriesNum < VisibleCount; seriesNum++) {
					series = VisibleSeries[seriesNum];
			
					if (autoScalePrimary) {
						if (series.Minimum < min2) min2 = series.Minimum;
						if (series.Maximum > max2) max2 = series.Maximum;
					}
				}

				paxis.ComputeAxis(min2, max2, false, true);
			}
			paxis.SetRange(chartArea, true);

			// Each axis is drawn at the other axis's crossing position.
			int heightAtZeroSecondary = axis.CrossingPosition;
			int heightAtZeroPrimary = paxis.CrossingPosition;

			AddRectangle(axis.Draw(graphics, chartArea, heightAtZeroPrimary, IndependentSeries), axis);
			AddRectangle(paxis.Draw(graphics, chartArea, heightAtZeroSecondary, null), paxis);

			if ((XPos == null) || (XPos.Length != DataCount)) {
				XPos = new int[DataCount];
			}
			for (int i = 0; i < DataCount; i++) {
				if (axis.IsCategoryAxis) {
					// Category index i maps to axis value i+1, so the first point is one unit in
					// from the axis start.
					XPos[i] = axis.GetPosition(i + 1);
				}
				else {
					XPos[i] = axis.GetPosition (IndependentSeries.GetCachedValue(i));
				}
			}
			DrawSeries(graphics, paxis);
		}


		/// <summary>
		/// Same function as in XYChart, but here it doesn't draw any lines or markers.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="primary"></param>
		public virtual void DrawSeries(Graphics graphics, Axis primary) {
			// Series are looked up by the configured names. If none is found, nothing is drawn.
			Series highSeries = GetSeries(VisibleSeries, _highName);
			Series lowSeries = GetSeries(VisibleSeries, _lowName);
			Series openSeries = GetSeries(VisibleSeries, _openName);
			Series closeSeries = GetSeries(VisibleSeries, _closeName);
			if ((highSeries == null) && (lowSeries == null) && (openSeries == null) && (closeSeries == null)) return;
			int width, width1, witdh2;
			// Worked example: UnitWidth 20 gives halfUnit -10, width 10 and width1 = witdh2 = 5,
			// so posX = XPos-5, the body spans XPos-5..XPos+5 and the wick sits at XPos. UnitWidth
			// -20 gives halfUnit 10 and width -10; the branch below turns width1 into -15, width
			// into 10 and witdh2 into 5, which produces the same posX = XPos-5.
			int halfUnit = -this.MainAxis.UnitWidth / 2;
			width = this.MainAxis.UnitWidth / 2;
			width1 = width / 2;
			witdh2 = width / 2;
			if (width < 0) {
				width1 += width;
				width = -width;
				witdh2 = -witdh2;
			}
			int posX;
			int highY, lowY, openY, closeY;


			int lenght = DataCount;
			if (lenght == 0) return;

			Axis axis = primary;

			for (int pointIndex = 0; pointIndex < lenght; pointIndex++) {
				bool selected = false;
				// A candle counts as selected if any of the four series has this index selected.
				if ((highSeries != null) && (highSeries.SelectedIndex == pointIndex)) selected = true;
				if ((lowSeries != null) && (lowSeries.SelectedIndex == pointIndex)) selected = true;
				if ((openSeries != null) && (openSeries.SelectedIndex == pointIndex)) selected = true;
				if ((closeSeries != null) && (closeSeries.SelectedIndex == pointIndex)) selected = true;

				// Missing high or low values count as 0. Missing open or close values take the
				// midpoint, so high 10 and low 4 give 7.
				double high = (((highSeries != null) && (pointIndex < highSeries.Count)) ? highSeries.GetCachedValue(pointIndex) : 0.0);
				double low = ((lowSeries != null) && (pointIndex < lowSeries.Count) ? lowSeries.GetCachedValue(pointIndex) : 0.0);
				double open = (((openSeries != null) && (pointIndex < openSeries.Count)) ? openSeries.GetCachedValue(pointIndex) : (high + low) / 2.0);
				double close = (((closeSeries != null) && (pointIndex < closeSeries.Count)) ? closeSeries.GetCachedValue(pointIndex) : (high + low) / 2.0);


				// On an inverted axis, the high and low pixels are exchanged so that highY, where
				// the upper wick starts, still lies before the body top, as the wick drawing below
				// expects.
				if (primary.Inverted) {
					lowY = axis.GetPosition(high);
					highY = axis.GetPosition(low);
					closeY = axis.GetPosition(close);
					openY = axis.GetPosition(open);
				} else {
					highY = axis.GetPosition(high);
					lowY = axis.GetPosition(low);
					closeY = axis.GetPosition(open);
					openY = axis.GetPosition(close);
				}




				
				posX = XPos[pointIndex] + width1 + halfUnit;
				int xPos = posX;
				int unitWidth = width;
				int yPos;
				int height;
				int wickSize;
				// The body is normalised to a top edge and a positive height. For example, closeY
				// 40 and openY 60 give top 40 and size 20 with onUp true; swapping the two values
				// gives the same box with onUp false.
				int localY1 = closeY;
				int localSize = openY - closeY;
				bool onUp = localSize > 0;
				if (!onUp) {
					localY1 = localY1 + localSize;
					localSize = -localSize;
				}
				Color color;
				Color upColor;
				Color borderColor;
				Color highColor;
				Color lowColor;

				// By default every part uses the chart colour, or SelectedColor when the candle is
				// selected.
				color = (selected) ? _selectedColor : _color;
				upColor = (selected) ? _selectedColor : _color;
				borderColor = (selected) ? _selectedColor : _color;
				highColor = (selected) ? _selectedColor : _color;
				lowColor = (selected) ? _selectedColor : _color;
				

				// In Candles style one colour is used throughout. The OpenClose styles colour the
				// whole candle with the open series colour when onUp and the close series colour
				// otherwise. Bodies that are not onUp are left unfilled (Transparent) except in
				// CandlesOpenCloseFill. CandlesAllColors takes the wick colours from the high and
				// low series and the fill from the open or close series, and keeps the border in
				// the chart colour.
				switch (_style) {
					case CandleStickStyle.Candles:
					case CandleStickStyle.CandlesOpenClose:
					case CandleStickStyle.CandlesOpenCloseFill:
						if ((_style == CandleStickStyle.CandlesOpenClose) ||
							(_style == CandleStickStyle.CandlesOpenCloseFill)) {
							if (onUp) {
								if (openSeries != null) color = (selected) ? openSeries.SelectedColor : openSeries.Color;
							}
							else {
								if (closeSeries != null) color = (selected) ? closeSeries.SelectedColor : closeSeries.Color;
							}
						}
						upColor = color;
						borderColor = color;
						highColor = color;
						lowColor = color;
						if(onUp) 
						{
							upColor = color;
						}
						else
						{
							if (_style == CandleStickStyle.CandlesOpenCloseFill)
							{
								upColor = color;
							}
							else
							{
								upColor = Color.Transparent;
							}
						}

						break;
					case CandleStickStyle.CandlesAllColors:
						highColor = (highSeries != null) ? ((selected) ? highSeries.SelectedColor: highSeries.Color) : color;
						lowColor = (lowSeries != null) ? ((selected) ? lowSeries.SelectedColor : lowSeries.Color) : color;
						borderColor = color;
						if (onUp) {
							if(openSeries != null) upColor = (selected) ? openSeries.SelectedColor : openSeries.Color;
						}
						else 
						{
							if(closeSeries != null) upColor = (selected) ? closeSeries.SelectedColor : closeSeries.Color;
						}
						break;
				}


				// Each part is offered to OnCustomizeChartDraw with its series (possibly null),
				// value and colour, and the returned colour replaces it. Order: upper wick, lower
				// wick, border, fill.
				CustomizeChartDrawEventArgs cc = new CustomizeChartDrawEventArgs(highSeries, pointIndex, highColor, selected, high, onUp);
				OnCustomizeChartDraw(cc);
				highColor = cc.Color;

				cc = new CustomizeChartDrawEventArgs(lowSeries, pointIndex, lowColor, selected, low, onUp);
				OnCustomizeChartDraw(cc);
				lowColor = cc.Color;

				cc = new CustomizeChartDrawEventArgs(openSeries, pointIndex, borderColor, selected, open, onUp);
				OnCustomizeChartDraw(cc);
				borderColor = cc.Color;


				cc = new CustomizeChartDrawEventArgs(closeSeries, pointIndex, upColor, selected, close, onUp);
				OnCustomizeChartDraw(cc);
				upColor = cc.Color;

				// x is the centre line of the candle, where both wicks are drawn _lineWidth wide.
				int x = posX + witdh2;
				
				// The upper wick runs from highY to the body top, and its hit area spans the full
				// unit width for the high series.
				height = (closeY < openY) ? closeY : openY;
				yPos = highY;
				wickSize = height - yPos;
				graphics.FillRectangle(Utility.GetBrush(highColor), new Rectangle(x-_lineWidth/2, yPos, _lineWidth, wickSize));
				AddRectangle(posX, yPos, unitWidth, wickSize, new DataPoint(highSeries, pointIndex));


				// The lower wick runs from the body bottom to lowY.
				height = (closeY > openY) ? closeY : openY;
				yPos = lowY;
				wickSize = yPos - height;
				graphics.FillRectangle(Utility.GetBrush(lowColor), new Rectangle(x-_lineWidth/2, height, _lineWidth, wickSize));
				AddRectangle(posX, height, unitWidth, wickSize, new DataPoint(lowSeries, pointIndex));

				// When open and close fall on the same pixel, the body is a horizontal line.
				if(localSize == 0)
				{
					graphics.DrawLine ( Utility.GetPen(borderColor), xPos, localY1, xPos + unitWidth, localY1);
				}
				else
				{
					// A Transparent fill leaves only the outline, giving a hollow candle.
					if(upColor != Color.Transparent)
					{
						graphics.FillRectangle ( Utility.GetBrush(upColor), xPos, localY1, unitWidth, localSize);
					}
					graphics.DrawRectangle ( Utility.GetPen(borderColor), xPos, localY1, unitWidth, localSize);
				}

				// The body's hit area is split in two: the left half reports the open series and
				// the right half the close series.
				AddRectangle(posX, localY1, unitWidth/2, localSize, new DataPoint(openSeries, pointIndex));
				AddRectangle(posX+unitWidth/2, localY1, unitWidth/2, localSize, new DataPoint(closeSeries, pointIndex));
			}
		}

		public string HighSeriesName {
			get { return _highName; }
			set {
				// Null becomes an empty string. Unlike the colour setters, the change event is
				// raised even when the value is unchanged.
				if ( value == null ) value = "";
				_highName = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeHighSeriesName() {
			return _highName.Length > 0;
		}

		public string LowSeriesName {
			get { return _lowName; }
			set {
				if ( value == null ) value = "";
				_lowName = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeLowSeriesName() {
			return _lowName.Length > 0;
		}

		public string OpenSeriesName {
			get { return _openName; }
			set {
				if ( value == null ) value = "";
				_openName = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeOpenSeriesName() {
			return _openName.Length > 0;
		}

		public string CloseSeriesName {
			get { return _closeName; }
			set {
				if ( value == null ) value = "";
				_closeName = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeCloseSeriesName() {
			return _closeName.Length > 0;
		}

		/// <summary>
		/// Returns the first non-null series whose Name matches exactly, or null if there is none.
		/// </summary>
		public Series GetSeries ( Series[] series, string name ) {
			foreach ( Series s in series ) {
				if (( s != null ) && ( s.Name == name )) return s;
			}
			return null;
		}


		/// <summary>
		/// Same categorial fallback as in the other charts: DataCount becomes the longest visible
		/// series.
		/// </summary>
		protected override void PrepareIndependentSeries(SeriesCollection seriesCollection) {
			base.PrepareIndependentSeries(seriesCollection);
			if (IndependentSeries == null) {		// series will be categorial
				DataCount = 0;					// number of points to draw -> maximum of series lenghts
				foreach (Series series in seriesCollection) {
					if (series.IsVisible && series.Count > DataCount) DataCount = series.Count;
				}
				IndependentSeries = Series.Default;
			}
		}
	}
}
