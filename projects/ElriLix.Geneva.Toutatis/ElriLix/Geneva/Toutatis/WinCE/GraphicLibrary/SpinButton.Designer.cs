namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    partial class SpinButton
    {
        private System.ComponentModel.IContainer components = null;
        private Renvaren.UIElements.Controls.UIElementPanelControl uepParentPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.uepParentPanel = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.spControlHolder = new Renvaren.UIElements.UIStackPanel();
            this.lblSign = new Renvaren.UIElements.UILabel();
            this.lblUnit = new Renvaren.UIElements.UILabel();
            this.uepParentPanel.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uepParentPanel
            // 
            this.uepParentPanel.BackColor = System.Drawing.Color.Transparent;
            this.uepParentPanel.Children.Add(this.spControlHolder);
            this.uepParentPanel.Children.Add(this.lblUnit);
            this.uepParentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uepParentPanel.Name = "uepParentPanel";
            this.uepParentPanel.Size = new System.Drawing.Size(203, 38);
            this.uepParentPanel.GotFocus += new System.EventHandler(this.SpinButton_GotFocus);
            this.uepParentPanel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uepParentPanel_KeyPress);
            this.uepParentPanel.LostFocus += new System.EventHandler(this.SpinButton_LostFocus);
            this.uepParentPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uiElementPanelControl1_KeyDown);
            // 
            // spControlHolder
            // 
            this.spControlHolder.BorderThickness = 1;
            this.spControlHolder.Children.Add(this.lblSign);
            this.spControlHolder.IsFocusable = true;
            this.spControlHolder.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 173, 40);
            this.spControlHolder.Name = "spControlHolder";
            this.spControlHolder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spControlHolder.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            // 
            // lblSign
            // 
            this.lblSign.AutoSize = false;
            this.lblSign.IsFocusable = true;
            this.lblSign.IsHitTestVisible = true;
            this.lblSign.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 23, 38);
            this.lblSign.Name = "lblSign";
            this.lblSign.Text = "+";
            this.lblSign.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            this.lblSign.Click += new Renvaren.UIElements.UIMouseEventHandler(this.lblSign_Click);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = false;
            this.lblUnit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblUnit.IsFocusable = true;
            this.lblUnit.IsHitTestVisible = true;
            this.lblUnit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Top, 175, 0, 0, 0, 12, 38);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Padding = new Renvaren.UIElements.Thickness(3, 10, 1, 0);
            this.lblUnit.TabIndex = 1;
            this.lblUnit.Tag = 0;
            this.lblUnit.TextAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
            // 
            // SpinButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.uepParentPanel);
            this.Name = "SpinButton";
            this.Size = new System.Drawing.Size(203, 38);
            this.GotFocus += new System.EventHandler(this.SpinButton_GotFocus);
            this.Resize += new System.EventHandler(this.SpinButton_Resize);
            this.uepParentPanel.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
