namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class CalibrationStartView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationStartView));
            this.tileElectrode = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileStart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileBuffer = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.labelAdvices = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.pairsBufferSet = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsProbe = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.lblProbeStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // tileElectrode
            // 
            this.tileElectrode.BackColor = System.Drawing.Color.Transparent;
            this.tileElectrode.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Electrode;
            resources.ApplyResources(this.tileElectrode, "tileElectrode");
            this.tileElectrode.Name = "tileElectrode";
            this.tileElectrode.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            // 
            // tileOperator
            // 
            this.tileOperator.BackColor = System.Drawing.Color.Transparent;
            this.tileOperator.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Operator;
            resources.ApplyResources(this.tileOperator, "tileOperator");
            this.tileOperator.Name = "tileOperator";
            this.tileOperator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            // 
            // tileStart
            // 
            this.tileStart.BackColor = System.Drawing.Color.Transparent;
            this.tileStart.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Start;
            resources.ApplyResources(this.tileStart, "tileStart");
            this.tileStart.Name = "tileStart";
            this.tileStart.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            // 
            // tileBuffer
            // 
            this.tileBuffer.BackColor = System.Drawing.Color.Transparent;
            this.tileBuffer.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Buffer;
            resources.ApplyResources(this.tileBuffer, "tileBuffer");
            this.tileBuffer.Name = "tileBuffer";
            this.tileBuffer.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            // 
            // labelAdvices
            // 
            this.labelAdvices.AutoSize = false;
            this.labelAdvices.BackColor = System.Drawing.Color.Transparent;
            this.labelAdvices.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdvices.BorderThickness = -1;
            this.labelAdvices.CornerRadius = 0;
            resources.ApplyResources(this.labelAdvices, "labelAdvices");
            this.labelAdvices.Name = "labelAdvices";
            this.labelAdvices.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Medium;
            this.labelAdvices.WordWrap = true;
            // 
            // pairsBufferSet
            // 
            this.pairsBufferSet.BackColor = System.Drawing.Color.Transparent;
            this.pairsBufferSet.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsBufferSet.BoldSplitPercent = 35D;
            this.pairsBufferSet.BoldText = "!Buffer Set:!";
            this.pairsBufferSet.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsBufferSet, "pairsBufferSet");
            this.pairsBufferSet.Name = "pairsBufferSet";
            this.pairsBufferSet.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsBufferSet.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsOperator
            // 
            this.pairsOperator.BackColor = System.Drawing.Color.Transparent;
            this.pairsOperator.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.BoldSplitPercent = 35D;
            this.pairsOperator.BoldText = "Operator:";
            this.pairsOperator.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsOperator, "pairsOperator");
            this.pairsOperator.Name = "pairsOperator";
            this.pairsOperator.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsProbe
            // 
            this.pairsProbe.BackColor = System.Drawing.Color.Transparent;
            this.pairsProbe.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsProbe.BoldSplitPercent = 35D;
            this.pairsProbe.BoldText = "Electrode:";
            this.pairsProbe.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            resources.ApplyResources(this.pairsProbe, "pairsProbe");
            this.pairsProbe.Name = "pairsProbe";
            this.pairsProbe.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsProbe.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // lblProbeStatus
            // 
            this.lblProbeStatus.AutoSize = false;
            this.lblProbeStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblProbeStatus.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.lblProbeStatus.BorderThickness = -1;
            this.lblProbeStatus.CornerRadius = 0;
            this.lblProbeStatus.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblProbeStatus, "lblProbeStatus");
            this.lblProbeStatus.Name = "lblProbeStatus";
            this.lblProbeStatus.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.lblProbeStatus.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            this.lblProbeStatus.WordWrap = true;
            // 
            // CalibrationStartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblProbeStatus);
            this.Controls.Add(this.pairsProbe);
            this.Controls.Add(this.pairsOperator);
            this.Controls.Add(this.pairsBufferSet);
            this.Controls.Add(this.labelAdvices);
            this.Controls.Add(this.tileBuffer);
            this.Controls.Add(this.tileStart);
            this.Controls.Add(this.tileOperator);
            this.Controls.Add(this.tileElectrode);
            this.Name = "CalibrationStartView";
            this.Controls.SetChildIndex(this.tileElectrode, 0);
            this.Controls.SetChildIndex(this.tileOperator, 0);
            this.Controls.SetChildIndex(this.tileStart, 0);
            this.Controls.SetChildIndex(this.tileBuffer, 0);
            this.Controls.SetChildIndex(this.labelAdvices, 0);
            this.Controls.SetChildIndex(this.pairsBufferSet, 0);
            this.Controls.SetChildIndex(this.pairsOperator, 0);
            this.Controls.SetChildIndex(this.pairsProbe, 0);
            this.Controls.SetChildIndex(this.lblProbeStatus, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileElectrode;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileOperator;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileStart;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileBuffer;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdvices;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsBufferSet;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsOperator;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsProbe;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblProbeStatus;
    }
}
