namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	partial class Footer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Footer));
			this.uiGridPanel1 = new Renvaren.UIElements.UIGridPanel();
			this.uibtnLeft = new Renvaren.UIElements.UIButton();
			this.uibtnRight = new Renvaren.UIElements.UIButton();
			this.uibtnImage = new Renvaren.UIElements.UIButton();
			this.imgListArrows = new Renvaren.Controls.ImageListEx();
			this.uiElementPanelControl1 = new Renvaren.UIElements.Controls.UIElementPanelControl();
			((System.ComponentModel.ISupportInitialize)(this.imgListArrows)).BeginInit();
			this.uiElementPanelControl1.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiGridPanel1
			// 
			this.uiGridPanel1.BackColor = System.Drawing.Color.White;
			this.uiGridPanel1.Children.Add(this.uibtnLeft, 0, 0);
			this.uiGridPanel1.Children.Add(this.uibtnRight, 4, 0);
			this.uiGridPanel1.Children.Add(this.uibtnImage, 2, 0);
			this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(274D, Renvaren.UIElements.GridLineValueType.Units, true));
			this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(2D, Renvaren.UIElements.GridLineValueType.Units, true));
			this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(88D, Renvaren.UIElements.GridLineValueType.Units, true));
			this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(2D, Renvaren.UIElements.GridLineValueType.Units, true));
			this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(274D, Renvaren.UIElements.GridLineValueType.Auto, true));
			this.uiGridPanel1.Layout = new global::Renvaren.UIElements.ElementLayout(global::Renvaren.UIElements.HAlignment.Center, global::Renvaren.UIElements.VAlignment.Bottom, 0, 0, 0, 0, 640, 36);
			this.uiGridPanel1.Name = "uiGridPanel1";
			this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(36D, Renvaren.UIElements.GridLineValueType.Units, true));
			// 
			// uibtnLeft
			// 
			this.uibtnLeft.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.FromArgb(0, 152, 219), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(0, 102, 204), 50D, 50D, Renvaren.Drawing.FillDirection.Vertical);
			this.uibtnLeft.BorderThickness = 0;
			this.uibtnLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
			this.uibtnLeft.IsFocusable = false;
			this.uibtnLeft.Layout = new global::Renvaren.UIElements.ElementLayout(global::Renvaren.UIElements.HAlignment.Left, global::Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 274, 36);
			this.uibtnLeft.Name = "uibtnLeft";
			this.uibtnLeft.PressedBackground.Gradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.FromArgb(0, 152, 219), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(0, 102, 204), 50D, 50D, Renvaren.Drawing.FillDirection.Vertical);
			this.uibtnLeft.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uibtnLeft_Click);
			// 
			// uibtnRight
			// 
			this.uibtnRight.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.FromArgb(0, 152, 219), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(0, 102, 204), 50D, 50D, Renvaren.Drawing.FillDirection.Vertical);
			this.uibtnRight.BorderThickness = 0;
			this.uibtnRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
			this.uibtnRight.IsFocusable = false;
			this.uibtnRight.Layout = new global::Renvaren.UIElements.ElementLayout(global::Renvaren.UIElements.HAlignment.Right, global::Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 274, 36);
			this.uibtnRight.Name = "uibtnRight";
			this.uibtnRight.PressedBackground.Gradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.FromArgb(0, 152, 219), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(0, 102, 204), 50D, 50D, Renvaren.Drawing.FillDirection.Vertical);
			this.uibtnRight.TabIndex = 1;
			this.uibtnRight.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uibtnRight_Click);
			// 
			// uibtnImage
			// 
			this.uibtnImage.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.FromArgb(0, 152, 219), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(0, 102, 204), 50D, 50D, Renvaren.Drawing.FillDirection.Vertical);
			this.uibtnImage.BorderThickness = 0;
			this.uibtnImage.ImageIndex = 3;
			this.uibtnImage.ImageList = this.imgListArrows;
			this.uibtnImage.ImageTransparentColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.uibtnImage.IsFocusable = false;
			this.uibtnImage.IsHitTestVisible = false;
			this.uibtnImage.Layout = new global::Renvaren.UIElements.ElementLayout(global::Renvaren.UIElements.HAlignment.Center, global::Renvaren.UIElements.VAlignment.Bottom, 2, 0, 2, 0, 88, 36);
			this.uibtnImage.Name = "uibtnImage";
			this.uibtnImage.TabIndex = 2;
			// 
			// imgListArrows
			// 
			this.imgListArrows.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.imgListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("imgListArrows.Images"))));
			this.imgListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("imgListArrows.Images1"))));
			this.imgListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("imgListArrows.Images2"))));
			this.imgListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("imgListArrows.Images3"))));
			// 
			// uiElementPanelControl1
			// 
			this.uiElementPanelControl1.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl1.Children.Add(this.uiGridPanel1);
			this.uiElementPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl1.Name = "uiElementPanelControl1";
			this.uiElementPanelControl1.Size = new System.Drawing.Size(640, 39);
			// 
			// Footer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Silver;
			this.Controls.Add(this.uiElementPanelControl1);
			this.Name = "Footer";
			this.Size = new System.Drawing.Size(640, 39);
			((System.ComponentModel.ISupportInitialize)(this.imgListArrows)).EndInit();
			this.uiElementPanelControl1.ResumeElementLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Renvaren.UIElements.UIGridPanel uiGridPanel1;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
		private Renvaren.UIElements.UIButton uibtnLeft;
		private Renvaren.UIElements.UIButton uibtnRight;
		private Renvaren.UIElements.UIButton uibtnImage;
		private Renvaren.Controls.ImageListEx imgListArrows;


	}
}
