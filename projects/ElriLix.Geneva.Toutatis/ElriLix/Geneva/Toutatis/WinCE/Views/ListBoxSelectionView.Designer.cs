namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class ListBoxSelectionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    
        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListBoxSelectionView));
            this.listBoxDisplayed = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ListBox();
            this.labelWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelSelection = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            
            // listBoxDisplayed
            this.listBoxDisplayed.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.listBoxDisplayed, "listBoxDisplayed");
            this.listBoxDisplayed.Location = new System.Drawing.Point(50, 78);
            this.listBoxDisplayed.Size = new System.Drawing.Size(540, 300);
            this.listBoxDisplayed.Name = "listBoxDisplayed";
            this.listBoxDisplayed.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.EDITBOX_VALIDATED;
            this.listBoxDisplayed.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.GENERIC_TEXT;
            this.listBoxDisplayed.ListItemClick += new System.EventHandler(this.listBoxDisplayed_ListItemClick);
            
            // labelWarning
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
            this.labelWarning.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.MIDDLE_CENTER;
            this.labelWarning.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.GENERIC_TEXT;
            this.labelWarning.WordWrap = true;
            
            // labelSelection
            this.labelSelection.AutoSize = false;
            this.labelSelection.BackColor = System.Drawing.Color.Transparent;
            this.labelSelection.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelSelection.BorderThickness = 0;
            this.labelSelection.CornerRadius = 0;
            resources.ApplyResources(this.labelSelection, "labelSelection");
            this.labelSelection.Location = new System.Drawing.Point(10, 45);
            this.labelSelection.Size = new System.Drawing.Size(620, 30);
            this.labelSelection.Name = "labelSelection";
            this.labelSelection.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.MIDDLE_CENTER;
            this.labelSelection.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.GENERIC_TEXT;
            this.labelSelection.WordWrap = true;
            
            // ListBoxSelectionView
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelSelection);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.listBoxDisplayed);
            this.Name = "ListBoxSelectionView";
            this.Controls.SetChildIndex(this.listBoxDisplayed, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.Controls.SetChildIndex(this.labelSelection, 0);
            this.ResumeLayout(false);
        }

        #endregion

        protected ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ListBox listBoxDisplayed;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelWarning;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelSelection;
    }
}
