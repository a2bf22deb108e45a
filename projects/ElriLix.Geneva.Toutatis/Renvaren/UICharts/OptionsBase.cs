using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	/// <summary>
	/// <see cref=" OptionsBase "/> contains common options for <see cref="OptionsBarChart"/>, <see cref="OptionsLineChart"/> and <see cref="OptionsPieChart"/>.
	/// </summary>
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class OptionsBase
	{
		internal bool m_autoUnitMode = true;

		/// <summary>
		/// Constructs <see cref="OptionsBase"/>.
		/// </summary>
		public OptionsBase()
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether the measurement units are automatically switched between seconds, days, months and years / between bytes, KB, MB....
		/// As some units has different lengths the labels are moving accordingly. For proper function this feature requires the ascending order of series in the Y Axis
		/// </summary>
		[DefaultValue(true)]
		public bool AutoUnitMode
		{
			get { return m_autoUnitMode; }
			set
			{
				if (m_autoUnitMode != value)
				{
					m_autoUnitMode = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "OptionsBase.AutoUnitMode");
				}
			}
		}

		/// <summary>
		/// Occurs when a property changes inside the control.
		/// </summary>
		public event ChartPropertyChangedHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="change">Kind of the change.</param>
		/// <param name="propertyName">Name of the changed property.</param>
		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
		}
	}
}
