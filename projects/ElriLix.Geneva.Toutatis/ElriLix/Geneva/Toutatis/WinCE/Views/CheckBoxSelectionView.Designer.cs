namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class CheckBoxSelectionView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckBoxSelectionView));
            this.checkBoxList = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.CheckBoxList();
            this.labelSelection = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // checkBoxList
            // 
            this.checkBoxList.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.checkBoxList, "checkBoxList");
            this.checkBoxList.Location = new System.Drawing.Point(50, 78);
            this.checkBoxList.Size = new System.Drawing.Size(540, 300);
            this.checkBoxList.Name = "checkBoxList";
            this.checkBoxList.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Large;
            this.checkBoxList.ShowArrows = true;
            this.checkBoxList.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.checkBoxList.CheckedChanged += new System.EventHandler(this.checkBoxList_CheckedChanged);
            // 
            // labelSelection
            // 
            this.labelSelection.AutoSize = false;
            this.labelSelection.BackColor = System.Drawing.Color.Transparent;
            this.labelSelection.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelSelection.BorderThickness = 0;
            this.labelSelection.CornerRadius = 0;
            resources.ApplyResources(this.labelSelection, "labelSelection");
            this.labelSelection.Location = new System.Drawing.Point(10, 45);
            this.labelSelection.Size = new System.Drawing.Size(620, 30);
            this.labelSelection.Name = "labelSelection";
            this.labelSelection.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelSelection.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelSelection.WordWrap = true;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = false;
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelWarning.BorderThickness = 0;
            this.labelWarning.CornerRadius = 0;
            this.labelWarning.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Location = new System.Drawing.Point(10, 382);
            this.labelWarning.Size = new System.Drawing.Size(620, 52);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelWarning.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelWarning.WordWrap = true;
            // 
            // CheckBoxSelectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelSelection);
            this.Controls.Add(this.checkBoxList);
            this.Name = "CheckBoxSelectionView";
            this.Load += new System.EventHandler(this.CheckBoxSelectionView_Load);
            this.Controls.SetChildIndex(this.checkBoxList, 0);
            this.Controls.SetChildIndex(this.labelSelection, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private WinCE.GraphicLibrary.CheckBoxList checkBoxList;
        private WinCE.GraphicLibrary.Label labelSelection;
        private WinCE.GraphicLibrary.Label labelWarning;
    }
}
