namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    partial class MagicTriangle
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagicTriangle));
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiImageUp = new Renvaren.UIElements.UIImage();
            this.uiImageRight = new Renvaren.UIElements.UIImage();
            this.uiImageDown = new Renvaren.UIElements.UIImage();
            this.lblRight = new Renvaren.UIElements.UILabel();
            this.lblUp = new Renvaren.UIElements.UILabel();
            this.lblDown = new Renvaren.UIElements.UILabel();
            this.lblLeft = new Renvaren.UIElements.UILabel();
            this.uiImageLeft = new Renvaren.UIElements.UIImage();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiGridPanel
            // 
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            resources.ApplyResources(this.uiElementPanelControl, "uiElementPanelControl");
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uiElementPanelControl_KeyDown);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiImageUp, 2, 1);
            this.uiGridPanel.Children.Add(this.uiImageRight, 3, 2);
            this.uiGridPanel.Children.Add(this.uiImageDown, 2, 3);
            this.uiGridPanel.Children.Add(this.lblRight, 4, 1, 1, 3);
            this.uiGridPanel.Children.Add(this.lblUp, 1, 0, 3, 1);
            this.uiGridPanel.Children.Add(this.lblDown, 1, 4, 3, 1);
            this.uiGridPanel.Children.Add(this.lblLeft, 0, 1, 1, 3);
            this.uiGridPanel.Children.Add(this.uiImageLeft, 1, 2);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 298, 259);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Proportional, true));
            // 
            // uiImageUp
            // 
            this.uiImageUp.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.ZoomIfLarger;
            this.uiImageUp.ImageTransparentColor = System.Drawing.Color.White;
            this.uiImageUp.IsFocusable = true;
            this.uiImageUp.IsHitTestVisible = true;
            this.uiImageUp.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 51);
            this.uiImageUp.Name = "uiImageUp";
            this.uiImageUp.TabIndex = 1;
            this.uiImageUp.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiImageUp_Click);
            // 
            // uiImageRight
            // 
            this.uiImageRight.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.ZoomIfLarger;
            this.uiImageRight.ImageTransparentColor = System.Drawing.Color.White;
            this.uiImageRight.IsFocusable = true;
            this.uiImageRight.IsHitTestVisible = true;
            this.uiImageRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 51);
            this.uiImageRight.Name = "uiImageRight";
            this.uiImageRight.TabIndex = 2;
            this.uiImageRight.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiImageRight_Click);
            // 
            // uiImageDown
            // 
            this.uiImageDown.FocusedBackground.ImageLayout = Renvaren.UIElements.ImageLayout.Tile;
            this.uiImageDown.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.ZoomIfLarger;
            this.uiImageDown.ImageTransparentColor = System.Drawing.Color.White;
            this.uiImageDown.IsFocusable = true;
            this.uiImageDown.IsHitTestVisible = true;
            this.uiImageDown.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 51);
            this.uiImageDown.Name = "uiImageDown";
            this.uiImageDown.TabIndex = 3;
            this.uiImageDown.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiImageDown_Click);
            // 
            // lblRight
            // 
            this.lblRight.AutoSize = false;
            resources.ApplyResources(this.lblRight, "lblRight");
            this.lblRight.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 153);
            this.lblRight.Name = "lblRight";
            this.lblRight.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.lblRight.TabIndex = 1;
            this.lblRight.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // lblUp
            // 
            this.lblUp.AutoSize = false;
            resources.ApplyResources(this.lblUp, "lblUp");
            this.lblUp.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 177, 51);
            this.lblUp.Name = "lblUp";
            this.lblUp.TabIndex = 1;
            this.lblUp.TextAlignment = Renvaren.Drawing.Alignment.Left;
            this.lblUp.TextPadding = new Renvaren.UIElements.Thickness(0, 22, 0, 0);
            // 
            // lblDown
            // 
            this.lblDown.AutoSize = false;
            resources.ApplyResources(this.lblDown, "lblDown");
            this.lblDown.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 177, 51);
            this.lblDown.Name = "lblDown";
            this.lblDown.TabIndex = 1;
            this.lblDown.TextAlignment = Renvaren.Drawing.Alignment.Left;
            this.lblDown.TextPadding = new Renvaren.UIElements.Thickness(0, 0, 0, 22);
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = false;
            resources.ApplyResources(this.lblLeft, "lblLeft");
            this.lblLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 153);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.lblLeft.TabIndex = 1;
            this.lblLeft.TextAlignment = Renvaren.Drawing.Alignment.Left;
            // 
            // uiImageLeft
            // 
            this.uiImageLeft.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.ZoomIfLarger;
            this.uiImageLeft.ImageTransparentColor = System.Drawing.Color.White;
            this.uiImageLeft.IsFocusable = true;
            this.uiImageLeft.IsHitTestVisible = true;
            this.uiImageLeft.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 59, 51);
            this.uiImageLeft.Name = "uiImageLeft";
            this.uiImageLeft.TabIndex = 4;
            this.uiImageLeft.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiImageLeft_Click);
            // 
            // MagicTriangle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "MagicTriangle";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.MagicTriangle_Resize);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        #endregion
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIImage uiImageUp;
        private Renvaren.UIElements.UIImage uiImageRight;
        private Renvaren.UIElements.UIImage uiImageDown;
        private Renvaren.UIElements.UILabel lblRight;
        private Renvaren.UIElements.UILabel lblUp;
        private Renvaren.UIElements.UILabel lblDown;
        private Renvaren.UIElements.UILabel lblLeft;
        private Renvaren.UIElements.UIImage uiImageLeft;
    }
}
