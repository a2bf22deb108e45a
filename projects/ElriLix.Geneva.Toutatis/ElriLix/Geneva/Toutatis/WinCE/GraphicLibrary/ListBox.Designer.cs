namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	partial class ListBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Renvaren.UIElements.UIStackPanel uiStackPanel;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
		private Renvaren.UIElements.UIScrollBar uiScrollBar;

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiStackPanel = new Renvaren.UIElements.UIStackPanel();
			this.uiScrollBar = new Renvaren.UIElements.UIScrollBar();
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.uiElementPanelControl.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiStackPanel
			// 
			this.uiStackPanel.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
			this.uiStackPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 1, 0, 0, 540, 249);
			this.uiStackPanel.Name = "uiStackPanel";
			this.uiStackPanel.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.On;
			this.uiStackPanel.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
			this.uiStackPanel.VerticalScrollBarSize = 20;
			this.uiStackPanel.VerticalScroller = this.uiScrollBar;
			// 
			// uiScrollBar
			// 
			this.uiScrollBar.Name = "uiScrollBar";
			this.uiScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.uiScrollBar.VisibleChanged += new System.EventHandler(this.ScrollBar_VisibleChanged);
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl.Children.Add(this.uiStackPanel);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(540, 250);
			this.uiElementPanelControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uiElementPanelControl_KeyDown);
			// 
			// ListBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "ListBox";
			this.Size = new System.Drawing.Size(540, 250);
			this.Resize += new System.EventHandler(this.UserListBox_Resize);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
