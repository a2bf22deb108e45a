using System.Collections;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The charts of a <see cref="UIChartPanel"/>, from top to bottom. Adding or removing a chart makes the
	/// panel its parent (or drops it) and tells the panel, which shares its argument axis and arranges them.
	/// </summary>
	public class UIChartCollection : CollectionBase
	{
		readonly UIChartPanel m_panel;

		public UIChartCollection(UIChartPanel panel)
		{
			m_panel = panel;
		}

		public UIChart this[int index]
		{
			get { return (UIChart)InnerList[index]; }
		}

		public int Add(UIChart chart)
		{
			return List.Add(chart);
		}

		public void Insert(int index, UIChart chart)
		{
			List.Insert(index, chart);
		}

		public void Remove(UIChart chart)
		{
			List.Remove(chart);
		}

		public int IndexOf(UIChart chart)
		{
			return InnerList.IndexOf(chart);
		}

		public bool Contains(UIChart chart)
		{
			return InnerList.Contains(chart);
		}

		/// <summary>
		/// The chart (or the part of it) at p, given in the panel's content coordinates.
		/// </summary>
		public UIElement GetChildAtPoint(Point p, GetElementAtPointSkip skip)
		{
			for (int i = InnerList.Count - 1; i >= 0; i--)
			{
				UIElement element = this[i].GetElementAtPoint(p, skip);
				if (element != null)
					return element;
			}
			return null;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			UIChart chart = (UIChart)value;
			chart.SetParent(m_panel);
			m_panel.OnChartAdded(new UIElementEventArgs(chart));
			m_panel.RearrangeCharts();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			UIChart chart = (UIChart)value;
			chart.SetParent(null);
			m_panel.OnChartRemoved(new UIElementEventArgs(chart));
			m_panel.RearrangeCharts();
		}

		protected override void OnClear()
		{
			while (InnerList.Count > 0)
				List.RemoveAt(InnerList.Count - 1);
		}
	}
}
