/*
 * Draws a column series as trend bars: a bar whose top pixel lies below the previous bar's top is
 * filled with the falling brush, and other bars go through the base column drawing. GetDelegate
 * chooses the active falling brush and stores the base draw delegate. DrawTrendBars needs both, so
 * GetDelegate must run before any bar is drawn. OnPaint seeds the previous pixel from the item
 * before the first visible one, and DrawTrendBars then carries it from bar to bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Renvaren.Drawing;
using Renvaren.UIElements;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents the draw object to have TrendBar instead of ClusteredColumn.
	/// </summary>
	public class TrendBarView : ColumnView
	{
		#region Defaults
		/// <summary>
		/// Template for the falling brush: series color changes recolor it, and FallingBar starts
		/// as a copy of it.
		/// </summary>
		private UIBrush m_defaultFallingBar = new UIBrush(Color.Red);
		#endregion
		
		#region Variables
		private UIBrush m_fallingBar;
		private DrawBarDelegate m_stdDraw = null;
		private UIBrush m_actFallUIBrush = null, m_actFallSelUIBrush;
		private int m_prevValue;
		#endregion
		
		#region Constructor and Dispose

		/// <summary/> 
		public TrendBarView(Series series) : base(series)
		{
		}

		/// <override/>
		public override void Dispose()
		{
			if (m_defaultFallingBar != null)
			{
				m_defaultFallingBar.Dispose();
				m_defaultFallingBar = null;
				if (m_fallingBar != null)
				{
					m_fallingBar.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
					m_fallingBar.Dispose();
					m_fallingBar = null;
				}
			}
			base.Dispose ();
		}

		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the brush for the column that owns this series or this items.
		/// </summary>
		/// <remarks>The inherited drawing rules can't be used for multi painting of this group.
		/// For example RotatedThinner and so on... If the item is selected
		/// the ColumItem uses BarSelectedBrush instead of this mechanism</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public UIBrush FallingBar
		{
			get
			{
				// Created on first read as a copy of the default, and subscribed so that edits to
				// it raise change notifications.
				if (m_fallingBar == null)
				{
					m_fallingBar = new UIBrush(m_defaultFallingBar);
					m_fallingBar.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_fallingBar;
			}
		}

		private bool ShouldSerializeFallingBar()	// must be private!!!
		{
			return m_fallingBar != null && !m_fallingBar.Equals(m_defaultFallingBar);
		}

		/// <summary>
		/// Reset the brush to default value.
		/// </summary>
		public void ResetFallingBar()
		{
			if (m_fallingBar != null)
			{
				// Unsubscribe before disposing. The next FallingBar read builds a fresh copy of
				// the default.
				m_fallingBar.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
				m_fallingBar.Dispose();
				m_fallingBar = null;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "FallingBar");
			}
		}

		#endregion

		#region public functions

		/// <override/>
		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			// On a red series the falling color becomes dark red, so falling bars stay distinct
			// from the others.
			Color newBorder = (colors.Color == Color.Red ? Color.DarkRed : Color.Red);
			// Checked before the default changes, so a copy nobody edited is refreshed at the end
			// to follow the new default.
			bool isDefaultBrush = m_fallingBar != null && m_fallingBar.Equals(m_defaultFallingBar);
			base.OnSeriesColorChanged (colors);
			if (colors.m_shift != 0)
				colors.SetBrush(m_defaultFallingBar, newBorder);
			else
			{
				m_defaultFallingBar.BackColor = newBorder;
				if ((colors.Color2.A > 0))
					m_defaultFallingBar.Gradient = new GradientColor(newBorder);
			}
			if (isDefaultBrush)
				m_fallingBar.Copy(m_defaultFallingBar);
		}
		#endregion

		#region protected functions, fields, properties

		/// <override/>
		protected internal override DrawBarDelegate GetDelegate(ValueRange visibleRange)
		{
			m_actFallUIBrush =  m_fallingBar == null ? m_defaultFallingBar : m_fallingBar;
			m_actFallSelUIBrush = m_actFallUIBrush;
			m_stdDraw = base.GetDelegate(visibleRange);
			// A transparent falling brush turns the trend logic off, and plain columns are drawn.
			if (!UIBrushBase.IsTransparentBrush(m_actFallUIBrush))
				return new DrawBarDelegate(DrawTrendBars);
			return m_stdDraw;
		}

		/// <override/>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			int i = m_arguments.FirstVisibleIndex;

			// Step back one item so the first visible bar is compared with its predecessor. At
			// index 0 it is compared with itself and is drawn as a normal bar.
			if (i > 0)
				--i;
			if (i >= 0)
				m_prevValue = ValueByIndexToPixelY(i);
			base.OnPaint(e, chartArea);
		}

		private void DrawTrendBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			// Height is recomputed from the baseline m_y0. With m_y0 at 200, y 150 gives a 50
			// pixel bar above it, and y 250 gives -50, drawn from 200 downward. Zero draws
			// nothing.
			h = m_y0 - y;
			if (y > m_prevValue)
			{
				if (h > 0)
				{
					m_actFallUIBrush.Draw.Invoke(g, new Rectangle(x, y, m_barWidth, h));
				}
				else if (h < 0)
				{
					m_actFallUIBrush.Draw.Invoke(g, new Rectangle(x, m_y0, m_barWidth, -h));
				}
			}
			else
			{
				if (h > 0)
					m_stdDraw(g, x, y, h, bSelected);
				else if (h < 0)
					m_stdDraw(g, x, m_y0, -h, bSelected);
			}
			m_prevValue = y;
		}

		#endregion
	}
}
