using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	/// <summary>
	/// A class that get/set an editable property.
	/// </summary>
	public class EditableProperty
	{
		/// <summary>
		/// Gets or sets the property description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }
		
		/// <summary>
		/// Gets or sets the property name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		
		/// <summary>
		/// Gets or sets the property unit.
		/// </summary>
		/// <value>The unit.</value>
		public string Unit { get; set; }
		
		/// <summary>
		/// Gets or sets the property modifier.
		/// </summary>
		/// <value>The editor.</value>
		public IPropertyModifier Modifier { get; set; }

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			string value = string.Empty;
			if (Modifier != null)
			{
				value = Modifier.TextValue;
			}
			return string.Format(CultureInfo.InvariantCulture, "ApplicationProperty: {0}, modifier={1}{2}",
				Name, value, Unit);
		}
	}
}
