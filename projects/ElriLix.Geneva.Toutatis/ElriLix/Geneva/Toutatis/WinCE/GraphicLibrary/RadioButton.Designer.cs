namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	partial class RadioButton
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.RadioButton));
			this.uiElementPanelControl1 = new Renvaren.UIElements.Controls.UIElementPanelControl();
			this.uiRadioButton = new Renvaren.UIElements.UIRadioButton();
			this.uiElementPanelControl1.SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiElementPanelControl1
			// 
			this.uiElementPanelControl1.BackColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl1.BorderColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl1.Children.Add(this.uiRadioButton);
			this.uiElementPanelControl1.DisabledBackground.BorderColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl1.FocusedBackground.BorderColor = System.Drawing.Color.Transparent;
			this.uiElementPanelControl1.FocusedBackground.BorderThickness = 0;
			this.uiElementPanelControl1.Name = "uiElementPanelControl1";
			this.uiElementPanelControl1.Size = new System.Drawing.Size(540, 40);
			// 
			// uiRadioButton
			// 
			this.uiRadioButton.AutoSize = false;
			this.uiRadioButton.BorderColor = System.Drawing.Color.Transparent;
			this.uiRadioButton.CheckedButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("uiRadioButton.CheckedButtonImage")));
			this.uiRadioButton.FocusedBackground.BackColor = System.Drawing.Color.FromArgb(0, 102, 204);
			this.uiRadioButton.FocusedBackground.BorderColor = System.Drawing.Color.Transparent;
			this.uiRadioButton.FocusedBackground.BorderThickness = 0;
			this.uiRadioButton.FocusedText.ForeColor = System.Drawing.Color.White;
			this.uiRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.uiRadioButton.ForeColor = System.Drawing.Color.Black;
			this.uiRadioButton.Layout = new global::Renvaren.UIElements.ElementLayout(global::Renvaren.UIElements.HAlignment.Center, global::Renvaren.UIElements.VAlignment.Middle, 0, 0, 0, 0, 540, 40);
			this.uiRadioButton.Name = "uiRadioButton";
			this.uiRadioButton.Padding = new global::Renvaren.UIElements.Thickness(8);
			this.uiRadioButton.RoundedCornerRadius = 10;
			this.uiRadioButton.TabIndex = 1;
			this.uiRadioButton.TextPadding = new global::Renvaren.UIElements.Thickness(10, 0, 0, 0);
			this.uiRadioButton.UncheckedButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("uiRadioButton.UncheckedButtonImage")));
			this.uiRadioButton.GotFocus += new System.EventHandler(this.UserRadioButton_GotFocus);
			this.uiRadioButton.LostFocus += new System.EventHandler(this.UserRadioButton_LostFocus);
			this.uiRadioButton.Click += new Renvaren.UIElements.UIMouseEventHandler(this.UserRadioButton_Click);
			// 
			// RadioButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.uiElementPanelControl1);
			this.Name = "RadioButton";
			this.Size = new System.Drawing.Size(540, 40);
			this.Resize += new System.EventHandler(this.UserRadioButton_Resize);
			this.uiElementPanelControl1.ResumeElementLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Renvaren.UIElements.UIRadioButton uiRadioButton;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;

	}
}
