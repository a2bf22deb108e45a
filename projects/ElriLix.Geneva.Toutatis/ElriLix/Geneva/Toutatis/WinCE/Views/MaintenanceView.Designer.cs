using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class MaintenanceView : View, IMaintenanceView
    {
        #region Variable declarations
        private System.ComponentModel.IContainer components;

        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSyringeActivation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSyringeVolumetricTest;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tilePumpActivation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileLiveMeasurement;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tilePumpCassetteReplace;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileMaintenanceSummary;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileMaintenanceSchedule;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSyringeManagement;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileFactoryService;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileReagentReplacement;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileStirringActivation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tilePtPtElectrode;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileBalanceManagement;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSyringeVerification;

        #endregion

        #region Components Designer generated code

        #region protected methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        #region Methods

        /// <summary> 
        /// Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceView));
            this.tileSyringeActivation = new UserButton();
            this.tileSyringeVolumetricTest = new UserButton();
            this.tilePumpActivation = new UserButton();
            this.tileLiveMeasurement = new UserButton();
            this.tilePumpCassetteReplace = new UserButton();
            this.tileMaintenanceSummary = new UserButton();
            this.tileMaintenanceSchedule = new UserButton();
            this.tileSyringeManagement = new UserButton();
            this.tileFactoryService = new UserButton();
            this.tileReagentReplacement = new UserButton();
            this.tileStirringActivation = new UserButton();
            this.tilePtPtElectrode = new UserButton();
            this.tileBalanceManagement = new UserButton();
            this.tileSyringeVerification = new UserButton();
            this.SuspendLayout();
            // 
            // tileSyringeActivation
            // 
            this.tileSyringeActivation.BackColor = System.Drawing.Color.Transparent;
            this.tileSyringeActivation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.SyringeActivation;
            resources.ApplyResources(this.tileSyringeActivation, "tileSyringeActivation");
            this.tileSyringeActivation.Name = "tileSyringeActivation";
            this.tileSyringeActivation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileSyringeActivation.TextImageSpacing = 1;
            // 
            // tileSyringeVolumetricTest
            // 
            this.tileSyringeVolumetricTest.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tileSyringeVolumetricTest, "tileSyringeVolumetricTest");
            this.tileSyringeVolumetricTest.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.SyringeTest;
            this.tileSyringeVolumetricTest.Name = "tileSyringeVolumetricTest";
            this.tileSyringeVolumetricTest.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileSyringeVolumetricTest.TextImageSpacing = 1;
            // 
            // tilePumpActivation
            // 
            this.tilePumpActivation.BackColor = System.Drawing.Color.Transparent;
            this.tilePumpActivation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.PumpActivation;
            resources.ApplyResources(this.tilePumpActivation, "tilePumpActivation");
            this.tilePumpActivation.Name = "tilePumpActivation";
            this.tilePumpActivation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tilePumpActivation.TextImageSpacing = 1;
            // 
            // tileLiveMeasurement
            // 
            this.tileLiveMeasurement.BackColor = System.Drawing.Color.Transparent;
            this.tileLiveMeasurement.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.LiveMeasurement;
            resources.ApplyResources(this.tileLiveMeasurement, "tileLiveMeasurement");
            this.tileLiveMeasurement.Name = "tileLiveMeasurement";
            this.tileLiveMeasurement.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileLiveMeasurement.TextImageSpacing = 1;
            // 
            // tilePumpCassetteReplace
            // 
            this.tilePumpCassetteReplace.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tilePumpCassetteReplace, "tilePumpCassetteReplace");
            this.tilePumpCassetteReplace.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.PumpReplace;
            this.tilePumpCassetteReplace.Name = "tilePumpCassetteReplace";
            this.tilePumpCassetteReplace.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tilePumpCassetteReplace.TextImageSpacing = 1;
            // 
            // tileMaintenanceSummary
            // 
            this.tileMaintenanceSummary.BackColor = System.Drawing.Color.Transparent;
            this.tileMaintenanceSummary.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.MaintenanceSummary;
            resources.ApplyResources(this.tileMaintenanceSummary, "tileMaintenanceSummary");
            this.tileMaintenanceSummary.Name = "tileMaintenanceSummary";
            this.tileMaintenanceSummary.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileMaintenanceSummary.TextImageSpacing = 1;
            // 
            // tileMaintenanceSchedule
            // 
            this.tileMaintenanceSchedule.BackColor = System.Drawing.Color.Transparent;
            this.tileMaintenanceSchedule.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.MaintenanceSchedule;
            resources.ApplyResources(this.tileMaintenanceSchedule, "tileMaintenanceSchedule");
            this.tileMaintenanceSchedule.Name = "tileMaintenanceSchedule";
            this.tileMaintenanceSchedule.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileMaintenanceSchedule.TextImageSpacing = 1;
            // 
            // tileSyringeManagement
            // 
            this.tileSyringeManagement.BackColor = System.Drawing.Color.Transparent;
            this.tileSyringeManagement.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.SyringeManagement;
            resources.ApplyResources(this.tileSyringeManagement, "tileSyringeManagement");
            this.tileSyringeManagement.Name = "tileSyringeManagement";
            this.tileSyringeManagement.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileSyringeManagement.TextImageSpacing = 1;
            // 
            // tileFactoryService
            // 
            this.tileFactoryService.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tileFactoryService, "tileFactoryService");
            this.tileFactoryService.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.FactoryService;
            this.tileFactoryService.Name = "tileFactoryService";
            this.tileFactoryService.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileFactoryService.TextImageSpacing = 1;
            // 
            // tileReagentReplacement
            // 
            this.tileReagentReplacement.BackColor = System.Drawing.Color.Transparent;
            this.tileReagentReplacement.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.ReagentReplace;
            resources.ApplyResources(this.tileReagentReplacement, "tileReagentReplacement");
            this.tileReagentReplacement.Name = "tileReagentReplacement";
            this.tileReagentReplacement.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileReagentReplacement.TextImageSpacing = 1;
            // 
            // tileStirringActivation
            // 
            this.tileStirringActivation.BackColor = System.Drawing.Color.Transparent;
            this.tileStirringActivation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.StiringActivation;
            resources.ApplyResources(this.tileStirringActivation, "tileStirringActivation");
            this.tileStirringActivation.Name = "tileStirringActivation";
            this.tileStirringActivation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileStirringActivation.TextImageSpacing = 1;
            // 
            // tilePtPtElectrode
            // 
            this.tilePtPtElectrode.BackColor = System.Drawing.Color.Transparent;
            this.tilePtPtElectrode.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.ElectrodeCleanning;
            resources.ApplyResources(this.tilePtPtElectrode, "tilePtPtElectrode");
            this.tilePtPtElectrode.Name = "tilePtPtElectrode";
            this.tilePtPtElectrode.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tilePtPtElectrode.TextImageSpacing = 1;
            // 
            // tileBalanceManagement
            // 
            this.tileBalanceManagement.BackColor = System.Drawing.Color.Transparent;
            this.tileBalanceManagement.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Balance;
            resources.ApplyResources(this.tileBalanceManagement, "tileBalanceManagement");
            this.tileBalanceManagement.Name = "tileBalanceManagement";
            this.tileBalanceManagement.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileBalanceManagement.TextImageSpacing = 1;
            // 
            // tileSyringeVerification
            // 
            this.tileSyringeVerification.BackColor = System.Drawing.Color.Transparent;
            this.tileSyringeVerification.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.SyringeVerification;
            resources.ApplyResources(this.tileSyringeVerification, "tileSyringeVerification");
            this.tileSyringeVerification.Name = "tileSyringeVerification";
            this.tileSyringeVerification.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.tileSyringeVerification.TextImageSpacing = 1;
            // 
            // $this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tileSyringeVerification);
            this.Controls.Add(this.tileBalanceManagement);
            this.Controls.Add(this.tilePtPtElectrode);
            this.Controls.Add(this.tileStirringActivation);
            this.Controls.Add(this.tileReagentReplacement);
            this.Controls.Add(this.tileFactoryService);
            this.Controls.Add(this.tileSyringeManagement);
            this.Controls.Add(this.tileMaintenanceSchedule);
            this.Controls.Add(this.tileMaintenanceSummary);
            this.Controls.Add(this.tilePumpCassetteReplace);
            this.Controls.Add(this.tileLiveMeasurement);
            this.Controls.Add(this.tilePumpActivation);
            this.Controls.Add(this.tileSyringeVolumetricTest);
            this.Controls.Add(this.tileSyringeActivation);
            this.Name = "MaintenanceView";
            this.Controls.SetChildIndex(this.tileSyringeActivation, 0);
            this.Controls.SetChildIndex(this.tileSyringeVolumetricTest, 0);
            this.Controls.SetChildIndex(this.tilePumpActivation, 0);
            this.Controls.SetChildIndex(this.tileLiveMeasurement, 0);
            this.Controls.SetChildIndex(this.tilePumpCassetteReplace, 0);
            this.Controls.SetChildIndex(this.tileMaintenanceSummary, 0);
            this.Controls.SetChildIndex(this.tileMaintenanceSchedule, 0);
            this.Controls.SetChildIndex(this.tileSyringeManagement, 0);
            this.Controls.SetChildIndex(this.tileFactoryService, 0);
            this.Controls.SetChildIndex(this.tileReagentReplacement, 0);
            this.Controls.SetChildIndex(this.tileStirringActivation, 0);
            this.Controls.SetChildIndex(this.tilePtPtElectrode, 0);
            this.Controls.SetChildIndex(this.tileBalanceManagement, 0);
            this.Controls.SetChildIndex(this.tileSyringeVerification, 0);
            this.ResumeLayout(false);
        }


        #endregion

        #region Constructor & destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceView"/> class.
        /// </summary>
        public MaintenanceView(ILogger logger, ElriLix.Geneva.Common.Services.ISoundsPlayer player)
            : base(logger, player)
        {
            this.InitializeComponent();
            this.ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);

        }
        #endregion

        #region Public Methods

        #endregion

        #region Public methods
        /// <summary>
        /// Define the control's navigation.
        /// </summary>
        public override void DefineControlNavigation()
        {
            this.DefineControlNavigation(0, 0, this.tileSyringeActivation, NavigationProfile.BuretteActivationMenu);
            this.DefineControlNavigation(1, 0, this.tilePumpActivation, NavigationProfile.PumpActivationMenu);
            this.DefineControlNavigation(2, 0, this.tileStirringActivation, NavigationProfile.StirringActivationMenu);
            this.DefineControlNavigation(3, 0, this.tileLiveMeasurement, NavigationProfile.LiveMeasurement);
            this.DefineControlNavigation(4, 0, this.tileSyringeVerification, NavigationProfile.SyringeVerification);

            this.DefineControlNavigation(0, 1, this.tileSyringeManagement, NavigationProfile.BuretteManagement);
            this.DefineControlNavigation(1, 1, this.tilePumpCassetteReplace, NavigationProfile.PumpManagement);
            this.DefineControlNavigation(2, 1, this.tileReagentReplacement, NavigationProfile.ReagentReplacement);
            this.DefineControlNavigation(3, 1, this.tileBalanceManagement, NavigationProfile.Balance);

            this.DefineControlNavigation(0, 2, this.tileMaintenanceSchedule, NavigationProfile.MaintenanceSchedule);
            this.DefineControlNavigation(1, 2, this.tileMaintenanceSummary, NavigationProfile.MaintenanceSummary);
            this.DefineControlNavigation(2, 2, this.tilePtPtElectrode, NavigationProfile.PtPtElectrode);
            this.DefineControlNavigation(3, 2, this.tileSyringeVolumetricTest, NavigationProfile.BuretteTest);
            this.DefineControlNavigation(4, 2, this.tileFactoryService, NavigationProfile.LiveMeasurement);
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Sets whether the Pump Activation items are enabled.
        /// </summary>
        /// <param name="isEnable"><c>true</c> to enable the items; otherwise <c>false</c>.</param>
        public void SetPumpActivationControlItem(Boolean isEnable)
        {
            this.tilePumpActivation.Enabled = isEnable;
            this.tilePumpCassetteReplace.Enabled = isEnable;
        }

        /// <summary>
        /// Sets whether the Burette Activation items are enabled.
        /// </summary>
        /// <param name="isEnable"><c>true</c> to enable the items; otherwise <c>false</c>.</param>
        public void SetBuretteActivationControlItem(Boolean isEnable)
        {
            this.tileSyringeActivation.Enabled = isEnable;
            this.tileSyringeManagement.Enabled = isEnable;
            this.tileReagentReplacement.Enabled = isEnable;
            this.tileSyringeVolumetricTest.Enabled = isEnable;
        }

        /// <summary>
        /// Gets or sets whether the "Clean PtPt Electrodes" is visible.
        /// </summary>
        /// <value>The value.</value>
        public Boolean CleanPtPtElectrodeVisible
        {
            get
            {
                return this.tilePtPtElectrode.Visible;
            }
            set
            {
                this.tilePtPtElectrode.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the "Live Measurements" is visible.
        /// </summary>
        /// <value>The value.</value>
        public Boolean LiveMeasurementVisible
        {
            get { return this.tileLiveMeasurement.Visible; }
            set { this.tileLiveMeasurement.Visible = value; }
        }
       
        public void BalanceItemEnable(Boolean isEnabled)
        {
            this.tileBalanceManagement.Enabled = isEnabled;
        }

        /// <summary>
        /// Get or set the value; <c>true</c> if the Syringe Verification tile is visible; otherwise false
        /// </summary>
        public Boolean SyringeVerificationVisible
        {
            get
            {
                return this.tileSyringeVerification.Visible;
            }

            set
            {
                this.tileSyringeVerification.Visible = value;
            }
        }

        #endregion

        #region Events

        #endregion

        #endregion
        #endregion
    }
}
