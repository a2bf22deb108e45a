/*
 * Presents the service menu as seven image tiles and a details text box. The constructor positions
 * the box above a grid of five tiles per row. DefineControlNavigation then gives each tile the
 * same grid cell and a navigation profile, and a tiles-only arrow key manager moves between the
 * tiles. ActionDetails writes a message into the box, and LaunchInspectionTest starts a separate
 * program from the application folder.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.WinCE.Windows.Forms.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// MainView
    /// </summary>
    public class ServiceMainView : View, IServiceMainView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonImportDatabase;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonExportDatabase;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonTraces;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonInspectionTest;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonExit;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox informationBoxDetails;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonTraceLevel;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton userButtonClearAnalysisCounter;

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

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceMainView));
            this.userButtonImportDatabase = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.userButtonExportDatabase = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.userButtonTraces = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.userButtonInspectionTest = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.userButtonExit = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.informationBoxDetails = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.InformationBox();
            this.userButtonTraceLevel = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.userButtonClearAnalysisCounter = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.SuspendLayout();
            // 
            // userButtonImportDatabase
            // 
            this.userButtonImportDatabase.BackColor = System.Drawing.Color.Transparent;
            this.userButtonImportDatabase.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Import;
            resources.ApplyResources(this.userButtonImportDatabase, "userButtonImportDatabase");
            this.userButtonImportDatabase.Name = "userButtonImportDatabase";
            this.userButtonImportDatabase.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // userButtonExportDatabase
            // 
            this.userButtonExportDatabase.BackColor = System.Drawing.Color.Transparent;
            this.userButtonExportDatabase.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Export;
            resources.ApplyResources(this.userButtonExportDatabase, "userButtonExportDatabase");
            this.userButtonExportDatabase.Name = "userButtonExportDatabase";
            this.userButtonExportDatabase.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // userButtonTraces
            // 
            this.userButtonTraces.BackColor = System.Drawing.Color.Transparent;
            this.userButtonTraces.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Archives;
            resources.ApplyResources(this.userButtonTraces, "userButtonTraces");
            this.userButtonTraces.Name = "userButtonTraces";
            this.userButtonTraces.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // userButtonInspectionTest
            // 
            this.userButtonInspectionTest.BackColor = System.Drawing.Color.Transparent;
            this.userButtonInspectionTest.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Calibrate;
            resources.ApplyResources(this.userButtonInspectionTest, "userButtonInspectionTest");
            this.userButtonInspectionTest.Name = "userButtonInspectionTest";
            this.userButtonInspectionTest.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // userButtonExit
            // 
            this.userButtonExit.BackColor = System.Drawing.Color.Transparent;
            this.userButtonExit.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Quit;
            resources.ApplyResources(this.userButtonExit, "userButtonExit");
            this.userButtonExit.Name = "userButtonExit";
            this.userButtonExit.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // informationBoxDetails
            // 
            this.informationBoxDetails.BackColor = System.Drawing.Color.Transparent;
            this.informationBoxDetails.ImageTextRelation = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ImageTextRelation.TopOfText;
            resources.ApplyResources(this.informationBoxDetails, "informationBoxDetails");
            this.informationBoxDetails.Name = "informationBoxDetails";
            this.informationBoxDetails.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MiddleBold;
            // 
            // userButtonTraceLevel
            // 
            this.userButtonTraceLevel.BackColor = System.Drawing.Color.Transparent;
            this.userButtonTraceLevel.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TraceLevel;
            resources.ApplyResources(this.userButtonTraceLevel, "userButtonTraceLevel");
            this.userButtonTraceLevel.Name = "userButtonTraceLevel";
            this.userButtonTraceLevel.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // userButtonClearAnalysisCounter
            // 
            this.userButtonClearAnalysisCounter.BackColor = System.Drawing.Color.Transparent;
            this.userButtonClearAnalysisCounter.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.OZTask;
            resources.ApplyResources(this.userButtonClearAnalysisCounter, "userButtonClearAnalysisCounter");
            this.userButtonClearAnalysisCounter.Name = "userButtonClearAnalysisCounter";
            this.userButtonClearAnalysisCounter.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Middle;
            // 
            // ServiceMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.userButtonClearAnalysisCounter);
            this.Controls.Add(this.userButtonTraceLevel);
            this.Controls.Add(this.informationBoxDetails);
            this.Controls.Add(this.userButtonExit);
            this.Controls.Add(this.userButtonInspectionTest);
            this.Controls.Add(this.userButtonTraces);
            this.Controls.Add(this.userButtonExportDatabase);
            this.Controls.Add(this.userButtonImportDatabase);
            this.Name = "ServiceMainView";
            this.Controls.SetChildIndex(this.userButtonImportDatabase, 0);
            this.Controls.SetChildIndex(this.userButtonExportDatabase, 0);
            this.Controls.SetChildIndex(this.userButtonTraces, 0);
            this.Controls.SetChildIndex(this.userButtonInspectionTest, 0);
            this.Controls.SetChildIndex(this.userButtonExit, 0);
            this.Controls.SetChildIndex(this.informationBoxDetails, 0);
            this.Controls.SetChildIndex(this.userButtonTraceLevel, 0);
            this.Controls.SetChildIndex(this.userButtonClearAnalysisCounter, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Construction

        public ServiceMainView(ILogger logger, ISoundsPlayer player)
            : base(logger, player) 
        {
            InitializeComponent();

            // The form resource places no control: the details box whole above the tiles, five a row; the box without margin, as
            // MaintenanceTasksEditorView's 630x60 description box, so that a longer text (the import folder, an export result) shows its two lines.
            informationBoxDetails.Bounds = new Rectangle(6, 45, 628, 70);
            informationBoxDetails.MarginThickness = 0;
            // Array order fixes each tile's place and must match the cells given in
            // DefineControlNavigation: the first five fill row 0, and the clear-counter and exit
            // tiles fill row 1.
            Control[] tiles = { userButtonExportDatabase, userButtonImportDatabase, userButtonTraceLevel, userButtonTraces, userButtonInspectionTest, userButtonClearAnalysisCounter, userButtonExit };
            for (int tile = 0; tile < tiles.Length; tile++)
            {
                // Tiles are 120x156 with a 6 px gap, on a 126 px column step and a 162 px row
                // step. Tile 4 lands at x 510 (right edge 630) and tile 6 at (132, 283). Row 0
                // starts at y 121, 6 px below the details box, which ends at 115.
                tiles[tile].Bounds = new Rectangle(6 + ((tile % 5) * 126), 121 + ((tile / 5) * 162), 120, 156);
            }

            // Arrow keys move only among the tiles; the details box is given no navigation cell.
            ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);
        }

        #endregion

        #region View overrides

        /// <summary>
        /// Define the navigation inside this view
        /// </summary>
        public override void DefineControlNavigation()
        {
            // Cells are given as (column, row), and each tile is paired with its own navigation
            // profile.
            DefineControlNavigation(0, 0, userButtonExportDatabase, Presenters.NavigationProfile.MainMenuServiceExportDatabase);
            DefineControlNavigation(1, 0, userButtonImportDatabase, Presenters.NavigationProfile.MainMenuServiceImportDatabase);
            DefineControlNavigation(2, 0, userButtonTraceLevel, Presenters.NavigationProfile.MainMenuServiceTraceLevel);
            DefineControlNavigation(3, 0, userButtonTraces, Presenters.NavigationProfile.MainMenuServiceTraceDownload);
            DefineControlNavigation(4, 0, userButtonInspectionTest, Presenters.NavigationProfile.MainMenuServiceInspectionTest);
            DefineControlNavigation(0, 1, userButtonClearAnalysisCounter, Presenters.NavigationProfile.MainMenuServiceClearAnalysisCounter);
            DefineControlNavigation(1, 1, userButtonExit, Presenters.NavigationProfile.MainMenuServiceExit);
        }

        #endregion

        #region View interface
        /// <summary>
        /// Define the information message
        /// </summary>
        public string ActionDetails
        {
            // Each set replaces the previous message; nothing else in this view writes to the box.
            set { informationBoxDetails.Text = value; }
        }

        /// <summary>
        /// Launches the inspection test
        /// </summary>
        /// <remarks>The inspection test application must be in the same directory than the current.</remarks>
        public void LaunchInspectionTest()
        {
            // The program is found by a fixed file name in the folder returned by
            // PathHelper.GetApplicationPath, and this view's Logger is passed to the launcher.
            ApplicationLaunchHelper.LaunchApplication(Logger, Path.Combine(PathHelper.GetApplicationPath(), "EmbeddedFinalTest.exe"));
        }
        #endregion
    }
}
