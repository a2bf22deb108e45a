using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// A two-color gradient (start to end color, horizontally or vertically) for the chart's background.
	/// </summary>
	public class GradientColor
	{
		Color _startColor;
		Color _endColor;
		FillDirection _fillDirection;

		public event EventHandler PropertyChanged;

		/// <summary>Constructs a transparent vertical gradient (nothing is drawn).</summary>
		public GradientColor() : this(Color.Transparent, Color.Transparent, FillDirection.Vertical)
		{
		}

		public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
		{
			_startColor = startColor;
			_endColor = endColor;
			_fillDirection = fillDirection;
		}

		public Color StartColor { get { return _startColor; } set { _startColor = value; OnPropertyChanged(); } }
		public Color EndColor { get { return _endColor; } set { _endColor = value; OnPropertyChanged(); } }
		public FillDirection FillDirection { get { return _fillDirection; } set { _fillDirection = value; OnPropertyChanged(); } }

		/// <summary>True when one of the colors is not transparent.</summary>
		public bool CanDraw()
		{
			return _startColor.A > 0 || _endColor.A > 0;
		}

		void OnPropertyChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);
		}
	}
}
