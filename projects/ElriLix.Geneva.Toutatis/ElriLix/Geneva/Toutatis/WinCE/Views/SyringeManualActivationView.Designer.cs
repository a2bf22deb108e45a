namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class SyringeManualActivationView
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

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyringeManualActivationView));
            this.pctbUpArrow = new System.Windows.Forms.PictureBox();
            this.pctbLeftArrow = new System.Windows.Forms.PictureBox();
            this.pctbDownArrow = new System.Windows.Forms.PictureBox();
            this.pctbRightArrow = new System.Windows.Forms.PictureBox();
            this.pctbUpArrowSelected = new System.Windows.Forms.PictureBox();
            this.pctbLeftArrowSelected = new System.Windows.Forms.PictureBox();
            this.pctbDownArrowSelected = new System.Windows.Forms.PictureBox();
            this.pctbRightArrowSelected = new System.Windows.Forms.PictureBox();
            this.labelStop = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelEmptyToBeaker = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelEmptyToBottle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelFill = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelActiveSyringe = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // pctbUpArrow
            // 
            resources.ApplyResources(this.pctbUpArrow, "pctbUpArrow");
            this.pctbUpArrow.Location = new System.Drawing.Point(296, 100);
            this.pctbUpArrow.Size = new System.Drawing.Size(48, 48);
            this.pctbUpArrow.Name = "pctbUpArrow";
            this.pctbUpArrow.Click += new System.EventHandler(this.pctbUpArrow_Click);
            // 
            // pctbLeftArrow
            // 
            resources.ApplyResources(this.pctbLeftArrow, "pctbLeftArrow");
            this.pctbLeftArrow.Location = new System.Drawing.Point(40, 210);
            this.pctbLeftArrow.Size = new System.Drawing.Size(48, 48);
            this.pctbLeftArrow.Name = "pctbLeftArrow";
            this.pctbLeftArrow.Click += new System.EventHandler(this.pctbLeftArrow_Click);
            // 
            // pctbDownArrow
            // 
            resources.ApplyResources(this.pctbDownArrow, "pctbDownArrow");
            this.pctbDownArrow.Location = new System.Drawing.Point(296, 320);
            this.pctbDownArrow.Size = new System.Drawing.Size(48, 48);
            this.pctbDownArrow.Name = "pctbDownArrow";
            this.pctbDownArrow.Click += new System.EventHandler(this.pctbDownArrow_Click);
            // 
            // pctbRightArrow
            // 
            resources.ApplyResources(this.pctbRightArrow, "pctbRightArrow");
            this.pctbRightArrow.Location = new System.Drawing.Point(552, 210);
            this.pctbRightArrow.Size = new System.Drawing.Size(48, 48);
            this.pctbRightArrow.Name = "pctbRightArrow";
            this.pctbRightArrow.Click += new System.EventHandler(this.pctbRightArrow_Click);
            // 
            // pctbUpArrowSelected
            // 
            resources.ApplyResources(this.pctbUpArrowSelected, "pctbUpArrowSelected");
            this.pctbUpArrowSelected.Location = new System.Drawing.Point(296, 100);
            this.pctbUpArrowSelected.Size = new System.Drawing.Size(48, 48);
            this.pctbUpArrowSelected.Name = "pctbUpArrowSelected";
            // 
            // pctbLeftArrowSelected
            // 
            resources.ApplyResources(this.pctbLeftArrowSelected, "pctbLeftArrowSelected");
            this.pctbLeftArrowSelected.Location = new System.Drawing.Point(40, 210);
            this.pctbLeftArrowSelected.Size = new System.Drawing.Size(48, 48);
            this.pctbLeftArrowSelected.Name = "pctbLeftArrowSelected";
            // 
            // pctbDownArrowSelected
            // 
            resources.ApplyResources(this.pctbDownArrowSelected, "pctbDownArrowSelected");
            this.pctbDownArrowSelected.Location = new System.Drawing.Point(296, 320);
            this.pctbDownArrowSelected.Size = new System.Drawing.Size(48, 48);
            this.pctbDownArrowSelected.Name = "pctbDownArrowSelected";
            // 
            // pctbRightArrowSelected
            // 
            resources.ApplyResources(this.pctbRightArrowSelected, "pctbRightArrowSelected");
            this.pctbRightArrowSelected.Location = new System.Drawing.Point(552, 210);
            this.pctbRightArrowSelected.Size = new System.Drawing.Size(48, 48);
            this.pctbRightArrowSelected.Name = "pctbRightArrowSelected";
            // 
            // labelStop
            // 
            this.labelStop.AutoSize = false;
            this.labelStop.BackColor = System.Drawing.Color.Transparent;
            this.labelStop.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelStop.BorderThickness = -1;
            this.labelStop.CornerRadius = 0;
            resources.ApplyResources(this.labelStop, "labelStop");
            this.labelStop.Location = new System.Drawing.Point(352, 106);
            this.labelStop.Size = new System.Drawing.Size(200, 36);
            this.labelStop.Name = "labelStop";
            this.labelStop.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelStop.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Midsize;
            this.labelStop.WordWrap = true;
            // 
            // labelEmptyToBeaker
            // 
            this.labelEmptyToBeaker.AutoSize = false;
            this.labelEmptyToBeaker.BackColor = System.Drawing.Color.Transparent;
            this.labelEmptyToBeaker.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelEmptyToBeaker.BorderThickness = -1;
            this.labelEmptyToBeaker.CornerRadius = 0;
            resources.ApplyResources(this.labelEmptyToBeaker, "labelEmptyToBeaker");
            this.labelEmptyToBeaker.Location = new System.Drawing.Point(380, 216);
            this.labelEmptyToBeaker.Size = new System.Drawing.Size(166, 36);
            this.labelEmptyToBeaker.Name = "labelEmptyToBeaker";
            this.labelEmptyToBeaker.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelEmptyToBeaker.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Midsize;
            this.labelEmptyToBeaker.WordWrap = true;
            // 
            // labelEmptyToBottle
            // 
            this.labelEmptyToBottle.AutoSize = false;
            this.labelEmptyToBottle.BackColor = System.Drawing.Color.Transparent;
            this.labelEmptyToBottle.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelEmptyToBottle.BorderThickness = -1;
            this.labelEmptyToBottle.CornerRadius = 0;
            resources.ApplyResources(this.labelEmptyToBottle, "labelEmptyToBottle");
            this.labelEmptyToBottle.Location = new System.Drawing.Point(96, 216);
            this.labelEmptyToBottle.Size = new System.Drawing.Size(200, 36);
            this.labelEmptyToBottle.Name = "labelEmptyToBottle";
            this.labelEmptyToBottle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelEmptyToBottle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Midsize;
            this.labelEmptyToBottle.WordWrap = true;
            // 
            // labelFill
            // 
            this.labelFill.AutoSize = false;
            this.labelFill.BackColor = System.Drawing.Color.Transparent;
            this.labelFill.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelFill.BorderThickness = -1;
            this.labelFill.CornerRadius = 0;
            resources.ApplyResources(this.labelFill, "labelFill");
            this.labelFill.Location = new System.Drawing.Point(352, 326);
            this.labelFill.Size = new System.Drawing.Size(200, 36);
            this.labelFill.Name = "labelFill";
            this.labelFill.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelFill.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Midsize;
            this.labelFill.WordWrap = true;
            // 
            // labelActiveSyringe
            // 
            this.labelActiveSyringe.AutoSize = false;
            this.labelActiveSyringe.BackColor = System.Drawing.Color.Transparent;
            this.labelActiveSyringe.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelActiveSyringe.BorderThickness = -1;
            this.labelActiveSyringe.CornerRadius = 0;
            resources.ApplyResources(this.labelActiveSyringe, "labelActiveSyringe");
            this.labelActiveSyringe.Location = new System.Drawing.Point(10, 45);
            this.labelActiveSyringe.Size = new System.Drawing.Size(620, 40);
            this.labelActiveSyringe.Name = "labelActiveSyringe";
            this.labelActiveSyringe.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelActiveSyringe.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Title;
            this.labelActiveSyringe.WordWrap = true;
            // 
            // SyringeManualActivationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelActiveSyringe);
            this.Controls.Add(this.labelFill);
            this.Controls.Add(this.labelEmptyToBottle);
            this.Controls.Add(this.labelEmptyToBeaker);
            this.Controls.Add(this.labelStop);
            this.Controls.Add(this.pctbRightArrowSelected);
            this.Controls.Add(this.pctbDownArrowSelected);
            this.Controls.Add(this.pctbLeftArrowSelected);
            this.Controls.Add(this.pctbUpArrowSelected);
            this.Controls.Add(this.pctbRightArrow);
            this.Controls.Add(this.pctbDownArrow);
            this.Controls.Add(this.pctbLeftArrow);
            this.Controls.Add(this.pctbUpArrow);
            this.Name = "SyringeManualActivationView";
            this.Controls.SetChildIndex(this.pctbUpArrow, 0);
            this.Controls.SetChildIndex(this.pctbLeftArrow, 0);
            this.Controls.SetChildIndex(this.pctbDownArrow, 0);
            this.Controls.SetChildIndex(this.pctbRightArrow, 0);
            this.Controls.SetChildIndex(this.pctbUpArrowSelected, 0);
            this.Controls.SetChildIndex(this.pctbLeftArrowSelected, 0);
            this.Controls.SetChildIndex(this.pctbDownArrowSelected, 0);
            this.Controls.SetChildIndex(this.pctbRightArrowSelected, 0);
            this.Controls.SetChildIndex(this.labelStop, 0);
            this.Controls.SetChildIndex(this.labelEmptyToBeaker, 0);
            this.Controls.SetChildIndex(this.labelEmptyToBottle, 0);
            this.Controls.SetChildIndex(this.labelFill, 0);
            this.Controls.SetChildIndex(this.labelActiveSyringe, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.PictureBox pctbUpArrow;
        private System.Windows.Forms.PictureBox pctbLeftArrow;
        private System.Windows.Forms.PictureBox pctbDownArrow;
        private System.Windows.Forms.PictureBox pctbRightArrow;
        private System.Windows.Forms.PictureBox pctbUpArrowSelected;
        private System.Windows.Forms.PictureBox pctbLeftArrowSelected;
        private System.Windows.Forms.PictureBox pctbDownArrowSelected;
        private System.Windows.Forms.PictureBox pctbRightArrowSelected;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelStop;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelEmptyToBeaker;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelEmptyToBottle;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelFill;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelActiveSyringe;
    }
}
