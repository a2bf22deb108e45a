using Renvaren.UIElements.Controls;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	public class AnimatedIndicator : UserControl
	{
		private System.ComponentModel.IContainer components;
		private AnimateCtl AnimateCtl;
		private UIElementPanelControl uiElementPanelControl;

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
			this.AnimateCtl = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimateCtl();
			this.uiElementPanelControl.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl.Children.Add(this.AnimateCtl);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(50, 50);
			// 
			// AnimateCtl
			// 
			this.AnimateCtl.Bitmap = null;
			this.AnimateCtl.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Middle, 0, 0, 0, 0, 50, 50);
			this.AnimateCtl.Name = "AnimateCtl";
			this.AnimateCtl.TabIndex = 1;
			// 
			// AnimatedIndicator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "AnimatedIndicator";
			this.Size = new System.Drawing.Size(50, 50);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Control specific implementation

		/// <summary>
		/// Init user control
		/// </summary>
		public AnimatedIndicator()
			: base()
		{
			InitializeComponent();

			DefaultValues();
		}

		/// <summary>
		/// Get or set the delay in millisecond between the animate frame
		/// </summary>
		public int DelayInterval
		{
			get
			{
				return AnimateCtl.TimerInterval;
			}
			set
			{
				AnimateCtl.TimerInterval = value;
			}
		}

		/// <summary>
		/// Get or set [ Visible ] // start/stop animation when change the value
		/// </summary>
		public new bool Visible
		{
			set
			{
				if (value == true)
				{
					AnimateCtl.StartAnimation();
				}
				else
				{
					AnimateCtl.StopAnimation();
				}

				base.Visible = value;
			}
			get
			{
				return base.Visible;
			}
		}

		/// <summary>
		/// Load the animation bitmap and set the frame width and delay
		/// </summary>
		void DefaultValues()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// No image file comes with the code, so a missing animation is a blank placeholder of one frame.
			var stream = assembly.GetManifestResourceStream("ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.AnimatedIndicator.png");
			AnimateCtl.Bitmap = stream != null ? new Bitmap(stream) : new Bitmap(16, 16);
			AnimateCtl.FrameWidth = 16;
			AnimateCtl.TimerInterval = 80;
		}
		#endregion
	}
}
