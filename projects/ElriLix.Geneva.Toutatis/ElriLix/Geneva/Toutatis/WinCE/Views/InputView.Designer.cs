namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class InputView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputView));
            this.lblName = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.pairsMinValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsMaxValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.spinButton = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinButton();
            this.lblDescription = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = false;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblName.BorderThickness = -1;
            this.lblName.CornerRadius = 0;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            this.lblName.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblName.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.lblName.WordWrap = true;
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
            // pairsMaxValue
            // 
            this.pairsMaxValue.BackColor = System.Drawing.Color.Transparent;
            this.pairsMaxValue.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsMaxValue.BoldText = "Maximum: ";
            this.pairsMaxValue.BoldTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Right;
            this.pairsMaxValue.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsMaxValue, "pairsMaxValue");
            this.pairsMaxValue.Name = "pairsMaxValue";
            this.pairsMaxValue.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsMaxValue.NormalText = "!Maxvalue!";
            this.pairsMaxValue.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // spinButton
            // 
            this.spinButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.spinButton, "spinButton");
            this.spinButton.Name = "spinButton";
            this.spinButton.NumberOfCharacters = 6;
            this.spinButton.TextValue = "+000.00";
            this.spinButton.Unit = "unit";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = false;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblDescription.BorderThickness = -1;
            this.lblDescription.CornerRadius = 0;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblDescription.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.lblDescription.WordWrap = true;
            // 
            // InputView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.spinButton);
            this.Controls.Add(this.pairsMaxValue);
            this.Controls.Add(this.pairsMinValue);
            this.Controls.Add(this.lblName);
            this.Name = "InputView";
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.pairsMinValue, 0);
            this.Controls.SetChildIndex(this.pairsMaxValue, 0);
            this.Controls.SetChildIndex(this.spinButton, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.ResumeLayout(false);
        }

        #endregion

        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinButton spinButton;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblName;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsMinValue;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsMaxValue;
        protected internal ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblDescription;
    }
}
