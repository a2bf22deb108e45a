namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class CalibrationSolutionResultView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationSolutionResultView));
            this.labelProbe = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelBuffersID = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.resultBox = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.labelAdditionalInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblAlarms = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel();
            this.lblQuestion = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // labelProbe
            // 
            this.labelProbe.AutoSize = false;
            this.labelProbe.BackColor = System.Drawing.Color.Transparent;
            this.labelProbe.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelProbe.BorderThickness = -1;
            this.labelProbe.CornerRadius = 0;
            resources.ApplyResources(this.labelProbe, "labelProbe");
            this.labelProbe.Name = "labelProbe";
            this.labelProbe.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelProbe.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.labelProbe.WordWrap = true;
            // 
            // labelBuffersID
            // 
            this.labelBuffersID.AutoSize = false;
            this.labelBuffersID.BackColor = System.Drawing.Color.Transparent;
            this.labelBuffersID.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelBuffersID.BorderThickness = -1;
            this.labelBuffersID.CornerRadius = 0;
            resources.ApplyResources(this.labelBuffersID, "labelBuffersID");
            this.labelBuffersID.Name = "labelBuffersID";
            this.labelBuffersID.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelBuffersID.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.labelBuffersID.WordWrap = true;
            // 
            // resultBox
            // 
            this.resultBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBox, "resultBox");
            this.resultBox.Name = "resultBox";
            // 
            // labelAdditionalInformation
            // 
            this.labelAdditionalInformation.AutoSize = false;
            this.labelAdditionalInformation.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation.BorderThickness = -1;
            this.labelAdditionalInformation.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation, "labelAdditionalInformation");
            this.labelAdditionalInformation.Name = "labelAdditionalInformation";
            this.labelAdditionalInformation.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelAdditionalInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.labelAdditionalInformation.WordWrap = true;
            // 
            // lblAlarms
            // 
            this.lblAlarms.BackColor = System.Drawing.Color.Transparent;
            this.lblAlarms.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblAlarms, "lblAlarms");
            this.lblAlarms.Name = "lblAlarms";
            this.lblAlarms.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            // 
            // lblQuestion
            // 
            this.lblQuestion.AutoSize = false;
            this.lblQuestion.BackColor = System.Drawing.Color.Transparent;
            this.lblQuestion.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblQuestion.BorderThickness = -1;
            this.lblQuestion.CornerRadius = 0;
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblQuestion.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Large;
            this.lblQuestion.WordWrap = true;
            // 
            // CalibrationSolutionResultView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.resultBox);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.lblAlarms);
            this.Controls.Add(this.labelAdditionalInformation);
            this.Controls.Add(this.labelBuffersID);
            this.Controls.Add(this.labelProbe);
            this.Name = "CalibrationSolutionResultView";
            this.Controls.SetChildIndex(this.labelProbe, 0);
            this.Controls.SetChildIndex(this.labelBuffersID, 0);
            this.Controls.SetChildIndex(this.labelAdditionalInformation, 0);
            this.Controls.SetChildIndex(this.lblAlarms, 0);
            this.Controls.SetChildIndex(this.lblQuestion, 0);
            this.Controls.SetChildIndex(this.resultBox, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelProbe;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelBuffersID;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox resultBox;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.AnimatedLabel lblAlarms;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblQuestion;
    }
}
