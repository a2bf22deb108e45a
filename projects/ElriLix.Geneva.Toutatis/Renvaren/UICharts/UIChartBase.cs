/*
 * Base control for charts. It owns a TableSeries whose Column collection is exposed as Series,
 * listens to that table's property changes, and republishes chart changes through the
 * PropertyChanged event. A legend is created on first access to Legend and reserves layout space
 * through AddLegendOffset. It is re-measured on resize and font changes, and it handles clicks
 * inside its bounds, which toggle series selection. Series colours are handed out in turn from the
 * ViewTemplate palette. The chart area background brush is created lazily and repaints the control
 * whenever it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	#region UIChartBase

	public class UIChartBase : UIControl
	{
		/// <summary>
		/// The table is created first because Series is its Column collection; the handler is
		/// removed again in Dispose.
		/// </summary>
		public UIChartBase()
		{
			m_dataTable = new TableSeries(this);
			m_dataTable.PropertyChanged += new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			m_series = m_dataTable.Column;
		}

		internal Thickness m_titlePadding = new Thickness(3);

		#region Events
		public event ChartPropertyChangedHandler PropertyChanged;
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_dataTable != null)
				{
					// The handler is removed before the table is disposed, so its teardown cannot
					// call back into this control.
					m_dataTable.PropertyChanged -= new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
					m_dataTable.Dispose();
					m_dataTable = null;
					m_series = null;
				}
				if (m_legend != null)
				{
					m_legend.Dispose();
				}
				m_legend = null;
			}
			base.Dispose(disposing);
		}

		#region Properties
		internal TableSeries m_dataTable;
		internal SeriesCollection m_series;
		internal UILegend m_legend;

		#endregion Properties

		internal override ElementInternalFlags DefaultFlags()
		{
			return (ElementInternalFlags)(0x40000000 | 0x01000000 | 0x20); 
		}

		protected internal override Size DefaultSize
		{ 
			get { return new Size(220,150); } 
		}

		public SeriesCollection Series 
		{
			get { return m_series; }
		}

		internal TableSeries Table
		{
			get { return m_dataTable; }
		}

		#region Methods
		/// <summary>
		/// Added series take this chart as owner. Removed ones lose both owner and arguments, so
		/// they keep no references back to it.
		/// </summary>
		protected internal virtual void OnSeriesAdded(Series series)
		{
			series.SetOwner(this);
		}

		protected internal virtual void OnSeriesRemoved(Series series)
		{
			series.SetOwner(null);
			series.SetArguments(null);
		}
		#endregion Methods

		[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterUILegend")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UILegend Legend 
		{
			get 
			{ 
				if (m_legend == null)
				{
					// A derived CreateLegendControl may return null; the field then stays null and
					// creation is tried again on the next access.
					if ((m_legend = CreateLegendControl()) != null)
						m_legend.Parent = this;
				}
				return m_legend; 
			}
		}

		protected internal virtual void OnLegendLayoutChanged()
		{
			Invalidate();
		}


		protected virtual UILegend CreateLegendControl()
		{
			UILegend legend = new UILegend();
			legend.HorizontalAlignment = UIElements.HAlignment.Right;
			legend.Margin = new Thickness(2);
			return legend;
		}

		public Thickness TitlePadding
		{
			get { return m_titlePadding; }
			set 
			{
				if (m_titlePadding!=value)
				{
					m_titlePadding = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "TitlePadding");
				}
			}
		}

		/// <summary>
		/// Serialised only when All differs from the default of 3 that ResetTitlePadding restores.
		/// </summary>
		protected virtual bool ShouldSerializeTitlePadding()
		{
			return m_titlePadding.All!=3;
		}

		public virtual void ResetTitlePadding()
		{
			TitlePadding = new Thickness(3);
		}

		/// <summary>
		/// Only a visible legend placed outside the chart area takes space. A top legend adds its
		/// height plus Margin.Vertical to vertical.Farther, and a bottom one adds it to
		/// vertical.Near. Otherwise a left or right legend adds its width plus Margin.Horizontal to
		/// the matching horizontal side. Example: height 40 with Margin.Vertical 4 adds 44, while a
		/// legend that is neither left nor right nor top nor bottom adds nothing.
		/// </summary>
		internal void AddLegendOffset(ref Offsets vertical, ref Offsets horizontal)
		{
			if (m_legend !=null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				VAlignment verticalAlignment = m_legend.VerticalAlignment;

				switch (verticalAlignment)
				{
					case VAlignment.Top:
						vertical.Farther += m_legend.Height + m_legend.Margin.Vertical;
						break;
					case VAlignment.Bottom:
						vertical.Near += m_legend.Height + m_legend.Margin.Vertical;
						break;
					default:
						HAlignment horizontalAlignment = m_legend.HorizontalAlignment;
						if (horizontalAlignment == HAlignment.Left)
							horizontal.Near += m_legend.Width + m_legend.Margin.Horizontal;
						else if (horizontalAlignment == HAlignment.Right)
							horizontal.Farther += m_legend.Width + m_legend.Margin.Horizontal;
						break;
				}
			}
		}


		#region Appearance
		
		internal ChartTemplate m_viewTemplate = ChartTemplate.Default;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ChartTemplate ViewTemplate
		{
			get { return m_viewTemplate; }
			set
			{
				if (m_viewTemplate != value)
				{
					m_viewTemplate = value;
					OnViewTemplateChanged(value);
				}
			}
		}

		int m_defaultColorCounter = 0;

		/// <summary>
		/// Cycles through the template with a running counter, so with 16 colours the 17th call
		/// returns index 0 again. The template must not be empty, because the index is taken modulo
		/// its Count.
		/// </summary>
		internal SeriesColor GetDefaultColor()
		{
			int colorIdx = m_defaultColorCounter % m_viewTemplate.Count;
			m_defaultColorCounter++;
			return m_viewTemplate[colorIdx];
		}

		#region Chart area

		internal UIBrush m_chartAreaBackground;
		internal Rectangle m_chartArea;

		/// <summary>
		/// Returns zero when no background brush exists or its border thickness is zero or
		/// negative.
		/// </summary>
		internal int ChartBorder
		{
			get
			{
				if (m_chartAreaBackground == null)
					return 0;
				int thickness = m_chartAreaBackground.BorderThickness;
				if (thickness <= 0)
					return 0;
				return thickness;
			}
		}

		public UIBrush ChartAreaBackground
		{
			// Created on first access with a repaint handler; every access also invalidates the
			// control.
			get 
			{
				if (m_chartAreaBackground == null)
				{
					m_chartAreaBackground = new UIBrush();
					m_chartAreaBackground.PropertyChanged += new UIBrushEventHandler(OnChartAreaBrushPropertyChanged);
				}
				Invalidate(); 
				return m_chartAreaBackground; 
			}
		}

		protected virtual void OnChartAreaBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			Invalidate();
		}

		protected  bool ShouldSerializeChartAreaBackground()
		{
			// Serialisation and reset are left to m_baseAppearance under the name
			// ChartAreaBackground.
			return m_baseAppearance.ShouldSerialize(m_chartAreaBackground, "ChartAreaBackground");
		}

		public virtual void ResetChartAreaBackground()
		{
			m_baseAppearance.Reset(m_chartAreaBackground, "ChartAreaBackground");
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Rectangle ChartArea
		{
			get { return m_chartArea; }
		}

		#endregion Chart area

		#endregion Appearance

		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize(newCtrlSize);

			// The legend's automatic size depends on the control's size and font, so it is marked
			// for re-measuring.
			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);

			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();
		}

		#region Events
		protected virtual void OnDataSourceChanged(object sender, ChartDataChangedEventArgs e) 
		{
		}

		protected virtual void OnSeriesPropertyChanged(object sender, ChartPropertyChangedEventArgs e) 
		{
		}

		protected virtual void OnViewTemplateChanged(ChartTemplate template)
		{
		}

		/// <summary>
		/// Lets other classes in the assembly raise PropertyChanged through the overridable
		/// OnPropertyChanged.
		/// </summary>
		internal void SetPropertyChange(PropertyChangedFlags change, string propertyName)
		{
			OnPropertyChanged(change, propertyName);
		}

		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
		}
		#endregion Events

		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
		}

		protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			
			if (m_legend != null)
				m_legend.ScaleElement(factor, factor);
		}

		public virtual List<LegendItem> GetLegentItems()
		{
			return null;
		}

		/// <summary>
		/// By default reports no hit: returns -1 with no series.
		/// </summary>
		protected virtual int HitTest(Point p, out Series selectedSeries)
		{
			selectedSeries = null;
			return -1;
		}

		/// <summary>
		/// Clicks inside an enabled, visible legend are moved into legend coordinates and are not
		/// passed to the base: a legend at (100,10) receives a click at (120,30) as (20,20). A hit
		/// series flips IsSelected and the chart repaints.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_legend != null && m_legend.IsEnabledVisible && Enabled)
			{
				Rectangle legbounds = m_legend.Bounds;
				Point p = e.ContentLocation;

				if (legbounds.Contains(p))
				{
					p.Offset(-legbounds.X, -legbounds.Y);

					Series selSeries = m_legend.HitTest(p);
					if (selSeries != null)
					{
						selSeries.IsSelected= !selSeries.IsSelected;
						Invalidate();
					}
				}
				else
					base.OnClick(e);
			}
			else
				base.OnClick(e);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			// Default look is a padding of 5 and a white base brush.
			m_padding = new Thickness(5);
			style.UIBaseAppearance.SetBrush(Color.White, Color.Transparent, 0);
		}
	}
	#endregion UIChartBase
}
