/*
 * Holds display options for charts and their series. NumericOptions turns a value range, or a
 * fixed unit, into an axis step and a .NET numeric format string. ChartTemplate is a list of
 * SeriesColor entries plus default fonts and an axis colour, and it has a shared Default instance.
 * PointObject and its subclasses PointLabelsBase and PieChartLabels hold label settings for one
 * Series, and each setter that changes a value reports it through the series' OnPropertyChanged.
 * Series colour changes come in through OnSeriesColorChanged, which recolours labels unless the
 * user has set colours.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	#region NumericOptions
	public class NumericOptions : OptionsBase
	{
		double m_measurementUnit = 1;
		int m_precision;

		/// <summary>
		/// m_unitPrecision is rewritten by every CalculateMeasurementUnits call. m_gridPrecision
		/// follows only Precision and drives CalculateFormat.
		/// </summary>
		internal int m_unitPrecision;
		internal int m_gridPrecision;

		bool m_bPercentFormat;

		[DefaultValue(0)]
		public int Precision
		{
			get
			{ 
				return m_precision; 
			}
			set
			{
				if (m_precision != value)
				{
					// Assigning Precision sets both derived precisions to the same value;
					// CalculateMeasurementUnits may change m_unitPrecision again later.
					m_gridPrecision = m_precision = m_unitPrecision = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.Precision");
				}
			}
		}

		[DefaultValue(false)]
		public bool PercentFormat
		{
			get
			{ 
				return m_bPercentFormat; 
			}
			set
			{
				if (m_bPercentFormat != value)
				{
					m_bPercentFormat = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.PercentFormat");
				}
			}
		}

		[DefaultValue(1)]
		public double MeasurementUnit
		{
			get { return m_measurementUnit; }
			set
			{
				if (m_measurementUnit != value)
				{
					// An explicit unit turns off automatic unit calculation, so
					// CalculateMeasurementUnits returns this value from then on.
					m_autoUnitMode = false;

					m_measurementUnit = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.MeasurementUnit");
				}
			}
		}

		/// <summary>
		/// In auto mode the step is one hundredth of the smallest power of ten that is at least
		/// |range|, and it keeps the sign of range. The decimals needed to show it are stored in
		/// m_unitPrecision. Example: range 250 gives unit 1000, step 10 and precision 0; range 5
		/// gives unit 10, step 0.1 and precision 1.
		/// </summary>
		internal double CalculateMeasurementUnits(double range)
		{
			if (m_autoUnitMode)
			{
				double res;
				double range2 = Math.Abs(range);
				if (range2 > 1)
				{
					double unit = 1;
					while (unit < range2)
						unit *= 10;
					m_unitPrecision = 0;
					res = Math.Sign(range) * unit;
					res /= 100;
					if (res < 1)
					{
						range2 = res;
						while (range2 < 1)
						{
							range2 *= 10;
							m_unitPrecision++;
						}
					}
				}
				else
				{
					// For ranges up to 1, the unit is divided by ten until it no longer exceeds
					// |range|, then two decimals are added for the division by 100. Example: range
					// 0.03 stops at 0.01 after two divisions, giving step 0.0001 with precision 4;
					// range 1 gives 0.01 with precision 2.
					double unit = 1;
					int count = 0;
					while (unit > range2)
					{
						unit /= 10;
						count++;
					}
					m_unitPrecision = count + 2;
					res = Math.Sign(range) * unit;
					res /= 100;
				}
				return res;
			}
			else
			{
				// In manual mode a unit of 0 means the step comes from Precision: precision 2
				// gives 0.01, and precision 0 or less gives 1.
				m_unitPrecision = m_precision;

				if (m_measurementUnit == 0)
				{
					if (m_precision <= 0)
						return 1;
					return Math.Pow(10, -m_precision);
				}

				return m_measurementUnit;
			}
		}

		/// <summary>
		/// Builds the format from m_gridPrecision: 2 gives "F2", or "P2" in percent format. Zero or
		/// less gives "0" or "P0", so no decimals appear.
		/// </summary>
		internal String CalculateFormat()
		{
			if (m_bPercentFormat)
			{
				if (m_gridPrecision <= 0)
					return "P0";
				return "P" + m_gridPrecision.ToString();
			}
			
			if (m_gridPrecision <= 0)
				return "0";
			return "F" + m_gridPrecision.ToString();
		}

		/// <summary>
		/// Counts decimal places by multiplying by ten until the fractional part is within 1e-10 of
		/// zero, stopping after 10 steps. Example: 2.375 needs three steps and returns 3. For -1.5,
		/// Floor gives -2, so the fractional part is 0.5 and the result is 1.
		/// </summary>
		public int GetDecimalPlaces(double dbVal)
		{
			if (dbVal == 0)
				return 0;

			int nMul = 0;
			const double d2 = 1e-10;
			while(dbVal - Math.Floor(dbVal) > d2 && nMul < 10)
			{
				nMul++;
				dbVal *= 10;
			}
			
			return nMul;
		}
	}
	#endregion

	#region ChartTemplate
	/// <summary>
	/// An ordered palette of SeriesColor entries. The parameterless constructor leaves it empty;
	/// the int constructor fills sixteen entries, each with the given gradient depth.
	/// </summary>
	public class ChartTemplate: System.Collections.CollectionBase
	{
		public ChartTemplate()
		{
		}

		public ChartTemplate(int gradientDepth)
		{
			System.Collections.IList list = List;

			list.Add(new SeriesColor(Color.LightSeaGreen, gradientDepth));
			list.Add(new SeriesColor(Color.MediumPurple, gradientDepth));
			list.Add(new SeriesColor(Color.DeepPink, gradientDepth));
			list.Add(new SeriesColor(Color.DarkOrchid, gradientDepth));
			list.Add(new SeriesColor(Color.LightSkyBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
			list.Add(new SeriesColor(Color.RoyalBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Tomato, gradientDepth));
			list.Add(new SeriesColor(Color.Violet, gradientDepth));
			list.Add(new SeriesColor(Color.Moccasin, gradientDepth));
			list.Add(new SeriesColor(Color.DarkBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Aquamarine, gradientDepth));
			list.Add(new SeriesColor(Color.Coral, gradientDepth));
			list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
			list.Add(new SeriesColor(Color.DodgerBlue, gradientDepth));
			list.Add(new SeriesColor(Color.DarkCyan, gradientDepth));
		}

		/// <summary>
		/// Reads outside the range return SeriesColor.Empty instead of throwing, and writes outside
		/// the range are ignored.
		/// </summary>
		public SeriesColor this[int index]
		{
			get
			{
				if (index < 0 || index >= List.Count)
					return SeriesColor.Empty;
				return (SeriesColor) (InnerList[index]);
			}
			set
			{
				if (index >= 0 && index < List.Count)
				{
					List[index] = value;
				}
			}
		}
		
		/// <summary>
		/// Shared by every chart that has no template of its own (UIChartBase starts with it), so
		/// changing its fonts or axis colour affects all of those charts.
		/// </summary>
		public static readonly ChartTemplate Default = new ChartTemplate(80);

		private static readonly System.Drawing.Font m_defaultAxisFont = new System.Drawing.Font("Tahoma", 7, System.Drawing.FontStyle.Regular);
		private static readonly System.Drawing.Font m_defaultValuelabelFont = new System.Drawing.Font("Tahoma", 7, System.Drawing.FontStyle.Bold);

		/// <summary>
		/// Null means the shared static Tahoma 7 fonts are used; setting a property back to null
		/// restores that fallback.
		/// </summary>
		private System.Drawing.Font m_axisFont = null;
		private System.Drawing.Font m_valueLabelFont = null;

		public System.Drawing.Font DefaultAxisFont
		{
			get {
				if (m_axisFont == null)
					return m_defaultAxisFont;
				return m_axisFont; }
			set { m_axisFont = value; }
		}


		public System.Drawing.Font DefaultValueLabelFont
		{
			get {
				if (m_valueLabelFont == null)
					return m_defaultValuelabelFont;
				return m_valueLabelFont; }
			set { m_valueLabelFont = value; }
		}

		private System.Drawing.Color m_axisColor = Color.Black;

		public System.Drawing.Color DefaultAxisColor
		{
			get {return m_axisColor;}
			set {m_axisColor = value;}
		}

		public int Add(SeriesColor value)
		{
			return List.Add(value);
		}

		public int Add(Color color)
		{
			return List.Add(new SeriesColor(color));
		}

		public int Add(Color color, Color selColor, Color color2, Color selColor2)
		{
			return List.Add(new SeriesColor(color,selColor,color2,selColor2));
		}

		public bool Contains(SeriesColor value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// The base insert notification runs only for SeriesColor values.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (value is SeriesColor)
			{
				base.OnInsertComplete(index, value);
			}
		}
	}
	#endregion

	#region PointObject
	/// <summary>
	/// Base for per-point elements of one Series. The constructor calls the virtual OnInitialize
	/// and OnSeriesColorChanged before any derived constructor body runs, so overrides see field
	/// initialisers but not assignments made in derived constructors.
	/// </summary>
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class PointObject : IDisposable
	{
		internal Series m_series;
		PointDisplayType m_displayType = PointDisplayType.VisibleForSelectedPoint;

		public PointObject(Series series)
		{
			m_series = series;
			OnInitialize();
			OnSeriesColorChanged(m_series.m_colors);
		}

		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Reset and ResetDisplayType set Invisible directly and raise no LabelsChange.
		/// </summary>
		public virtual void Reset()
		{
			m_displayType = PointDisplayType.Invisible;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Series
		{
			get 
			{
				return m_series; 
			}
		}

		[DefaultValue(PointDisplayType.Invisible)]
		public PointDisplayType DisplayType
		{
			get 
			{ 
				return m_displayType;
			}
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					// Notifications go through the owning series, so m_series must be set before
					// any setter is used.
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "PointObject.DisplayType");
				}
			}
		}

		protected virtual bool ShouldSerializeDisplayType()
		{
			return m_displayType != PointDisplayType.Invisible;
		}

		public virtual void ResetDisplayType()
		{
			m_displayType = PointDisplayType.Invisible;
		}


		internal virtual void OnInitialize()
		{}

		protected internal virtual void OnSeriesColorChanged(SeriesColor colors)
		{
		}

		protected internal virtual void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{ 
		}
	}
	#endregion 

	#region PointLabelsBase
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class PointLabelsBase: PointObject
	{
		/// <summary>
		/// The base constructor has already pushed series colours into m_boxBrush before this
		/// subscription. m_boxBrushChanged is cleared so the brush counts as untouched and keeps
		/// following series colours.
		/// </summary>
		public PointLabelsBase(Series series): base(series)
		{
			m_boxBrush.PropertyChanged += new UIBrushEventHandler(OnBoxBrushPropertyChanged);
			m_boxBrushChanged = false;
		}

		Font m_font = null;
		Pen m_linePen = null;
		int m_textPadding = 1;
		/// <summary>
		/// -1000 is a sentinel for "not set": PointDistance then returns the view's
		/// m_defaultPointDistance, and ShouldSerializePointDistance reports false.
		/// </summary>
		int m_pointDistance = -1000; 
		internal SolidBrush m_foreBrush = new SolidBrush(Color.Empty);
		UIBrush m_boxBrush = new UIBrush();
		/// <summary>
		/// 0 means the text uses the series colour unchanged; any other value goes through
		/// Helper.FromTextAlpha.
		/// </summary>
		internal int m_foreColorShift = 0;
		int m_lineColorShift = 30;
		bool m_bCustomFontColor = false;
		bool m_boxBrushChanged;
		LabelView m_labelView = LabelView.Default;
		bool m_linkToPoint;

		/// <summary>
		/// The handler is removed before the box brush is disposed, so the brush no longer calls
		/// back into this object during teardown.
		/// </summary>
		public override void Dispose()
		{
            if (m_boxBrush != null)
            {
                m_boxBrush.PropertyChanged -= new UIBrushEventHandler(OnBoxBrushPropertyChanged);
                m_boxBrush.Dispose();
            }
            m_boxBrush = null;
            if (m_foreBrush != null)
                m_foreBrush.Dispose();
            m_foreBrush = null;
            if (m_linePen != null)
                m_linePen.Dispose();
            m_linePen = null;
			base.Dispose();
		}

		#region Properties

		[XmlIgnore]
		public Font Font
		{
			// Falls back from the label's own font to the chart's ViewTemplate font, then to
			// ChartTemplate.Default when the series has no chart.
			get 
			{
				if (m_font != null)
					return m_font;

				if (m_series.m_chart != null)
					return m_series.m_chart.ViewTemplate.DefaultValueLabelFont;

				return ChartTemplate.Default.DefaultValueLabelFont; 
			}
			set
			{
				if (!UIElements.UIControl.EqualFonts(m_font, value))
				{
					m_font = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Font");
				}
			}
		}

		protected internal virtual bool ShouldSerializeFont()
		{
			return (m_font != null);
		}

		public virtual void ResetFont()
		{
			Font = null;
		}


		public Color ForeColor
		{
			get { return m_foreBrush.Color; }
			set
			{
				if (ForeColor != value)
				{
					// Marks the colour as user-chosen so OnSeriesColorChanged stops overwriting
					// it; ResetForeColor clears the mark and reapplies the series colours.
					m_bCustomFontColor = true;
					m_foreBrush.Color = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ForeColor");
				}
			}
		}

		bool ShouldSerializeForeColor()
		{
			return m_bCustomFontColor;
		}

		void ResetForeColor()
		{
			m_bCustomFontColor = false;
			OnSeriesColorChanged(m_series.m_colors);
			m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ForeColor");
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush BoxBrush
		{
			get { return m_boxBrush; }
		}

		bool ShouldSerializeBoxBrush()
		{
			return m_boxBrushChanged;
		}

		void ResetBoxBrush()
		{
			m_boxBrush.Reset();
			m_boxBrushChanged = false;
			OnSeriesColorChanged(m_series.m_colors);
			m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ResetBoxBrush");
		}

		[DefaultValue(LabelView.Default)]
		public LabelView LabelView
		{
			get { return m_labelView; }
			set
			{
				if (m_labelView != value)
				{
					m_labelView = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LabelView");
				}
			}
		}


		[DefaultValue(1)]
		public int TextPadding
		{
			get { return m_textPadding; }
			set
			{
				if (m_textPadding != value)
				{
					m_textPadding = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "BorderThickness");
				}
			}
		}

		public int PointDistance
		{
			get 
			{ 
				if (m_pointDistance != -1000)
					return m_pointDistance;

				return m_series.View.m_defaultPointDistance; 
			}
			set
			{
				if (m_pointDistance != value)
				{
					m_pointDistance = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "PointDistance");
				}
			}
		}

		bool ShouldSerializePointDistance()
		{
			return m_pointDistance != -1000;
		}

		void ResetPointDistance()
		{
			PointDistance = -1000;
		}

		[DefaultValue(30)]
		public int LinkColorShift
		{
			get { return m_lineColorShift; }
			set
			{
				if (m_lineColorShift != value)
				{
					m_lineColorShift = value;
					OnSeriesColorChanged(m_series.m_colors);
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LinkColorShift");
				}
			}
		}

		[DefaultValue(false)]
		public bool LinkToPoint
		{
			get { return m_linkToPoint; }
			set
			{
				if (m_linkToPoint != value)
				{
					m_linkToPoint = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LinkToPoint");
				}
			}
		}

		internal SolidBrush ForeBrush
		{
			get { return m_foreBrush; }
		}

		/// <summary>
		/// Returns a pen only when LinkToPoint is on and the box border colour has a non-zero
		/// alpha. The width is the border thickness, or 1 when that is zero or less. The pen is
		/// cached, updated in place and disposed by Dispose, so callers must not dispose it.
		/// </summary>
		internal Pen LinePen
		{
			get 
			{ 
				if (m_linkToPoint) 
				{
					int colShift = m_boxBrush.BorderColor.A;
					if (colShift > 0)
					{
						int width = m_boxBrush.BorderThickness > 0 ? m_boxBrush.BorderThickness : 1;
						if (m_linePen == null)
							m_linePen = new Pen(m_boxBrush.BorderColor, width);
						else if (m_linePen.Color != m_boxBrush.BorderColor || m_linePen.Width != width)
						{
							m_linePen.Color = m_boxBrush.BorderColor;
							m_linePen.Width = width;
						}
						return m_linePen;
					}
				}
				return null; 
			}
		}


		#endregion Properties

		void OnBoxBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			// A colour change on the box brush stops automatic border shading by setting the shift
			// to zero.
			if ((e.Property & BrushProperty.Color) != 0)
				m_lineColorShift = 0;

			// While the brush is in its Updating state the series is not notified, but the brush
			// is still marked as changed.
			if ((m_boxBrush.m_tmpFlags & UIBrush.TmpFlags.Updating) == 0)
				m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Brush");
			m_boxBrushChanged = true;
		}

		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			Color col = colors.Color;
			// A fully transparent series colour leaves the label colours as they are.
			if (col.A == 0)
				return;

			if (!m_bCustomFontColor)
				m_foreBrush.Color = m_foreColorShift == 0 ? col : Helper.FromTextAlpha(m_foreColorShift, col);

			if (!m_boxBrushChanged)
			{
				// The border is the series colour shaded by m_lineColorShift, which is 30 by
				// default; a shift of 0 uses the series colour as is.
				m_boxBrush.BorderColor = m_lineColorShift > 0 ? Helper.GradientColor(col, m_lineColorShift) : col;
				// Setting BorderColor raises OnBoxBrushPropertyChanged, which marks the brush as
				// changed. Clearing the flag again keeps this derived colour from counting as a
				// user edit.
				m_boxBrushChanged = false;
			}


		}

		protected internal override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// Padding and distance scale by the width factor only and are truncated: padding 1 at
			// factor 1.5 stays 1. Non-positive distances, including the -1000 sentinel, are left
			// alone.
			float ref_factor = factor.Width;

			m_textPadding = (int)(m_textPadding * ref_factor);
			if (m_pointDistance>0)
				m_pointDistance = (int)(m_pointDistance * ref_factor);

			if (m_boxBrush != null)
				m_boxBrush.Scale(factor.Width, factor.Height, false);
		}


	}
	#endregion


	
	#region PieChartLabels
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class PieChartLabels: PointLabelsBase
	{
		public PieChartLabels(Series series): base(series)
		{}

		/// <summary>
		/// Defaults to InsideCentered; changes raise LabelsChange on the owning series.
		/// </summary>
		PieLabelPosition m_labelPosition = PieLabelPosition.InsideCentered;

		public PieLabelPosition Position
		{
			get 
			{ 
				return m_labelPosition; 
			}
			set 
			{
				if (m_labelPosition != value)
				{
					m_labelPosition = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Label.Position");
				}
			}
		}

	}
	#endregion PieChartLabels
}
