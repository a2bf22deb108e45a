namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class RunSampleInjectionView
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunSampleInjectionView));
            this.label1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.pairRemainingTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairCellDrift = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsTemperaure = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsElapsedTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.labelAmount = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            this.label1.AutoSize = false;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderColor = System.Drawing.Color.White;
            this.label1.BorderThickness = -1;
            this.label1.CornerRadius = 0;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.label1.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            this.label1.WordWrap = true;
            this.pairRemainingTime.BackColor = System.Drawing.Color.Transparent;
            this.pairRemainingTime.BoldLabelColor = System.Drawing.Color.Black;
            this.pairRemainingTime.BoldSplitPercent = 60;
            this.pairRemainingTime.BoldText = "Remaining time:";
            resources.ApplyResources(this.pairRemainingTime, "pairRemainingTime");
            this.pairRemainingTime.Name = "pairRemainingTime";
            this.pairRemainingTime.NormalLabelColor = System.Drawing.Color.Black;
            this.pairRemainingTime.NormalText = "0";
            this.pairCellDrift.BackColor = System.Drawing.Color.Transparent;
            this.pairCellDrift.BoldLabelColor = System.Drawing.Color.Black;
            this.pairCellDrift.BoldSplitPercent = 60;
            this.pairCellDrift.BoldText = "Current cell drift:";
            resources.ApplyResources(this.pairCellDrift, "pairCellDrift");
            this.pairCellDrift.Name = "pairCellDrift";
            this.pairCellDrift.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsTemperaure.BackColor = System.Drawing.Color.Transparent;
            this.pairsTemperaure.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsTemperaure.BoldSplitPercent = 60;
            this.pairsTemperaure.BoldText = "Temperature:";
            resources.ApplyResources(this.pairsTemperaure, "pairsTemperaure");
            this.pairsTemperaure.Name = "pairsTemperaure";
            this.pairsTemperaure.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsElapsedTime.BackColor = System.Drawing.Color.Transparent;
            this.pairsElapsedTime.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsElapsedTime.BoldSplitPercent = 60;
            this.pairsElapsedTime.BoldText = "Elapsed time:";
            resources.ApplyResources(this.pairsElapsedTime, "pairsElapsedTime");
            this.pairsElapsedTime.Name = "pairsElapsedTime";
            this.pairsElapsedTime.NormalLabelColor = System.Drawing.Color.Black;
            this.labelAmount.AutoSize = false;
            this.labelAmount.BackColor = System.Drawing.Color.Transparent;
            this.labelAmount.BorderColor = System.Drawing.Color.White;
            this.labelAmount.BorderThickness = -1;
            this.labelAmount.CornerRadius = 0;
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelAmount.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            this.labelAmount.WordWrap = true;
            this.labelAmount.Click += new System.EventHandler(this.labelAmount_Click);
            // 
            // RunSampleInjectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.pairsElapsedTime);
            this.Controls.Add(this.pairsTemperaure);
            this.Controls.Add(this.pairCellDrift);
            this.Controls.Add(this.pairRemainingTime);
            this.Controls.Add(this.label1);
            this.Name = "RunSampleInjectionView";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pairRemainingTime, 0);
            this.Controls.SetChildIndex(this.pairCellDrift, 0);
            this.Controls.SetChildIndex(this.pairsTemperaure, 0);
            this.Controls.SetChildIndex(this.pairsElapsedTime, 0);
            this.Controls.SetChildIndex(this.labelAmount, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private GraphicLibrary.Label label1;
        private GraphicLibrary.Pairs pairRemainingTime;
        private GraphicLibrary.Pairs pairCellDrift;
        private GraphicLibrary.Pairs pairsTemperaure;
        private GraphicLibrary.Pairs pairsElapsedTime;
        private GraphicLibrary.Label labelAmount;
    }
}
