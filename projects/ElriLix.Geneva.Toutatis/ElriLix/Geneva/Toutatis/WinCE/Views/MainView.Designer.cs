namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class MainView
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.tileApplication0 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication3 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileDataLog = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileCalibration = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSettings = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication4 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tilePurge = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication10 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication11 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication12 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication13 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.button4 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplication14 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileMaintenance = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.panExit = new System.Windows.Forms.Panel();
            this.tileCellManagement = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSyringeActivation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.SuspendLayout();
            // 
            // tileApplication0
            // 
            this.tileApplication0.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication0.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND1;
            resources.ApplyResources(this.tileApplication0, "tileApplication0");
            this.tileApplication0.Name = "tileApplication0";
            this.tileApplication0.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication1
            // 
            this.tileApplication1.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication1.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND2;
            resources.ApplyResources(this.tileApplication1, "tileApplication1");
            this.tileApplication1.Name = "tileApplication1";
            this.tileApplication1.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication2
            // 
            this.tileApplication2.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication2.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND10;
            resources.ApplyResources(this.tileApplication2, "tileApplication2");
            this.tileApplication2.Name = "tileApplication2";
            this.tileApplication2.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication3
            // 
            this.tileApplication3.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication3.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND3;
            resources.ApplyResources(this.tileApplication3, "tileApplication3");
            this.tileApplication3.Name = "tileApplication3";
            this.tileApplication3.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileDataLog
            // 
            this.tileDataLog.BackColor = System.Drawing.Color.Transparent;
            this.tileDataLog.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND19;
            resources.ApplyResources(this.tileDataLog, "tileDataLog");
            this.tileDataLog.Name = "tileDataLog";
            this.tileDataLog.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileCalibration
            // 
            this.tileCalibration.BackColor = System.Drawing.Color.Transparent;
            this.tileCalibration.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND46;
            resources.ApplyResources(this.tileCalibration, "tileCalibration");
            this.tileCalibration.Name = "tileCalibration";
            this.tileCalibration.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileSettings
            // 
            this.tileSettings.BackColor = System.Drawing.Color.Transparent;
            this.tileSettings.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND45;
            resources.ApplyResources(this.tileSettings, "tileSettings");
            this.tileSettings.Name = "tileSettings";
            this.tileSettings.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication4
            // 
            this.tileApplication4.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication4.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND4;
            resources.ApplyResources(this.tileApplication4, "tileApplication4");
            this.tileApplication4.Name = "tileApplication4";
            this.tileApplication4.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tilePurge
            // 
            this.tilePurge.BackColor = System.Drawing.Color.Transparent;
            this.tilePurge.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND41;
            resources.ApplyResources(this.tilePurge, "tilePurge");
            this.tilePurge.Name = "tilePurge";
            this.tilePurge.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication10
            // 
            this.tileApplication10.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication10.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND1;
            resources.ApplyResources(this.tileApplication10, "tileApplication10");
            this.tileApplication10.Name = "tileApplication10";
            this.tileApplication10.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication11
            // 
            this.tileApplication11.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication11.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND2;
            resources.ApplyResources(this.tileApplication11, "tileApplication11");
            this.tileApplication11.Name = "tileApplication11";
            this.tileApplication11.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication12
            // 
            this.tileApplication12.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication12.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND10;
            resources.ApplyResources(this.tileApplication12, "tileApplication12");
            this.tileApplication12.Name = "tileApplication12";
            this.tileApplication12.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication13
            // 
            this.tileApplication13.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication13.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND3;
            resources.ApplyResources(this.tileApplication13, "tileApplication13");
            this.tileApplication13.Name = "tileApplication13";
            this.tileApplication13.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Transparent;
            this.button4.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND1;
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileApplication14
            // 
            this.tileApplication14.BackColor = System.Drawing.Color.Transparent;
            this.tileApplication14.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND4;
            resources.ApplyResources(this.tileApplication14, "tileApplication14");
            this.tileApplication14.Name = "tileApplication14";
            this.tileApplication14.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileMaintenance
            // 
            this.tileMaintenance.BackColor = System.Drawing.Color.Transparent;
            this.tileMaintenance.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND20;
            resources.ApplyResources(this.tileMaintenance, "tileMaintenance");
            this.tileMaintenance.Name = "tileMaintenance";
            this.tileMaintenance.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // panExit
            // 
            this.panExit.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panExit, "panExit");
            this.panExit.Name = "panExit";
            this.panExit.Click += new System.EventHandler(this.btnCloseHandler);
            // 
            // TileCellManagement
            // 
            this.tileCellManagement.BackColor = System.Drawing.Color.Transparent;
            this.tileCellManagement.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND42;
            resources.ApplyResources(this.tileCellManagement, "TileCellManagement");
            this.tileCellManagement.Name = "TileCellManagement";
            this.tileCellManagement.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // tileSyringeActivation
            // 
            this.tileSyringeActivation.BackColor = System.Drawing.Color.Transparent;
            this.tileSyringeActivation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TILESBACKGROUND30;
            this.tileSyringeActivation.TextImageSpacing = 1;
            resources.ApplyResources(this.tileSyringeActivation, "tileSyringeActivation");
            this.tileSyringeActivation.Name = "tileSyringeActivation";
            this.tileSyringeActivation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.CONDENSED_20_BLACK;
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tileSyringeActivation);
            this.Controls.Add(this.tileCellManagement);
            this.Controls.Add(this.panExit);
            this.Controls.Add(this.tileMaintenance);
            this.Controls.Add(this.tilePurge);
            this.Controls.Add(this.tileCalibration);
            this.Controls.Add(this.tileDataLog);
            this.Controls.Add(this.tileApplication4);
            this.Controls.Add(this.tileApplication3);
            this.Controls.Add(this.tileApplication2);
            this.Controls.Add(this.tileApplication1);
            this.Controls.Add(this.tileApplication14);
            this.Controls.Add(this.tileApplication13);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.tileApplication12);
            this.Controls.Add(this.tileApplication11);
            this.Controls.Add(this.tileApplication10);
            this.Controls.Add(this.tileApplication0);
            this.Controls.Add(this.tileSettings);
            this.Name = "MainView";
            this.Controls.SetChildIndex(this.tileSettings, 0);
            this.Controls.SetChildIndex(this.tileApplication0, 0);
            this.Controls.SetChildIndex(this.tileApplication10, 0);
            this.Controls.SetChildIndex(this.tileApplication11, 0);
            this.Controls.SetChildIndex(this.tileApplication12, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.tileApplication13, 0);
            this.Controls.SetChildIndex(this.tileApplication14, 0);
            this.Controls.SetChildIndex(this.tileApplication1, 0);
            this.Controls.SetChildIndex(this.tileApplication2, 0);
            this.Controls.SetChildIndex(this.tileApplication3, 0);
            this.Controls.SetChildIndex(this.tileApplication4, 0);
            this.Controls.SetChildIndex(this.tileDataLog, 0);
            this.Controls.SetChildIndex(this.tileCalibration, 0);
            this.Controls.SetChildIndex(this.tilePurge, 0);
            this.Controls.SetChildIndex(this.tileMaintenance, 0);
            this.Controls.SetChildIndex(this.panExit, 0);
            this.Controls.SetChildIndex(this.tileCellManagement, 0);
            this.Controls.SetChildIndex(this.tileSyringeActivation, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private GraphicLibrary.UserButton tileApplication0;
        private GraphicLibrary.UserButton tileApplication1;
        private GraphicLibrary.UserButton tileApplication2;
        private GraphicLibrary.UserButton tileApplication3;
        private GraphicLibrary.UserButton tileDataLog;
        private GraphicLibrary.UserButton tileCalibration;
        private GraphicLibrary.UserButton tileSettings;
        private GraphicLibrary.UserButton tileApplication4;
        private GraphicLibrary.UserButton tilePurge;
        private GraphicLibrary.UserButton tileApplication10;
        private GraphicLibrary.UserButton tileApplication11;
        private GraphicLibrary.UserButton tileApplication12;
        private GraphicLibrary.UserButton tileApplication13;
        private GraphicLibrary.UserButton button4;
        private GraphicLibrary.UserButton tileApplication14;
        private GraphicLibrary.UserButton tileMaintenance;
        private System.Windows.Forms.Panel panExit;
        private GraphicLibrary.UserButton tileCellManagement;
        private GraphicLibrary.UserButton tileSyringeActivation;
    }
}
