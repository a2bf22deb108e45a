namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

    partial class SyringeTestStartView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyringeTestStartView));
            this.tileOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSample = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileStart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.pairOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsSampleStandardOrLastCalibration = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsTitrant = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.labelInstructions2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblProbeStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblTitrantStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelInstructions1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // tileOperator
            // 
            this.tileOperator.BackColor = System.Drawing.Color.Transparent;
            this.tileOperator.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Iconclassepeople64x64;
            resources.ApplyResources(this.tileOperator, "tileOperator");
            this.tileOperator.Name = "tileOperator";
            this.tileOperator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.NormalBold;
            // 
            // tileSample
            // 
            this.tileSample.BackColor = System.Drawing.Color.Transparent;
            this.tileSample.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Iconcategorie64x64;
            resources.ApplyResources(this.tileSample, "tileSample");
            this.tileSample.Name = "tileSample";
            this.tileSample.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.NormalBold;
            // 
            // tileStart
            // 
            this.tileStart.BackColor = System.Drawing.Color.Transparent;
            this.tileStart.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.IconstartV;
            resources.ApplyResources(this.tileStart, "tileStart");
            this.tileStart.Name = "tileStart";
            this.tileStart.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.NormalBold;
            // 
            // tileInformation
            // 
            this.tileInformation.BackColor = System.Drawing.Color.Transparent;
            this.tileInformation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Iconinformation64x64;
            resources.ApplyResources(this.tileInformation, "tileInformation");
            this.tileInformation.Name = "tileInformation";
            this.tileInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.NormalBold;
            // 
            // pairOperator
            // 
            this.pairOperator.BackColor = System.Drawing.Color.Transparent;
            this.pairOperator.BoldLabelColor = System.Drawing.Color.Black;
            this.pairOperator.BoldSplitPercent = 35D;
            this.pairOperator.BoldText = "Operator:";
            this.pairOperator.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            resources.ApplyResources(this.pairOperator, "pairOperator");
            this.pairOperator.Name = "pairOperator";
            this.pairOperator.NormalLabelColor = System.Drawing.Color.Black;
            this.pairOperator.NormalText = "!Operator!";
            this.pairOperator.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            // 
            // pairsSampleStandardOrLastCalibration
            // 
            this.pairsSampleStandardOrLastCalibration.BackColor = System.Drawing.Color.Transparent;
            this.pairsSampleStandardOrLastCalibration.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSampleStandardOrLastCalibration.BoldSplitPercent = 38D;
            this.pairsSampleStandardOrLastCalibration.BoldText = "!Sample or Cal!:";
            this.pairsSampleStandardOrLastCalibration.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            resources.ApplyResources(this.pairsSampleStandardOrLastCalibration, "pairsSampleStandardOrLastCalibration");
            this.pairsSampleStandardOrLastCalibration.Name = "pairsSampleStandardOrLastCalibration";
            this.pairsSampleStandardOrLastCalibration.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSampleStandardOrLastCalibration.NormalText = "!Sample or Cal!";
            this.pairsSampleStandardOrLastCalibration.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            // 
            // pairsTitrant
            // 
            this.pairsTitrant.BackColor = System.Drawing.Color.Transparent;
            this.pairsTitrant.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsTitrant.BoldSplitPercent = 38D;
            this.pairsTitrant.BoldText = "Titrant:";
            this.pairsTitrant.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            resources.ApplyResources(this.pairsTitrant, "pairsTitrant");
            this.pairsTitrant.Name = "pairsTitrant";
            this.pairsTitrant.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsTitrant.NormalText = "!Titrant!";
            this.pairsTitrant.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            // 
            // labelInstructions2
            //
            this.labelInstructions2.AutoSize = false;
            this.labelInstructions2.BackColor = System.Drawing.Color.Transparent;
            this.labelInstructions2.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelInstructions2.BorderThickness = -1;
            this.labelInstructions2.CornerRadius = 0;
            resources.ApplyResources(this.labelInstructions2, "labelInstructions2");
            this.labelInstructions2.Name = "labelInstructions2";
            this.labelInstructions2.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            this.labelInstructions2.WordWrap = true;
            // 
            // lblProbeStatus
            //
            this.lblProbeStatus.AutoSize = false;
            this.lblProbeStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblProbeStatus.BorderColor = System.Drawing.SystemColors.WindowText;
            this.lblProbeStatus.BorderThickness = -1;
            this.lblProbeStatus.CornerRadius = 0;
            this.lblProbeStatus.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblProbeStatus, "lblProbeStatus");
            this.lblProbeStatus.Name = "lblProbeStatus";
            this.lblProbeStatus.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            this.lblProbeStatus.WordWrap = true;
            // 
            // lblTitrantStatus
            //
            this.lblTitrantStatus.AutoSize = false;
            this.lblTitrantStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblTitrantStatus.BorderColor = System.Drawing.SystemColors.WindowText;
            this.lblTitrantStatus.BorderThickness = -1;
            this.lblTitrantStatus.CornerRadius = 0;
            this.lblTitrantStatus.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblTitrantStatus, "lblTitrantStatus");
            this.lblTitrantStatus.Name = "lblTitrantStatus";
            this.lblTitrantStatus.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            this.lblTitrantStatus.WordWrap = true;
            // 
            // labelInstructions1
            //
            this.labelInstructions1.AutoSize = false;
            this.labelInstructions1.BackColor = System.Drawing.Color.Transparent;
            this.labelInstructions1.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelInstructions1.BorderThickness = -1;
            this.labelInstructions1.CornerRadius = 0;
            resources.ApplyResources(this.labelInstructions1, "labelInstructions1");
            this.labelInstructions1.Name = "labelInstructions1";
            this.labelInstructions1.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.LargeBold;
            this.labelInstructions1.WordWrap = true;

            // 
            // SyringeTestStartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblTitrantStatus);
            this.Controls.Add(this.lblProbeStatus);
            this.Controls.Add(this.labelInstructions1);
            this.Controls.Add(this.labelInstructions2);
            this.Controls.Add(this.pairsTitrant);
            this.Controls.Add(this.pairsSampleStandardOrLastCalibration);
            this.Controls.Add(this.pairOperator);
            this.Controls.Add(this.tileInformation);
            this.Controls.Add(this.tileStart);
            this.Controls.Add(this.tileSample);
            this.Controls.Add(this.tileOperator);
            this.Name = "SyringeTestStartView";
			this.Controls.SetChildIndex(this.tileOperator, 0);
			this.Controls.SetChildIndex(this.tileSample, 0);
			this.Controls.SetChildIndex(this.tileStart, 0);
			this.Controls.SetChildIndex(this.tileInformation, 0);
			this.Controls.SetChildIndex(this.pairOperator, 0);
			this.Controls.SetChildIndex(this.pairsSampleStandardOrLastCalibration, 0);
			this.Controls.SetChildIndex(this.pairsTitrant, 0);
			this.Controls.SetChildIndex(this.labelInstructions2, 0);
			this.Controls.SetChildIndex(this.labelInstructions1, 0);
			this.Controls.SetChildIndex(this.lblProbeStatus, 0);
			this.Controls.SetChildIndex(this.lblTitrantStatus, 0);
            this.ResumeLayout(false);

        }
       
        #endregion

        private UserButton tileOperator;
        private UserButton tileSample;
        private UserButton tileStart;
        private UserButton tileInformation;
        private Pairs pairOperator;
        private Pairs pairsSampleStandardOrLastCalibration;
        private Pairs pairsTitrant;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelInstructions2;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblProbeStatus;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblTitrantStatus;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelInstructions1;
    }
}
