using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Toutatis.LibImage;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	public class Header : UserControl
	{
		private System.ComponentModel.IContainer components;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
		private Renvaren.UIElements.UILabel lblHeader;
		private Renvaren.UIElements.UIImage imgIcon1;
		private Renvaren.UIElements.UIImage imgIcon2;
		private Renvaren.UIElements.UIImage imgIcon3;
		private Renvaren.UIElements.UILabel lblDateTime;
		private Renvaren.UIElements.UIImage imgIcon4;
		private Renvaren.UIElements.UIImage imgIcon5;
		private Renvaren.UIElements.UIImage imgIcon6;
		private ToutatisFont _headerFont;
		private ToutatisFont _dateTimeFont;
		private ToutatisIconImage _icon1;
		private ToutatisIconImage _icon2;
		private ToutatisIconImage _icon3;
		private ToutatisIconImage _icon4;
		private ToutatisIconImage _icon5;
		private ToutatisIconImage _icon6;
		private ToutatisMenuImage _headerImage;
		private String _headerText;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.lblHeader = new Renvaren.UIElements.UILabel();
			this.imgIcon1 = new Renvaren.UIElements.UIImage();
			this.imgIcon2 = new Renvaren.UIElements.UIImage();
			this.imgIcon3 = new Renvaren.UIElements.UIImage();
			this.lblDateTime = new Renvaren.UIElements.UILabel();
			this.imgIcon4 = new Renvaren.UIElements.UIImage();
			this.imgIcon5 = new Renvaren.UIElements.UIImage();
			this.imgIcon6 = new Renvaren.UIElements.UIImage();
			this.uiElementPanelControl.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl.Children.Add(this.lblHeader);
			this.uiElementPanelControl.Children.Add(this.imgIcon1);
			this.uiElementPanelControl.Children.Add(this.imgIcon2);
			this.uiElementPanelControl.Children.Add(this.imgIcon3);
			this.uiElementPanelControl.Children.Add(this.lblDateTime);
			this.uiElementPanelControl.Children.Add(this.imgIcon4);
			this.uiElementPanelControl.Children.Add(this.imgIcon5);
			this.uiElementPanelControl.Children.Add(this.imgIcon6);
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(640, 36);
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14f, System.Drawing.FontStyle.Bold);
			this.lblHeader.ForeColor = System.Drawing.Color.White;
			this.lblHeader.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Middle, 6, 0, 0, 0, 100, 20);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
			this.lblHeader.TextImageSpacing = 10;
			// 
			// imgIcon1
			// 
			this.imgIcon1.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Middle, 280, 0, 0, 0, 24, 24);
			this.imgIcon1.Name = "imgIcon1";
			this.imgIcon1.TabIndex = 1;
			// 
			// imgIcon2
			// 
			this.imgIcon2.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 280, 0, 24, 24);
			this.imgIcon2.Name = "imgIcon2";
			this.imgIcon2.TabIndex = 2;
			// 
			// imgIcon3
			// 
			this.imgIcon3.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 240, 0, 24, 24);
			this.imgIcon3.Name = "imgIcon3";
			this.imgIcon3.TabIndex = 3;
			// 
			// lblDateTime
			// 
			this.lblDateTime.AutoSize = false;
			this.lblDateTime.Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Regular);
			this.lblDateTime.ForeColor = System.Drawing.Color.White;
			this.lblDateTime.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 0, 0, 100, 20);
			this.lblDateTime.Name = "lblDateTime";
			this.lblDateTime.TabIndex = 4;
			this.lblDateTime.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
			// 
			// imgIcon4
			// 
			this.imgIcon4.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 200, 0, 24, 24);
			this.imgIcon4.Name = "imgIcon4";
			this.imgIcon4.TabIndex = 4;
			// 
			// imgIcon5
			// 
			this.imgIcon5.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 160, 0, 24, 24);
			this.imgIcon5.Name = "imgIcon5";
			this.imgIcon5.TabIndex = 5;
			// 
			// imgIcon6
			// 
			this.imgIcon6.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Normal;
			this.imgIcon6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Middle, 0, 0, 120, 0, 24, 24);
			this.imgIcon6.Name = "imgIcon6";
			this.imgIcon6.TabIndex = 6;
			// 
			// Header
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "Header";
			this.Size = new System.Drawing.Size(640, 39);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Control specific implementation

		/// <summary>
		/// Init user controls
		/// </summary>
		public Header()
			: base()
		{
			InitializeComponent();

			DefaultValues();
		}

		/// <summary>
		/// Pre-defined image displayed on the header
		/// </summary>
		public ToutatisMenuImage HeaderImage
        {
			set
			{
				if (_headerImage == value)
				{
					return;
				}

				if (value != ToutatisMenuImage.None)
				{
					string headerImageName = "Images.Menus." + value;

					if (LibraryImageManager.ImageManager.ContainsImage(headerImageName))
					{
						lblHeader.Image = LibraryImageManager.GetImage(headerImageName);

						_headerImage = value;

						return;
					}
				}

				lblHeader.Image = null;
				_headerImage = ToutatisMenuImage.None;
			}
			get
			{
				return _headerImage;
			}
		}

		/// <summary>
		/// Header text displayed on the header
		/// </summary>
		public String HeaderText 
		{
			set
			{
				_headerText = value;
				lblHeader.Text = value;
				ResizeControl();

				if (imgIcon1.Location.X > 0)
				{
					if (lblHeader.DesiredSize.Width > imgIcon1.Location.X)
					{
						lblHeader.Text = "...";
						int ellipsisWidth = lblHeader.DesiredSize.Width - lblHeader.TextImageSpacing - (lblHeader.Image != null ? lblHeader.Image.Width : 0);
						lblHeader.Text = value;

						while (lblHeader.Text.Length > 0)
						{
							lblHeader.Text = lblHeader.Text.Remove(lblHeader.Text.Length - 1, 1);

							if (lblHeader.DesiredSize.Width <= (imgIcon1.Location.X - ellipsisWidth))
							{
								break;
							}
						}

						lblHeader.Text = lblHeader.Text + "...";
					}
				}
			}
			get
			{
				return lblHeader.Text;
			}
		}

		/// <summary>
		/// Determine the space between the title image and the text
		/// </summary>
		public int HeaderTextImageSpacing
        {
			set
			{
				lblHeader.TextImageSpacing = value;

				// Refresh the size calculation to adapt the label position
				lblHeader.AutoSize = !lblHeader.AutoSize;
				lblHeader.AutoSize = !lblHeader.AutoSize;
			}
			get
			{
				return lblHeader.TextImageSpacing;
			}
		}

		/// <summary>
		/// Date time text displayed
		/// </summary>
		public String DateTimeText
        {
			set
			{
				lblDateTime.Text = value;
			}
			get
			{
				return lblDateTime.Text;
			}
		}

		/// <summary>
		/// First icon image display
		/// </summary>
		public ToutatisIconImage Icon1
        {
			set
			{
				if (_icon1 == value)
				{
					return;
				}

				_icon1 = value;
				SetImage(imgIcon1, value);
			}
			get
			{
				return _icon1;
			}
		}

		/// <summary>
		/// Second icon image display
		/// </summary>
		public ToutatisIconImage Icon2
        {
			set
			{
				if (_icon2 == value)
				{
					return;
				}

				_icon2 = value;
				SetImage(imgIcon2, value);
			}
			get
			{
				return _icon2;
			}
		}

		/// <summary>
		/// Third icon image display
		/// </summary>
		public ToutatisIconImage Icon3
        {
			set
			{
				if (_icon3 == value)
				{
					return;
				}

				_icon3 = value;
				SetImage(imgIcon3, value);
			}
			get
			{
				return _icon3;
			}
		}

		/// <summary>
		/// Fourth icon image display
		/// </summary>
		public ToutatisIconImage Icon4
        {
			set
			{
				if (_icon4 == value)
				{
					return;
				}

				_icon4 = value;
				SetImage(imgIcon4, value);
			}
			get
			{
				return _icon4;
			}
		}

		/// <summary>
		/// Fifth icon image display
		/// </summary>
		public ToutatisIconImage Icon5
        {
			set
			{
				if (_icon5 == value)
				{
					return;
				}

				_icon5 = value;
				SetImage(imgIcon5, value);
			}
			get
			{
				return _icon5;
			}
		}

		/// <summary>
		/// Sixth icon image display
		/// </summary>
		public ToutatisIconImage Icon6
        {
			set
			{
				if (_icon6 == value)
				{
					return;
				}

				_icon6 = value;
				SetImage(imgIcon6, value);
			}
			get
			{
				return _icon6;
			}
		}

		/// <summary>
		/// Select the font used for the header text
		/// </summary>
		public ToutatisFont HeaderTextFont
        {
			set
			{
				if (_headerFont == value)
				{
					return;
				}
				
				lblHeader.Font = FontConfiguration.GetFont(value);
				_headerFont = value;
			}
			get
			{
				return _headerFont;
			}
		}

		/// <summary>
		/// Select the font used for the date/time text
		/// </summary>
		public ToutatisFont DateTimeTextFont
        {
			set
			{
				if (_dateTimeFont == value)
				{
					return;
				}
				
				lblDateTime.Font = FontConfiguration.GetFont(value);
				_dateTimeFont = value;
			}
			get
			{
				return _dateTimeFont;
			}
		}

		/// <summary>
		/// Initialize the background color and gradient for the panel
		/// </summary>
		void DefaultValues()
		{
			ResetHeaderImage();
			imgIcon1.ImageTransparentColor = imgIcon2.ImageTransparentColor = imgIcon3.ImageTransparentColor = imgIcon4.ImageTransparentColor = imgIcon5.ImageTransparentColor = imgIcon6.ImageTransparentColor = Color.FromArgb(0, 107, 154);
			uiElementPanelControl.BackgroundGradient = new Renvaren.Drawing.GradientColor(Constants.GarlaviaGradient1Top, Constants.GarlaviaGradient1Bottom, Renvaren.Drawing.FillDirection.TopToBottom);
			BackColor = Constants.GarlaviaGray2;
			HeaderTextFont = ToutatisFont.Large;
			DateTimeTextFont = ToutatisFont.Medium;
			lblHeader.Location = new Point(6, 2);
		}

		/// <summary>
		/// Position the icons according to the number of icons displayed
		/// </summary>
		void ResizeControl()
		{
			imgIcon6.Location = new Point(lblDateTime.Location.X - (_icon6 == ToutatisIconImage.None ? 0 : (imgIcon6.Width + 8)), 6);
			imgIcon6.Visible = (_icon6 != ToutatisIconImage.None);

			imgIcon5.Location = new Point(imgIcon6.Location.X - (_icon5 == ToutatisIconImage.None ? 0 : (imgIcon5.Width + 8)), 6);
			imgIcon5.Visible = (_icon5 != ToutatisIconImage.None);

			imgIcon4.Location = new Point(imgIcon5.Location.X - (_icon4 == ToutatisIconImage.None ? 0 : (imgIcon4.Width + 8)), 6);
			imgIcon4.Visible = (_icon4 != ToutatisIconImage.None);

			imgIcon3.Location = new Point(imgIcon4.Location.X - (_icon3 == ToutatisIconImage.None ? 0 : (imgIcon3.Width + 8)), 6);
			imgIcon3.Visible = (_icon3 != ToutatisIconImage.None);

			imgIcon2.Location = new Point(imgIcon3.Location.X - (_icon2 == ToutatisIconImage.None ? 0 : (imgIcon2.Width + 8)), 6);
			imgIcon2.Visible = (_icon2 != ToutatisIconImage.None);

			imgIcon1.Location = new Point(imgIcon2.Location.X - (_icon1 == ToutatisIconImage.None ? 0 : (imgIcon1.Width + 8)), 6);
			imgIcon1.Visible = (_icon1 != ToutatisIconImage.None);
		}

		/// <summary>
		/// Display the corresponding icon
		/// </summary>
		void SetImage(UIImage uiImage, ToutatisIconImage value)
		{
			if (value != ToutatisIconImage.None)
			{
				string headerImageName = "Images.Icons." + value;

				if (LibraryImageManager.ImageManager.ContainsImage(headerImageName))
				{
					uiImage.Image = LibraryImageManager.GetImage(headerImageName);
					uiImage.Visible = true;
				}
			}
			else
			{
				uiImage.Image = null;
				uiImage.Visible = false;
			}

			ResizeControl();

			if (_headerText != null)
			{
				HeaderText = _headerText;
			}
		}

		void ResetHeaderImage()
		{
			HeaderImage = ToutatisMenuImage.None;
		}

		void ResetIcon1()
		{
			Icon1 = ToutatisIconImage.None;
		}

		void ResetIcon2()
		{
			Icon2 = ToutatisIconImage.None;
		}

		void ResetIcon3()
		{
			Icon3 = ToutatisIconImage.None;
		}

		void ResetHeaderTextFont()
		{
			HeaderTextFont = ToutatisFont.Large;
		}

		void ResetDateTimeTextFont()
		{
			DateTimeTextFont = ToutatisFont.Medium;
		}
		#endregion
	}
}
