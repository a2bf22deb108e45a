using System;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Specifies how the chart axis is computed
	/// </summary>
	public enum AxisComputation
	{
		/// <summary>
		/// Axis range is computed automatically
		/// </summary>
		Automatic,
		/// <summary>
		/// Values have been set manually
		/// </summary>
		Manual,
	}

	/// <summary>
	/// Represents chart axis with a possibility of setting of various properties.
	/// </summary>
	public class Axis
	{
		#region constructor

		/// <summary>
		/// Creates an axis
		/// </summary>
		public Axis()
		{
			
		}

		#endregion
		#region layout

		private static Font DefaultFont = new Font("Tahoma", 9, FontStyle.Regular);
		private Font m_font = DefaultFont;
		/// <summary>
		/// Gets or sets axis label font.
		/// </summary>
		[DefaultValue("Tahoma, 9pt")]
		public Font Font
		{
			get { return m_font; }
			set
			{
				m_font = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		private Color m_ForeColor = Color.Black;
		/// <summary>
		/// Gets or sets the color of the axis label text.
		/// </summary>
		[DefaultValue("Black")]
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set
			{
				if (value == Color.Empty)
					value = Color.Black;
				m_ForeColor = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		private Color m_axisColor = Color.Black;
		/// <summary>
		/// Gets or sets a color of the axis line.
		/// </summary>
		[DefaultValue("Black")]
		public Color AxisColor
		{
			get { return m_axisColor; }
			set
			{
				if (value == Color.Empty)
					value = Color.Black;
				m_axisColor = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		private bool _IsCategoryAxis = false;
		/// <summary>
		/// Gets or sets a value indicating whether this is a category axis. Category axis has well
		/// defined number of possible values.
		/// </summary>
		public bool IsCategoryAxis
		{
			get { return _IsCategoryAxis; }
			set
			{
				if (_IsCategoryAxis != value)
				{
					_IsCategoryAxis = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool _IsDynamicUnit = false;
		internal bool IsDynamicUnit
		{
			get { return _IsDynamicUnit; }
			set
			{
				if (_IsDynamicUnit != value)
				{
					_IsDynamicUnit = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool _IsCrossingFloating = false;
		internal bool IsCrossingFloating
		{
			get { return _IsCrossingFloating; }
			set
			{
				_IsCrossingFloating = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		internal bool CrossBetween = false;

		public event EventHandler PropertyChanged;
		protected void OnPropertyChanged(EventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}
		#endregion
		#region calculation

		private const int MinimumUnitSize = 24;
		internal void ComputeAxis(double minimum, double maximum, bool shouldDisplayZero)
		{
			ComputeAxis(minimum, maximum, shouldDisplayZero, false);
		}
		internal void ComputeAxis(double minimum, double maximum, bool shouldDisplayZero, bool preserveMinMax)
		{
			if (maximum <= _Maximum && minimum >= _Minimum && maximum > _Maximum - _Unit && minimum < _Minimum + _Unit)
				// All relevant data are inside the computed range.
				return;

			if (IsCategoryAxis)
			{
				Unit = 1;
				Maximum = CrossBetween ? maximum + 0.5 : maximum;
				Minimum = CrossBetween ? minimum + 0.5 : minimum;
				return;
			}
			if (IsDynamicUnit)
			{
				Unit = 1;
				Maximum = maximum;
				Minimum = minimum;
				return;
			}

			double rangeWidth = maximum - minimum;
			if (rangeWidth == 0)
			{
				if (minimum < 0)
					maximum = 0;
				else if (minimum > 0)
					minimum = 0;
				else
					maximum = 1;
			}
			else if (minimum < 0 && maximum > 0)
			{
				maximum += 0.05 * rangeWidth;
				minimum -= 0.05 * rangeWidth;
			}
			else if (minimum >= 0)
			{
				maximum += 0.05 * rangeWidth;
				if (rangeWidth < 0.166667 * maximum)
				{
					// preserve minimum
					if (!shouldDisplayZero)
						minimum -= rangeWidth / 2;
				}
				else if (preserveMinMax)
				{
					minimum -= 0.05 * rangeWidth;
				}
				else
					minimum = 0;
			}
			else
			{
				minimum -= 0.05 * rangeWidth;
				if (rangeWidth < -0.166667 * minimum)
				{
					// preserve maximum
					if (!shouldDisplayZero)
						maximum += rangeWidth / 2;
				}
				else if (preserveMinMax)
				{
					maximum += 0.05 * rangeWidth;
				}
				else
					maximum = 0;
			}

			rangeWidth = maximum - minimum;
			double order = Math.Log10(rangeWidth);
			double roundOrder = Math.Ceiling(order);
			double positionBaseline = Math.Pow(10, order + 1 - roundOrder);
			double unit;
			if (positionBaseline > 5)
				unit = 0.1 * Math.Pow(10, roundOrder);
			else if (positionBaseline > 2)
				unit = 0.05 * Math.Pow(10, roundOrder);
			else
				unit = 0.02 * Math.Pow(10, roundOrder);
			double limit = Math.Ceiling(maximum / unit);
			maximum = unit * limit;
			limit = Math.Floor(minimum / unit);
			minimum = unit * limit;
			rangeWidth = maximum - minimum;

			Unit = unit;
			Maximum = maximum;
			Minimum = minimum;
		}

		private AxisComputation _Computation = AxisComputation.Automatic;
		/// <summary>
		/// Gets or sets a value determining whether the axis values are computed automaticaly.
		/// </summary>
		public AxisComputation AxisComputation
		{
			get { return _Computation; }
			set
			{
				if (_Computation != value)
				{
					_Computation = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool ShouldSerializeAxisComputation()
		{
			return _Computation != AxisComputation.Automatic;
		}

		private double _Minimum = 0;
		/// <summary>
		/// Gets or sets a minimum value of the axis range.
		/// </summary>
		public double Minimum
		{
			get { return _Minimum; }
			set
			{
				if (_Minimum != value)
				{
					_Minimum = value;
					if (_Minimum > _Crossing)
						_Crossing = _Minimum;
					if (_Minimum > _Maximum)
						_Maximum = _Minimum + _Unit;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool ShouldSerializeMinimum()
		{
			return _Computation == AxisComputation.Manual && _Minimum != 0;
		}

		private double _Maximum = 1;
		/// <summary>
		/// Gets or sets a maximum value of the axis range.
		/// </summary>
		public double Maximum
		{
			get { return _Maximum; }
			set
			{
				if (_Maximum != value)
				{
					_Maximum = value;
					if (_Maximum < _Crossing)
						_Crossing = _Maximum;
					if (_Maximum < _Minimum)
						_Minimum = _Maximum - _Unit;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool ShouldSerializeMaximum()
		{
			return _Computation == AxisComputation.Manual && _Maximum != 1;
		}

		private double _Unit = 0.2;
		/// <summary>
		/// Gets or sets a size of the unit. Unit is the size of distance between nearest two labels.
		/// </summary>
		public double Unit
		{
			get { return _Unit; }
			set
			{
				if (_Unit != value)
				{
					if (value <= 0)
						throw new ArgumentOutOfRangeException("value", "Unit must be positive.");
					_Unit = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool ShouldSerializeUnit()
		{
			return _Computation == AxisComputation.Manual && _Unit != 0.2;
		}

		private bool _ShouldInvert = false;
		/// <summary>
		/// Gets or sets a value indicating if the axis shoud display low values on its high end and high values
		/// on its low end. Inverted axis increases in direction from the maximum to the minimum.
		/// </summary>
		public bool Inverted
		{
			get { return _ShouldInvert; }
			set 
			{
				if (_ShouldInvert != value)
				{
					_ShouldInvert = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		private int _Low, _High;
		private double _Quotient;
		private double _Crossing = 0;
		/// <summary>
		/// Gets or sets a value of ordinate at which the other axis should be cut.
		/// For example X axis crossing with Y equal to 5 means that the X axis will be cut on Y values of 5.
		/// </summary>
		public virtual double CrossingValue
		{
			get
			{
				if (!CrossBetween)
					return _Crossing;
				return _Crossing + 0.5;
			}
			set
			{
				if (CrossBetween)
					value -= 0.5;
				if (_Crossing != value)
				{
					if (value < _Minimum)
						value = _Minimum;
					else if (value > _Maximum)
						value = _Maximum;
					_Crossing = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		private string _FormatString = "{0:G3}";
		/// <summary>
		/// Gets or sets a frommat string used to display values on axes.
		/// </summary>
		public string FormatString
		{
			get { return _FormatString; }
			set
			{
				_FormatString = value;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
		private bool ShouldSerializeFormatString()
		{
			return _FormatString != "{0:G3}";
		}

		#endregion
		#region communication with parent

		internal void SetRange(Rectangle chartArea, bool isVertical)
		{
			IsVertical = isVertical;
			int leftTop, rightBottom;
			if (isVertical)
			{
				leftTop = chartArea.Bottom;
				rightBottom = chartArea.Top;
			}
			else
			{
				leftTop = chartArea.Left;
				rightBottom = chartArea.Right;
			}
			if (_ShouldInvert)
			{
				_Low = rightBottom;
				_High = leftTop;
			}
			else
			{
				_Low = leftTop;
				_High = rightBottom;
			}
			double range = _Maximum - _Minimum;
			if (range == 0)
				range = _Unit;
			_Quotient = (_High - _Low) / range;

			// Resize unit to eliminate labels overlaping
			if (!IsCategoryAxis && 
				!IsDynamicUnit && 
				AxisComputation == AxisComputation.Automatic && 
				Math.Abs(_Quotient*_Unit) < MinimumUnitSize)
				_Unit *= 2;
		}
		internal double GetValue(int position)
		{
			if (IsCategoryAxis)
			{
				double real = (_Unit * _Quotient);
				return Math.Round((position - _Low) / real - (CrossBetween ? 0.5 : 0), 0);
			}
			return _Minimum + (position - _Low) / _Quotient;
		}
		internal int UnitWidth
		{
			get { return (int)(_Unit * _Quotient); }
		}

		internal int GetPosition(double value)
		{
			return _Low + (int)Math.Round((value - _Minimum) * _Quotient, 0);
		}

		internal bool IsVertical = false;
		internal virtual int CrossingPosition
		{
			get
			{
				if (IsCrossingFloating && AxisComputation == AxisComputation.Automatic)
				{
					if (this.Minimum > 0)
						_Crossing = this.Minimum;
					else if (this.Maximum < 0)
						_Crossing = this.Maximum;
					else
						_Crossing = 0;
				}
				return GetPosition(_Crossing);
			}
		}
		internal int MaximumPosition
		{
			get { return _High; }
		}
		internal int MinimumPosition
		{
			get { return _Low; }
		}
		#endregion
		#region Craphics

		private bool _hasGridLines = false;
		/// <summary>
		/// Gets or sets a value indicating whether the area of plot should contain grid lines.
		/// </summary>
		public bool GridLines 
		{
			get { return _hasGridLines; }
			set
			{
				if (_hasGridLines != value)
				{
					_hasGridLines = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}
		private bool _hasLabels = true;
		/// <summary>
		/// Gets or sets a value indicating whether axis shoud display labels.
		/// </summary>
		public bool ShowLabels
		{
			get { return _hasLabels; }
			set 
			{
				if (_hasLabels != value)
				{
					_hasLabels = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Draws the axis.
		/// </summary>
		/// <param name="graphics">Grapgics to be drawn upon</param>
		/// <param name="chartArea">Rectangle that contains the diagram at the moment</param>
		/// <param name="center">Coordinate of the zero position on this axis</param>
		/// <param name="categorySeries">Reference to AxisSeries</param>
		/// <returns>Touching rectangle - area touched when this is touched</returns>
		protected internal virtual Rectangle Draw(Graphics graphics, Rectangle chartArea, int center, Series categorySeries)
		{
			int start, end, distance;
			bool isVertical = IsVertical;
			bool shouldshowGridLines = GridLines;
			Rectangle touchingRect;
			Pen axisPen = Utility.GetPen(m_axisColor);
			Brush foreBrush = Utility.GetBrush(m_ForeColor);
			Utility.PlaceTextDelegate placeText = null;
			int labelTolerance = 0;
			int pos;
			Rectangle labelRect;
			string unitLabel;
			double unitWidth = _Unit * _Quotient;
			int unitCount = IsDynamicUnit && categorySeries != null ? categorySeries.Count : (int)((_Maximum - _Minimum) / _Unit) + 1;

			if (isVertical)
			{
				graphics.DrawLine(axisPen, center, chartArea.Bottom, center, chartArea.Top);
				if (IsCategoryAxis)
					graphics.DrawLine(axisPen, chartArea.Left, chartArea.Bottom, chartArea.Left, chartArea.Top);
				touchingRect = new Rectangle(center - 2, chartArea.Top, 5, chartArea.Height);
				if (shouldshowGridLines)
				{
					start = chartArea.Left;
					end = chartArea.Right;
				}
				else
				{
					start = center - 2;
					end = center + 2;
				}
				if (_hasLabels)
				{
					if (center > (chartArea.Left + chartArea.Right) / 2 && !IsCategoryAxis)
					{
						labelTolerance = int.MaxValue;
						placeText = Utility.PlaceTextRight;
					}
					else
					{
						labelTolerance = center - 4;
						placeText = Utility.PlaceTextLeft;
					}
				}
			}
			else
			{
				graphics.DrawLine(axisPen, chartArea.Left, center, chartArea.Right, center);
				if (IsCategoryAxis)
					graphics.DrawLine(axisPen, chartArea.Left, chartArea.Bottom, chartArea.Right, chartArea.Bottom);
				touchingRect = new Rectangle(chartArea.Left, center - 2, chartArea.Width, 5);
				if (shouldshowGridLines)
				{
					start = chartArea.Bottom;
					end = chartArea.Top;
				}
				else
				{
					start = center - 2;
					end = center + 2;
				}
				if (_hasLabels)
				{
					labelTolerance = (int)Math.Floor(Math.Abs(unitWidth)) - 4;
					if (IsCategoryAxis || center > (chartArea.Top + chartArea.Bottom) / 2)
						placeText = Utility.PlaceTextBellow;
					else
						placeText = Utility.PlaceTextAbove;
				}
			}
			if (start == center) start -= 2;
			if (end == center) end += 2;

			for (int pointer = 0; pointer < unitCount; pointer++)
			{
				if (isVertical)
				{
					if (IsCategoryAxis)
						pos = chartArea.Left;
					else
						pos = center;
					distance = _Low + (int)Math.Round(IsDynamicUnit ?
						_Quotient * (categorySeries.GetValue(pointer) - _Minimum) :
						unitWidth * pointer, 0);

					graphics.DrawLine(axisPen, start, distance, end, distance);
					if (CrossBetween)
					{
						distance += (int)unitWidth / 2;
						if ((unitWidth > 0 && distance > _High) ||
							(unitWidth < 0 && distance < _High))	// Stop drawing more labels
							break;// than specified by maximum
					}
				}
				else
				{
					pos = _Low + (int)Math.Round(unitWidth * pointer, 0);
					if (IsCategoryAxis)
						distance = chartArea.Bottom;
					else
						distance = center;
					graphics.DrawLine(axisPen, pos, start, pos, end);
					if (CrossBetween)
					{
						pos += (int)unitWidth / 2;
						if ((unitWidth > 0 && pos > _High) ||
							(unitWidth < 0 && pos < _High))	// Stop drawing more labels
							break;// than specified by maximum
					}
				}

				if (IsCategoryAxis)
				{
					unitLabel = categorySeries != null ?
						categorySeries.GetText(pointer) :
						(pointer + 1).ToString();
					labelTolerance = (int)Math.Ceiling(graphics.MeasureString(unitLabel, m_font).Width);
				}
				else if (IsDynamicUnit)
				{
					unitLabel = string.Format(_FormatString, categorySeries.GetValue(pointer));
				}
				else
				{
					unitLabel = string.Format(_FormatString, _Minimum + (pointer) * _Unit);
				}

				if (_hasLabels)
				{
					labelRect = placeText(graphics, unitLabel, m_font,
						pos, distance, labelTolerance);

					graphics.DrawString(unitLabel, m_font, foreBrush, labelRect);
				}
			}
			return touchingRect;
		}

		#endregion
	}
}
