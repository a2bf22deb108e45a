/*
 * Wraps a styled Renvaren radio element in a user control and forms a group from sibling controls.
 * Whenever one becomes checked, by property, focus or tap, every other RadioButton directly inside
 * the same parent is unchecked. Siblings are cleared through their Checked setter, so each one
 * that was checked raises its own CheckedChanged. Focus changes also restyle the inner element,
 * and resizing keeps it the same size as the control.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	#region Using directives

	using System;
	using System.Windows.Forms;
	using System.Linq;

	using Renvaren.UIElements;

	#endregion

	public partial class RadioButton : UserControl
	{
		private ToutatisFont _font;

		public RadioButton()
		{
			InitializeComponent();
			DefaultValues();
		}

		#region Public properties

		#region Engine - property overrides - moved from the control events

		public override String Text
		{
			get
			{
				return uiRadioButton.Text;
			}
			set
			{
				// A null assignment is ignored and leaves the previous text in place.
				if (value != null)
				{
					uiRadioButton.Text = value;
				}
			}
		}

		#endregion

		public Boolean Checked
		{
			get
			{
				return this.uiRadioButton.Checked;
			}
			set
			{
				// An assignment equal to the current state does nothing, so no event fires and no
				// sibling is touched.
				if (this.uiRadioButton.Checked != value)
				{
					this.uiRadioButton.Checked = value;

					// For example, take buttons A, B and C under one parent with B checked, and
					// set A.Checked to true. A's inner element is checked first. B is then cleared
					// and raises its CheckedChanged, C is unchanged and stays silent, and A raises
					// its own event last.
					if (this.Checked)
					{
						UncheckRadioButtons();
					}

					if (this.CheckedChanged != null)
					{
						this.CheckedChanged(this, new EventArgs());
					}
				}
			}
		}

		public ToutatisFont TextFont
		{
			get
			{
				return this._font;
			}
			set
			{
				if (this._font == value)
				{
					return;
				}

				this.uiRadioButton.Font = FontConfiguration.GetFont(value);
				this._font = value;
			}
		}

		#endregion

		#region Public events

		public event EventHandler CheckedChanged;

		#endregion


		#region Microsoft Engine Code - control events and methods

		private void UserRadioButton_GotFocus(object sender, EventArgs e)
		{
			uiRadioButton.FocusedBackground.BorderColor = Constants.GarlaviaBlue;
			uiRadioButton.BackColor = Constants.GarlaviaBlue;
			uiRadioButton.ForeColor = Constants.GarlaviaWhite;
			// These fonts go straight to the inner element and leave the value reported by
			// TextFont unchanged.
			uiRadioButton.Font = FontConfiguration.GetFont(ToutatisFont.SmallBold);

			// This sets the inner element directly and not through the Checked property, so
			// gaining focus does not raise this control's CheckedChanged. Siblings are still
			// cleared, and those that were checked do raise theirs.
			uiRadioButton.Checked = true;

			this.UncheckRadioButtons();
		}

		private void UserRadioButton_LostFocus(object sender, EventArgs e)
		{
			uiRadioButton.BackColor = Constants.GarlaviaTransparent;
			uiRadioButton.ForeColor = Constants.GarlaviaBlack;
			uiRadioButton.Font = FontConfiguration.GetFont(ToutatisFont.Large);
		}

		private void UserRadioButton_Click(object sender, UIMouseEventArgs e)
		{
			// Only clears the siblings and raises no event for this control.
			UncheckRadioButtons();
		}

		private void UserRadioButton_Resize(object sender, EventArgs e)
		{
			//The Resize event is being handled before the control is completely initialized and the superclass
			// is ignoring the test from: if (rid == 0) in method = OnLayoutChanged
			if(!(this.uiRadioButton.Size.Equals(this.Size )))
			{
				this.uiRadioButton.Size = this.Size;
			}
		}

		#endregion

		#region Private methods

		private void DefaultValues()
		{
			TextFont = ToutatisFont.Large;
			
		}

		private void UncheckRadioButtons()
		{
			// A control that is not yet placed in a container has no siblings to clear.
			if (this.Parent == null)
			{
				return;
			}

			// this is a sweet LINQ statement
			var otherRadioButtons = this.Parent.Controls.OfType<RadioButton>();

			// Only direct children of the same parent that are this RadioButton type are visited,
			// so buttons in another panel form a separate group.
			foreach (var button in otherRadioButtons)
			{
				if (!button.Equals(this))
				{
					// Going through the setter means a sibling that was checked raises its event.
					// It does not call back into this method, because it is being unchecked.
					button.Checked = false;
				}
			}
		}

		#endregion

		#region Control serialization

		// Specifies whether the UserControl needs to persist its TextFont property.
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private bool ShouldSerializeTextFont()
		{
			return (this.TextFont != ToutatisFont.Large);
		}

		// Resets the TextFont property to its default value
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private void ResetTextFont()
		{
			this.TextFont = ToutatisFont.Large;
		}

		#endregion
	}
}
