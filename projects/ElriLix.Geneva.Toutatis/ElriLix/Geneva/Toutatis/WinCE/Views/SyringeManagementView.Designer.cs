namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class SyringeManagementView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyringeManagementView));
            this.animatedWarning1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.animatedWarning2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.animatedWarning3 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.SuspendLayout();
            // 
            // animatedWarning1
            // 
            this.animatedWarning1.BackColor = System.Drawing.Color.Transparent;
            this.animatedWarning1.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.animatedWarning1, "animatedWarning1");
            this.animatedWarning1.Name = "animatedWarning1";
            this.animatedWarning1.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            // 
            // animatedWarning2
            // 
            this.animatedWarning2.BackColor = System.Drawing.Color.Transparent;
            this.animatedWarning2.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.animatedWarning2, "animatedWarning2");
            this.animatedWarning2.Name = "animatedWarning2";
            this.animatedWarning2.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            // 
            // animatedWarning3
            // 
            this.animatedWarning3.BackColor = System.Drawing.Color.Transparent;
            this.animatedWarning3.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.animatedWarning3, "animatedWarning3");
            this.animatedWarning3.Name = "animatedWarning3";
            this.animatedWarning3.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            // 
            // SyringeManagementView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.animatedWarning3);
            this.Controls.Add(this.animatedWarning2);
            this.Controls.Add(this.animatedWarning1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SyringeManagementView";
            this.Controls.SetChildIndex(this.animatedWarning1, 0);
            this.Controls.SetChildIndex(this.animatedWarning2, 0);
            this.Controls.SetChildIndex(this.animatedWarning3, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel animatedWarning1;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel animatedWarning2;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel animatedWarning3;
    }
}
