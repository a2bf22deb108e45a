/*
 * Draws point markers for a series in one of several shapes. Each marker is sized by a radius and
 * colored with the colors the series pushes in through OnSeriesColorChanged. OnPaint walks the
 * screen points and passes each one to DrawMarker, which uses the selected radius and color for
 * the selected index only. Setting the shape or a radius reports a LabelsChange to the owning
 * series. Reset and ScaleElement change the same fields without reporting anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The markers drawn on the points of a series (circle, square, cross, ...), in the series color;
	/// the selected point gets a bigger marker in the selected color.
	/// </summary>
	public class PointMarkers : PointObject
	{
		MarkerType m_type;
		int m_radius = 3;
		int m_selectedRadius = 4;
		/// <summary>
		/// Black until the series first pushes its colors.
		/// </summary>
		Color m_color = Color.Black, m_selectedColor = Color.Black;

		public PointMarkers(Series series, MarkerType type) : base(series)
		{
			m_type = type;
		}

		public MarkerType Type
		{
			get { return m_type; }
			set
			{
				// Only a real change of shape is reported, while the radius setters report on
				// every assignment.
				if (m_type != value)
				{
					m_type = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Markers.Type");
				}
			}
		}

		/// <summary>Half size of a marker in pixels.</summary>
		public int Radius
		{
			get { return m_radius; }
			set { m_radius = value; m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Markers.Radius"); }
		}

		/// <summary>Half size of the selected point's marker in pixels.</summary>
		public int SelectedRadius
		{
			get { return m_selectedRadius; }
			set { m_selectedRadius = value; m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Markers.SelectedRadius"); }
		}

		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			// Null colors leave the previous ones in place.
			if (colors == null)
				return;
			m_color = colors.Color;
			m_selectedColor = colors.SelectedColor;
		}

		/// <summary>Draws the markers of all points; selectedIndex (index into points, or -1) is drawn selected.</summary>
		public void OnPaint(Graphics g, Point[] points, int selectedIndex)
		{
			if (points == null)
				return;
			// A selectedIndex of -1, or any index outside the array, marks no point as selected.
			for (int i = 0; i < points.Length; i++)
				DrawMarker(g, points[i], i == selectedIndex);
		}

		/// <summary>Draws one marker centered on p.</summary>
		public void DrawMarker(Graphics g, Point p, bool selected)
		{
			int r = selected ? m_selectedRadius : m_radius;
			Color color = selected ? m_selectedColor : m_color;
			// A radius of zero or less, or a fully transparent color, draws nothing.
			if (r <= 0 || color.A == 0)
				return;
			using (SolidBrush brush = new SolidBrush(color))
			using (Pen pen = new Pen(color, 2))
			{
				switch (m_type)
				{
					// Each shape spans 2r around p; the line shapes use a 2 px pen.
					case MarkerType.Cross:
						g.DrawLine(pen, p.X - r, p.Y - r, p.X + r, p.Y + r);
						g.DrawLine(pen, p.X - r, p.Y + r, p.X + r, p.Y - r);
						break;
					case MarkerType.Plus:
						g.DrawLine(pen, p.X - r, p.Y, p.X + r, p.Y);
						g.DrawLine(pen, p.X, p.Y - r, p.X, p.Y + r);
						break;
					case MarkerType.Square:
						g.FillRectangle(brush, p.X - r, p.Y - r, 2 * r, 2 * r);
						break;
					case MarkerType.Diamond:
						g.FillPolygon(brush, new[] { new Point(p.X, p.Y - r), new Point(p.X + r, p.Y), new Point(p.X, p.Y + r), new Point(p.X - r, p.Y) });
						break;
					// The apex sits at p.Y - r, which is on top because screen y grows downward.
					case MarkerType.Triangle:
						g.FillPolygon(brush, new[] { new Point(p.X, p.Y - r), new Point(p.X + r, p.Y + r), new Point(p.X - r, p.Y + r) });
						break;
					case MarkerType.InvertedTriangle:
						g.FillPolygon(brush, new[] { new Point(p.X, p.Y + r), new Point(p.X + r, p.Y - r), new Point(p.X - r, p.Y - r) });
						break;
					// Circle and any other shape fall through to a filled circle.
					default:
						g.FillEllipse(brush, p.X - r, p.Y - r, 2 * r, 2 * r);
						break;
				}
			}
		}

		public override void Reset()
		{
			base.Reset();
			// The colors are left as they are, since they come from the series.
			m_type = MarkerType.Circle;
			m_radius = 3;
			m_selectedRadius = 4;
		}

		protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified == BoundsSpecified.None)
				return;
			// Only the width factor is used, and the result is truncated: a radius of 3 at factor
			// 1.5 becomes 4.
			m_radius = (int)(m_radius * factor.Width);
			m_selectedRadius = (int)(m_selectedRadius * factor.Width);
		}
	}
}
