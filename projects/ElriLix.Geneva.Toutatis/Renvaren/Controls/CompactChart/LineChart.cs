/*
 * Draws each visible series as markers, optionally joined by lines, with settable marker style and
 * size, line width and dash style. DrawSeries walks each series once, holding the current point's
 * pixel position while it computes the next one. NaN values get no marker, and no segment is drawn
 * into a NaN point or while all points so far have been NaN. The shared Utility pen is widened and
 * dashed only for each segment and then reset, so markers are drawn with width 1 and dash style 0.
 */
namespace Renvaren.Controls.CompactChart {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	public class LineChart : XYChart {
		/// <summary>
		/// Default marker style value.
		/// </summary>
		public const MarkerStyle DefaultMarkerStyle = MarkerStyle.Dot;
		private DashStyle _dashStyle;
		private bool _DrawLines = true;
		private MarkerStyle _markerStyle = MarkerStyle.Dot;


		private int _markerSize = 2;
		private int _lineSize = 1;

		// creator
		protected internal LineChart(CompactChart parent) : base(parent) { }

		// 'DrawLines' property
		/// <summary>
		/// Binary indicator that specifies whether the values should be connected by lines.
		/// </summary>
		public bool DrawLines {
			get { return _DrawLines; }
			set {
				if(_DrawLines != value) {
					_DrawLines = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		// 'MarkerStyle' property
		/// <summary>
		/// Specifies a value marker style.
		/// </summary>
		public MarkerStyle MarkerStyle {
			get { return _markerStyle; }
			set {
				if(value == 0) value = MarkerStyle.Dot; // The value can never be zero.
				if(_markerStyle != value) {
					_markerStyle = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		private bool ShouldSerializeMarkerStyle() {
			return _markerStyle != LineChart.DefaultMarkerStyle;
		}

		/// <summary>
		/// Specifies a marker size (in pixels).
		/// </summary>
		public int MarkerSize {
			get { return _markerSize; }
			set {
				// Zero or negative sizes are rejected instead of being clamped.
				if(value < 1) {
					throw new ArgumentOutOfRangeException("value", "Must be positive.");
				}
				if(_markerSize != value) {
					_markerSize = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		private bool ShouldSerializeMarkerSize() {
			return (_markerSize != 2);
		}



		/// <summary>
		/// Specifies a line size (in pixels).
		/// </summary>
		public int LineSize {
			get { return _lineSize; }
			set {
				if(value < 1) {
					throw new ArgumentOutOfRangeException("value", "Must be positive.");
				}
				if(_lineSize != value) {
					_lineSize = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		private bool ShouldSerializeLineSize() {
			return (_lineSize != 1);
		}
		/// <summary>
		/// Specifies a dash style.
		/// </summary>
		public DashStyle DashStyle {
			get {
				return _dashStyle;
			}
			set {
				if ( _dashStyle != value ) {
					_dashStyle = value;
					OnPropertyChanged ( EventArgs.Empty );
				}
			}
		}
		private bool ShouldSerializeDashStyle() {
			// DashStyle value 0 is Solid, so only non-solid dashes are serialized.
			return _dashStyle != (DashStyle)0;
		}
	
		/// <summary>
		/// Draw chart.
		/// </summary>
		/// <param name="graphics">Graphics surface of chart.</param>
		/// <param name="primary">Primary axis.</param>
		/// <param name="secondary">Secondary asis.</param>
		public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary) {
			Series series;
			Axis axis;
			Color unitColor, selectedUnitColor;
			Pen pen = null;
			Brush brush;


			bool drawLines = DrawLines;

			// draw values
			for (int seriesNum = 0; seriesNum < VisibleCount; seriesNum++) {
				series = VisibleSeries[seriesNum];
				int lenght = Math.Min( series.Count, DataCount);
				if (lenght == 0) continue;

				axis = series.IsSecondary ? secondary : primary;
				unitColor = series.Color;
				selectedUnitColor = series.SelectedColor;

				int pointIndex = 0;
				int x1 = 0;
				int y1 = 0;
				int x2 = 0;
				int y2 = 0;

				int xPos;
				int yPos;

				if ( Vertical ) {
					yPos = XPos[pointIndex];
					xPos = axis.GetPosition ( series.GetCachedValue ( pointIndex ) );
				} else {
					xPos = XPos[pointIndex];
					yPos = axis.GetPosition ( series.GetCachedValue ( pointIndex ) );
				}

				// r is the marker radius and d is the full box edge. For example, MarkerSize 2
				// gives a 5x5 box from xPos-2.
				int r = _markerSize;
				int d = (_markerSize * 2)+1;
				
				bool stop = false;
				bool end = false;
				bool onlyNaNs = true;
				do {
					AddRectangle(xPos-r, yPos-r, d, d, new DataPoint(series, pointIndex));
					double v = series.GetCachedValue(pointIndex);
					// double.CompareTo treats NaN as equal to NaN, so this detects NaN where ==
					// would not.
					bool unitIsNaN = v.CompareTo(double.NaN) == 0;

					// The flag stays true until the first real value, which suppresses lines from
					// leading NaNs.
					onlyNaNs &= unitIsNaN;

					// After the increment, pointIndex names the next point; the loop stops after
					// the last one.
					if (((++pointIndex) >= lenght)) {
						stop = true;
					}
					else {
						end = series.GetCachedValue(pointIndex).CompareTo(double.NaN) == 0;

						if (drawLines) {
							x1 = xPos;
							y1 = yPos;
						}
						
						if ( Vertical ) {
							y2 = XPos[pointIndex];
							x2 = axis.GetPosition ( series.GetCachedValue ( pointIndex ) );
						} else {
							x2 = XPos[pointIndex];
							y2 = axis.GetPosition ( series.GetCachedValue ( pointIndex ) );
						}

						// Trace for the values NaN, 5, NaN, 7: no line leaves the leading NaN, and
						// the segment from 5 is skipped because its target is NaN. Because xPos is
						// not advanced then, the next line runs from 5's position straight to 7,
						// bridging the gap.
						if (drawLines && !end && !onlyNaNs) {
							pen = Utility.GetPen ( unitColor );
							// The pen is shared, so width and dash are set just for this segment
							// and then restored.
							Utility.SetPenSize( _lineSize );
							Utility.SetPenDashStyle( _dashStyle );
							graphics.DrawLine ( pen, x1, y1, x2, y2);
							Utility.SetPenSize( 1 );
							Utility.SetPenDashStyle( 0 );
						}
					}							

					// These arguments describe the point just processed (pointIndex-1 after the
					// increment), with the selected colour applied before handlers see it.
					CustomizeChartDrawEventArgs cc = 
						new CustomizeChartDrawEventArgs(series, pointIndex-1,
						unitColor, series.SelectedIndex == pointIndex-1, series.GetCachedValue(pointIndex-1), null);

					if (series.SelectedIndex == (pointIndex-1))
						cc.Color = selectedUnitColor;

					OnCustomizeChartDraw(cc);
					brush = Utility.GetBrush ( cc.Color );
					pen = Utility.GetPen( cc.Color );

					if(!unitIsNaN) {
						switch(_markerStyle) {
							case MarkerStyle.Dot: graphics.FillEllipse(brush, xPos - r, yPos - r, d, d); break;
							case MarkerStyle.Square: graphics.FillRectangle(brush, xPos - r, yPos - r, d, d); break;
							case MarkerStyle.X: 
								graphics.DrawLine(pen, xPos - r, yPos - r, xPos + r, yPos + r);
								graphics.DrawLine(pen, xPos - r,  yPos + r,  xPos + r, yPos - r);
								break;
							case MarkerStyle.Plus: 
								graphics.DrawLine(pen, xPos - r, yPos, xPos + r, yPos);
								graphics.DrawLine(pen, xPos, yPos - r, xPos, yPos + r);
								break;
						}
					}
					// The position is kept when the next value is NaN, so the next segment starts
					// from the last real point.
					if (!end) {
						xPos = x2;
						yPos = y2;
					}
				}
				while (!stop);
			}
		}
	}
}
