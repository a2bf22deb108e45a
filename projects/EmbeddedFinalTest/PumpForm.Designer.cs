namespace Embedded_FinalTest
{
    partial class PumpForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PumpForm));
            this.btnStartTest = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.LightSkyBlue;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.LightSkyBlue;
            resources.ApplyResources(this.lblText, "lblText");
            // 
            // btnStartTest
            // 
            this.btnStartTest.BackColor = System.Drawing.Color.DeepSkyBlue;
            resources.ApplyResources(this.btnStartTest, "btnStartTest");
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // PumpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnStartTest);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PumpForm";
            this.Load += new System.EventHandler(this.PumpForm_Load);
            this.Controls.SetChildIndex(this.btnStartTest, 0);
            this.Controls.SetChildIndex(this.btnYes, 0);
            this.Controls.SetChildIndex(this.lblText, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnNo, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnStartTest;
    }
}
