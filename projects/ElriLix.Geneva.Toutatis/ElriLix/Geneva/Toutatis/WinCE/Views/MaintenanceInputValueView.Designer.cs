namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class MaintenanceInputValueView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunInputValueView));
            this.spinValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinButton();
            this.lblMessage = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.pairsMaxValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsMinValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.SuspendLayout();
            // 
            // spinValue
            // 
            this.spinValue.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.spinValue, "spinValue");
            this.spinValue.Name = "spinValue";
            this.spinValue.NumberOfCharacters = 6;
            this.spinValue.TextValue = "+000.00";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = false;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblMessage.BorderThickness = -1;
            this.lblMessage.CornerRadius = 0;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblMessage.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.lblMessage.WordWrap = true;
            // 
            // pairsMaxValue
            // 
            this.pairsMaxValue.BackColor = System.Drawing.Color.Transparent;
            this.pairsMaxValue.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsMaxValue.BoldText = "Maximum:";
            this.pairsMaxValue.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Right;
            this.pairsMaxValue.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsMaxValue, "pairsMaxValue");
            this.pairsMaxValue.Name = "pairsMaxValue";
            this.pairsMaxValue.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsMaxValue.NormalText = "!Maxvalue!";
            this.pairsMaxValue.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsMinValue
            // 
            this.pairsMinValue.BackColor = System.Drawing.Color.Transparent;
            this.pairsMinValue.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsMinValue.BoldText = "Minimum:";
            this.pairsMinValue.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Right;
            this.pairsMinValue.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsMinValue, "pairsMinValue");
            this.pairsMinValue.Name = "pairsMinValue";
            this.pairsMinValue.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsMinValue.NormalText = "!Minvalue!";
            this.pairsMinValue.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // RunInputValueView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pairsMaxValue);
            this.Controls.Add(this.pairsMinValue);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.spinValue);
            this.Name = "RunInputValueView";
            this.Controls.SetChildIndex(this.spinValue, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.pairsMinValue, 0);
            this.Controls.SetChildIndex(this.pairsMaxValue, 0);
            this.ResumeLayout(false);
        }

        #endregion

        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinButton spinValue;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblMessage;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsMaxValue;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsMinValue;
    }
}
