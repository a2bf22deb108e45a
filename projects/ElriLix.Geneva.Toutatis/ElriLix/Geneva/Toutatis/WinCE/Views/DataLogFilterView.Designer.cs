using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class DataLogFilterView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogFilterView));
            this.choiceListResultType = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.choiceListApplication = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.choiceListDate = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.choiceListOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.labelType = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelApplication = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelDate = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // choiceListResultType
            // 
            this.choiceListResultType.BackColor = System.Drawing.Color.Transparent;
            this.choiceListResultType.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListResultType, "choiceListResultType");
            this.choiceListResultType.Location = new System.Drawing.Point(220, 70);
            this.choiceListResultType.Size = new System.Drawing.Size(410, 40);
            this.choiceListResultType.Name = "choiceListResultType";
            this.choiceListResultType.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.choiceListResultType.ShowArrows = true;
            this.choiceListResultType.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.choiceListResultType.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.choiceListResultType.Value = "ChoiceList";
            // 
            // choiceListApplication
            // 
            this.choiceListApplication.BackColor = System.Drawing.Color.Transparent;
            this.choiceListApplication.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListApplication, "choiceListApplication");
            this.choiceListApplication.Location = new System.Drawing.Point(220, 150);
            this.choiceListApplication.Size = new System.Drawing.Size(410, 40);
            this.choiceListApplication.Name = "choiceListApplication";
            this.choiceListApplication.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.choiceListApplication.ShowArrows = true;
            this.choiceListApplication.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.choiceListApplication.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.choiceListApplication.Value = "ChoiceList";
            // 
            // choiceListDate
            // 
            this.choiceListDate.BackColor = System.Drawing.Color.Transparent;
            this.choiceListDate.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListDate, "choiceListDate");
            this.choiceListDate.Location = new System.Drawing.Point(220, 230);
            this.choiceListDate.Size = new System.Drawing.Size(410, 40);
            this.choiceListDate.Name = "choiceListDate";
            this.choiceListDate.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.choiceListDate.ShowArrows = true;
            this.choiceListDate.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.choiceListDate.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.choiceListDate.Value = "Today";
            // 
            // choiceListOperator
            // 
            this.choiceListOperator.BackColor = System.Drawing.Color.Transparent;
            this.choiceListOperator.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListOperator, "choiceListOperator");
            this.choiceListOperator.Location = new System.Drawing.Point(220, 310);
            this.choiceListOperator.Size = new System.Drawing.Size(410, 40);
            this.choiceListOperator.Name = "choiceListOperator";
            this.choiceListOperator.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.choiceListOperator.ShowArrows = true;
            this.choiceListOperator.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.choiceListOperator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.choiceListOperator.Value = "ChoiceList";
            // 
            // labelType
            // 
            this.labelType.AutoSize = false;
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelType.BorderThickness = 0;
            this.labelType.CornerRadius = 0;
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Location = new System.Drawing.Point(10, 70);
            this.labelType.Size = new System.Drawing.Size(200, 40);
            this.labelType.Name = "labelType";
            this.labelType.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelType.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelType.WordWrap = true;
            // 
            // labelApplication
            // 
            this.labelApplication.AutoSize = false;
            this.labelApplication.BackColor = System.Drawing.Color.Transparent;
            this.labelApplication.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelApplication.BorderThickness = 0;
            this.labelApplication.CornerRadius = 0;
            resources.ApplyResources(this.labelApplication, "labelApplication");
            this.labelApplication.Location = new System.Drawing.Point(10, 150);
            this.labelApplication.Size = new System.Drawing.Size(200, 40);
            this.labelApplication.Name = "labelApplication";
            this.labelApplication.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelApplication.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelApplication.WordWrap = true;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = false;
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelDate.BorderThickness = 0;
            this.labelDate.CornerRadius = 0;
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Location = new System.Drawing.Point(10, 230);
            this.labelDate.Size = new System.Drawing.Size(200, 40);
            this.labelDate.Name = "labelDate";
            this.labelDate.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelDate.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelDate.WordWrap = true;
            // 
            // labelOperator
            // 
            this.labelOperator.AutoSize = false;
            this.labelOperator.BackColor = System.Drawing.Color.Transparent;
            this.labelOperator.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelOperator.BorderThickness = 0;
            this.labelOperator.CornerRadius = 0;
            resources.ApplyResources(this.labelOperator, "labelOperator");
            this.labelOperator.Location = new System.Drawing.Point(10, 310);
            this.labelOperator.Size = new System.Drawing.Size(200, 40);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Far;
            this.labelOperator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelOperator.WordWrap = true;
            // 
            // DataLogFilterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelOperator);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.labelApplication);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.choiceListOperator);
            this.Controls.Add(this.choiceListDate);
            this.Controls.Add(this.choiceListApplication);
            this.Controls.Add(this.choiceListResultType);
            this.Name = "DataLogFilterView";
            this.Controls.SetChildIndex(this.choiceListResultType, 0);
            this.Controls.SetChildIndex(this.choiceListApplication, 0);
            this.Controls.SetChildIndex(this.choiceListDate, 0);
            this.Controls.SetChildIndex(this.choiceListOperator, 0);
            this.Controls.SetChildIndex(this.labelType, 0);
            this.Controls.SetChildIndex(this.labelApplication, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.labelOperator, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private WinCE.GraphicLibrary.ChoiceList choiceListResultType;
        private ChoiceList choiceListApplication;
        private ChoiceList choiceListDate;
        private ChoiceList choiceListOperator;
        private Label labelType;
        private Label labelApplication;
        private Label labelDate;
        private Label labelOperator;
    }
}
