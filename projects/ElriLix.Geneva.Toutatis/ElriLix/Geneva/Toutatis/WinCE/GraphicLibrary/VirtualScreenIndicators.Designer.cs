using System.Windows.Forms;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	public class VirtualScreenIndicators : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private Renvaren.UIElements.UIPageIndicator uiPageIndicator;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;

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
			this.uiPageIndicator = new Renvaren.UIElements.UIPageIndicator();
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.uiElementPanelControl.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiPageIndicator
			// 
			this.uiPageIndicator.BackgroundImageProperties = new Renvaren.UIElements.ImageBrushProperties(new System.Drawing.Size(10, 10), new System.Drawing.Point(-1, -1));
			this.uiPageIndicator.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Middle, 0, 0, 0, 0, 67, 20);
			this.uiPageIndicator.Name = "uiPageIndicator";
			this.uiPageIndicator.SelectedIndicator.BackColor = System.Drawing.Color.Black;
			this.uiPageIndicator.UnselectedIndicator.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl.Children.Add(this.uiPageIndicator);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(67, 20);
			this.uiElementPanelControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserVirtualScreenIndicators_MouseUp);
			this.uiElementPanelControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uiElementPanelControl_KeyDown);
			// 
			// VirtualScreenIndicators
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "VirtualScreenIndicators";
			this.Size = new System.Drawing.Size(67, 20);
			this.Resize += new System.EventHandler(this.UserVirtualScreenIndicators_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VirtualScreenIndicators_KeyDown);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Control specific implementation
		/// <summary>
		/// Initialisation of properties
		/// </summary>
		public VirtualScreenIndicators()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Get or Set the number of bullets displayed
		/// </summary>
		public int NumberOfBullets
		{
			set
			{
				uiPageIndicator.Maximum = value;
			}
			get
			{
				return uiPageIndicator.Maximum;
			}
		}
		
		/// <summary>
		/// Get or Set the current bullet displayed
		/// </summary>
		public int SelectedBullet
		{
			set
			{
				if (uiPageIndicator.Value != value)
				{
					uiPageIndicator.Value = value;
					if (SelectionChanged != null)
					{
						SelectionChanged(this, new System.EventArgs());
					}
				}
			}
			get
			{
				return uiPageIndicator.Value;
			}
		}

		/// <summary>
		/// Notifies when SelectedBullet has been changed
		/// </summary>
		public event System.EventHandler SelectionChanged;

		/// <summary>
		/// Manage the control resize to prevent scale effect
		/// </summary>
		private void UserVirtualScreenIndicators_Resize(object sender, System.EventArgs e)
		{
			if (uiPageIndicator.Size.Equals(Size) == false)
			{
				uiPageIndicator.Size = Size;
			}
		}

		/// <summary>
		/// Notifies when a bullet is selected
		/// </summary>
		private void UserVirtualScreenIndicators_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.X < Width && e.Y < Height && e.X >= 0 && e.Y >= 0)
			{
				int extraSpace = Width - (NumberOfBullets * Height + (NumberOfBullets - 1) * 2);

				if (e.X > (extraSpace/2))
				{
					if (e.X < (Width - (extraSpace/2)))
					{
						SelectedBullet = (e.X - (extraSpace/2)) / (Height + 2);
					}
				}
			}
		}

		/// <summary>
		/// Manage keyboard events
		/// </summary>
		private void VirtualScreenIndicators_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ManageKeyDown(e.KeyCode);
		}

		/// <summary>
		/// Manage keyboard events
		/// </summary>
		private void uiElementPanelControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ManageKeyDown(e.KeyCode);
		}

		/// <summary>
		/// Manage keyboard events
		/// </summary>
		private void ManageKeyDown(System.Windows.Forms.Keys key)
		{
			switch (key)
			{
				case Keys.Left:
					SelectedBullet = ((SelectedBullet <= uiPageIndicator.Minimum) ? NumberOfBullets - 1 : SelectedBullet - 1);
					break;
				case Keys.Right:
					SelectedBullet = ((SelectedBullet >= NumberOfBullets - 1) ? uiPageIndicator.Minimum : SelectedBullet + 1);
					break;
			}
		}
		#endregion
	}
}
