/*
 * Builds a bottom bar with a left and a right text button and a non-clickable arrow image between
 * them, laid out on a five-column grid. The constructor first builds the designer layout and then
 * overwrites its colors and fonts with shared constants, so the runtime look comes from Constants
 * and not from the designer values. Taps on either side button come out through one Click event
 * whose arguments are a FooterClickEventArgs naming the side. The arrow shown is picked by using a
 * FooterArrow value as an index into a four-image list.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Renvaren.UIElements;
	using Renvaren.Drawing;

	#endregion

	/// <summary>
	/// Control that is used to display navigation arrows
	/// </summary>
	public partial class Footer : UserControl
	{
		#region Public methods

		public Footer()
		{
			InitializeComponent();

			// This must run after InitializeComponent, because it replaces the designer's colors,
			// for example the Silver back color becomes GarlaviaGray2. Run before it, the designer
			// would overwrite these values again.
			InitializeDefaultValues();
		}
		private void InitializeDefaultValues()
		{
			uibtnImage.ImageTransparentColor = Constants.ImageTransparentColor;

			uibtnLeft.ForeColor = Constants.GarlaviaWhite;
			uibtnRight.ForeColor = Constants.GarlaviaWhite;

			this.BackColor = Constants.GarlaviaGray2;

			uibtnLeft.BackgroundGradient.StartColor = Constants.GarlaviaGradient1Top;
			uibtnLeft.BackgroundGradient.EndColor = Constants.GarlaviaGradient1Bottom;

			uibtnRight.BackgroundGradient.StartColor = Constants.GarlaviaGradient1Top;
			uibtnRight.BackgroundGradient.EndColor = Constants.GarlaviaGradient1Bottom;

			uibtnImage.BackgroundGradient.StartColor = Constants.GarlaviaGradient1Top;
			uibtnImage.BackgroundGradient.EndColor = Constants.GarlaviaGradient1Bottom;
			
			// LargeBold here is the same value that the ShouldSerialize and Reset methods treat as
			// the default, so the three places must change together.
			RightButtonTextFont = ToutatisFont.LargeBold;
			LeftButtonTextFont = ToutatisFont.LargeBold;

		}

		#endregion

		#region Public properties

		public String LeftText
		{
			get
			{
				return uibtnLeft.Text;
			}
			set
			{
				uibtnLeft.Text = value;
			}
		}

		public String RightText
		{
			get
			{
				return uibtnRight.Text;
			}
			set
			{
				uibtnRight.Text = value;
			}
		}

		/// <summary>
		/// The enum value is used directly as the image list index, so each FooterArrow value must
		/// match the position of its picture among the four images loaded in order. For example,
		/// the designer's ImageIndex of 3 reads back as (FooterArrow)3.
		/// </summary>
		public FooterArrow Arrow
		{
			get
			{
				return (FooterArrow)uibtnImage.ImageIndex;
			}
			set
			{
				uibtnImage.ImageIndex = (Int32)value;
			}
		}

		public ToutatisFont LeftButtonTextFont
		{
			get
			{
				return this._leftButtonFont;
			}
			set
			{
				// The setter skips the call when the stored enum already equals the new value, so
				// repeated assignments do not fetch the font again. On a change it applies the
				// font from FontConfiguration to the button and then records the enum.
				if (this._leftButtonFont == value)
				{
					return;
				}

				this.uibtnLeft.Font = FontConfiguration.GetFont(value);
				_leftButtonFont = value;
			}
		}

		public ToutatisFont RightButtonTextFont
		{
			get
			{
				return this._rightButtonFont;
			}
			set
			{
				if (this._rightButtonFont == value)
				{
					return;
				}

				this.uibtnRight.Font = FontConfiguration.GetFont(value);
				_rightButtonFont = value;
			}
		}


		#endregion

		#region Public events

		/// <summary>
		/// Raised only from the two side buttons. The center image has IsHitTestVisible set to
		/// false, so a tap on the arrow raises nothing. Subscribers must cast the EventArgs to
		/// FooterClickEventArgs to tell left from right.
		/// </summary>
		public event EventHandler Click;

		#endregion

		#region Event handlers

		/// <summary>
		/// Nothing happens when no handler is attached. The sender passed on is the Footer, not the
		/// inner Renvaren button.
		/// </summary>
		private void uibtnLeft_Click(object sender, UIMouseEventArgs e)
		{
			if (Click != null)
			{
				Click(this, new FooterClickEventArgs(FooterButtonType.Left));
			}
		}

		private void uibtnRight_Click(object sender, UIMouseEventArgs e)
		{
			if (Click != null)
			{
				Click(this, new FooterClickEventArgs(FooterButtonType.Right));
			}
		}

		#endregion

		#region Member data

		private ToutatisFont _leftButtonFont;
		private ToutatisFont _rightButtonFont;

		#endregion

		#region Control serialization

		// Specifies whether the UserControl needs to persist its LeftButtonTextFont property.
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private bool ShouldSerializeLeftButtonTextFont()
		{
			// The property is written by the designer only when it differs from LargeBold, for
			// example when it is set to Large. The default case then relies on
			// InitializeDefaultValues to apply LargeBold at run time.
			return (this.LeftButtonTextFont != ToutatisFont.LargeBold);
		}

		// Resets the LeftButtonTextFont property to its default value
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private void ResetLeftButtonTextFont()
		{
			this.LeftButtonTextFont = ToutatisFont.LargeBold;
		}

		// Specifies whether the UserControl needs to persist its RightButtonTextFont property.
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private bool ShouldSerializeRightButtonTextFont()
		{
			return (this.RightButtonTextFont != ToutatisFont.LargeBold);
		}

		// Resets the RightButtonTextFont property to its default value
		// Made this method due to this note from MSDN: http://msdn.microsoft.com/en-us/library/system.componentmodel.defaultvalueattribute.aspx
		// Note that the DefaultValue attribute does not actually set the default value of the component property; you must do this explicitly in your own code. 
		// The DefaultValue attribute does not control the appearance of the property in the designer; setting it to True or False does not actually set the property to that value.
		// This ShouldSerialize and Reset method (tied together by convention of their names) are the suggested way to tell the designer how to properly initialize the property to its default value.
		private void ResetRightButtonTextFont()
		{
			this.RightButtonTextFont = ToutatisFont.LargeBold;
		}

		#endregion
	}
}
