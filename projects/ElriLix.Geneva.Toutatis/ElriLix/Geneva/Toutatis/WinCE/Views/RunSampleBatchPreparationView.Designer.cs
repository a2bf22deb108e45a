namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class RunSampleBatchPreparationView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunSampleBatchPreparationView));
            ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem resultItem1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem();
            ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem resultItem2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem();
            this.pairsSampleNo = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsStirringSpeed = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsStirringTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsDelay = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsPreparationTimeRemaining = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.resultBoxAddition = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.SuspendLayout();
            // 
            // pairsSampleNo
            // 
            this.pairsSampleNo.BackColor = System.Drawing.Color.Transparent;
            this.pairsSampleNo.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSampleNo.BoldSplitPercent = 85D;
            this.pairsSampleNo.BoldText = "Sample No:";
            resources.ApplyResources(this.pairsSampleNo, "pairsSampleNo");
            this.pairsSampleNo.Name = "pairsSampleNo";
            this.pairsSampleNo.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSampleNo.NormalText = "!20!";
            // 
            // pairsStirringSpeed
            // 
            this.pairsStirringSpeed.BackColor = System.Drawing.Color.Transparent;
            this.pairsStirringSpeed.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsStirringSpeed.BoldSplitPercent = 85D;
            this.pairsStirringSpeed.BoldText = "Stirring:";
            resources.ApplyResources(this.pairsStirringSpeed, "pairsStirringSpeed");
            this.pairsStirringSpeed.Name = "pairsStirringSpeed";
            this.pairsStirringSpeed.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsStirringSpeed.NormalText = "!10%!";
            // 
            // pairsStirringTime
            // 
            this.pairsStirringTime.BackColor = System.Drawing.Color.Transparent;
            this.pairsStirringTime.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsStirringTime.BoldSplitPercent = 85D;
            this.pairsStirringTime.BoldText = "Stirring time remaining:";
            resources.ApplyResources(this.pairsStirringTime, "pairsStirringTime");
            this.pairsStirringTime.Name = "pairsStirringTime";
            this.pairsStirringTime.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsStirringTime.NormalText = "!0:15!";
            // 
            // pairsDelay
            // 
            this.pairsDelay.BackColor = System.Drawing.Color.Transparent;
            this.pairsDelay.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsDelay.BoldSplitPercent = 85D;
            this.pairsDelay.BoldText = "Delay since first sample has been prepared:";
            resources.ApplyResources(this.pairsDelay, "pairsDelay");
            this.pairsDelay.Name = "pairsDelay";
            this.pairsDelay.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsDelay.NormalText = "---";
            // 
            // pairsPreparationTimeRemaining
            // 
            this.pairsPreparationTimeRemaining.BackColor = System.Drawing.Color.Transparent;
            this.pairsPreparationTimeRemaining.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsPreparationTimeRemaining.BoldSplitPercent = 85D;
            this.pairsPreparationTimeRemaining.BoldText = "Delay before first sample is ready for analysis:";
            resources.ApplyResources(this.pairsPreparationTimeRemaining, "pairsPreparationTimeRemaining");
            this.pairsPreparationTimeRemaining.Name = "pairsPreparationTimeRemaining";
            this.pairsPreparationTimeRemaining.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsPreparationTimeRemaining.NormalText = "---";
            // 
            // resultBoxAddition
            // 
            this.resultBoxAddition.BackColor = System.Drawing.Color.Transparent;
            resultItem1.MainResultText = " ";
            resultItem1.Status = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultStatus.Part3Alert;
            resultItem2.MainResultText = " ";
            resultItem2.Status = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultStatus.Part3Alert;
            this.resultBoxAddition.Location = new System.Drawing.Point(10, 265);
            this.resultBoxAddition.Size = new System.Drawing.Size(620, 170);
            this.resultBoxAddition.Items.Add(resultItem1);
            this.resultBoxAddition.Items.Add(resultItem2);
            resources.ApplyResources(this.resultBoxAddition, "resultBoxAddition");
            this.resultBoxAddition.Name = "resultBoxAddition";
            // 
            // RunSampleBatchPreparationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.resultBoxAddition);
            this.Controls.Add(this.pairsPreparationTimeRemaining);
            this.Controls.Add(this.pairsDelay);
            this.Controls.Add(this.pairsStirringTime);
            this.Controls.Add(this.pairsStirringSpeed);
            this.Controls.Add(this.pairsSampleNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RunSampleBatchPreparationView";
            this.Controls.SetChildIndex(this.pairsSampleNo, 0);
            this.Controls.SetChildIndex(this.pairsStirringSpeed, 0);
            this.Controls.SetChildIndex(this.pairsStirringTime, 0);
            this.Controls.SetChildIndex(this.pairsDelay, 0);
            this.Controls.SetChildIndex(this.pairsPreparationTimeRemaining, 0);
            this.Controls.SetChildIndex(this.resultBoxAddition, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsSampleNo;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsStirringSpeed;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsStirringTime;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsDelay;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsPreparationTimeRemaining;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox resultBoxAddition;
    }
}
