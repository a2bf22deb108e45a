using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a single level on chart axis
	/// </summary>
	[UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class Level : IDisposable
	{
		internal LevelCollection m_owner;

		private double m_value;
		internal Pen m_pen;

		/// <summary>
		/// Creates a new instance of UILevel with Value property set to zero
		/// </summary>
		public Level() 
		{}

		/// <summary>
		/// Create a new instance of the UILevel class with a specified value
		/// </summary>
		/// <param name="value">The value of the level</param>
		public Level(double value)
		{
			m_value = value;
		}
	
		/// <summary>
		/// Create a new instance of the UILevel class with specified value and color
		/// </summary>
		/// <param name="value">The value of the level</param>
		/// <param name="color">The color of the level</param>
		public Level(double value, Color color)
		{
			m_value = value;
			this.Pen.Color = color;
		}

		/// <summary>
		/// Release all resources
		/// </summary>
		public void Dispose()
		{
			if(m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
		}

		/// <summary>
		/// Gets or sets the value of the level
		/// </summary>
		/// <value>
		/// Represent the value of the level.
		/// </value>
		[System.ComponentModel.DefaultValue(0.0)]
		public double Value
		{
			get
			{
				return m_value;
			}
			set
			{
				if(m_value != value)
				{
					m_value = value;
					if(m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Value");
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the level
		/// </summary>
		/// <value>
		/// Returns or sets color of the UILevel
		/// </value>
		public Color Color
		{
			get
			{
				if(m_pen == null || m_pen.Color.A <= 0)
				{
					if(m_owner == null)
						return LevelCollection.m_defaultPen.Color;
					return m_owner.Color;
				}
				return m_pen.Color;
			}
			set
			{
				if(this.Color.A == 0 && value.A == 0)
					return;
				if(this.Color != value)
				{
					this.Pen.Color = value;
					if(m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Color");
				}
			}
		}

		/// <summary>
		/// Get or set the thickness of the level in pixels
		/// </summary>
		/// <value>
		/// Represent the thickness of the level.
		/// </value>
		[System.ComponentModel.DefaultValue(1)]
		public int Thickness
		{
			get
			{
				if(m_pen == null)
				{
					if(m_owner == null)
						return 1;
					return m_owner.Thickness;
				}
				return (int) m_pen.Width;
			}
			set
			{
				if(this.Thickness != value)
				{
					this.Pen.Width = value;
					if(m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Thickness");
				}
			}
		}

		/// <summary>
		/// Gets or sets the DashStyle of the level
		/// </summary>
		[System.ComponentModel.DefaultValue(DashStyle.Solid)]
		public DashStyle Style
		{
			get
			{
				if(m_pen == null)
					return DashStyle.Solid;
				return m_pen.DashStyle;
			}
			set
			{
				if(this.Style != value)
				{
					this.Pen.DashStyle = value;
					if(m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Style");
				}
			}
		}

		internal Pen Pen
		{
			get
			{
				if(m_pen == null)
					m_pen = new Pen(Color.Empty);
				return m_pen;
			}
		}

	}
}
