/*
 * Builds the settings menu screen: thirteen image tiles laid out by the form resources. The
 * constructor creates the tiles and installs a tiles-only arrow-key manager.
 * DefineControlNavigation then places every tile on a three-line grid (five, three and five
 * tiles), each tile paired with a NavigationProfile value. The Legacy Settings tile is the only
 * one whose enabled and visible state is open to callers, through two pass-through properties.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Settings View
    /// </summary>
    public class SettingsView : View, ISettingsView
    {
        /// <summary>
        /// Specific component initialization
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each tile gets its image, font and resource-driven layout in InitializeComponent and is
        /// placed on the grid in DefineControlNavigation.
        /// </summary>
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileDateTime;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileBrightness;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileRestoreDefaults;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileAutoShutoff;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSounds;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileLanguage;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileSecurity;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileOperatorList;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileDataIO;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileInfo;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileApplications;
        /// <summary>
        /// The only tile whose Enabled and Visible state can be changed from outside this class.
        /// </summary>
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileLegacySettings;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton tileOptions;

        /// <summary>
        /// Initializes a new instance of <see cref="SettingsView"/>.
        /// </summary>
        /// <param name="logger">The global logger</param>
        /// <param name="player">The sound play service</param>
        public SettingsView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            // The tile fields stay null until this runs, so DefineControlNavigation must not use
            // them before construction finishes.
            InitializeComponent();

            // The tiles-only manager moves focus among the tiles placed on the grid below.
            ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);
        }

        /// <summary>
        /// Abstract method for concrete View to inherit
        /// </summary>
        public override void DefineControlNavigation()
        {
            // 1st line
            DefineControlNavigation(0, 0, tileApplications, Presenters.NavigationProfile.Applications);
            // Arguments are column, line, the tile, and the NavigationProfile paired with that
            // tile.
            DefineControlNavigation(1, 0, tileOperatorList, Presenters.NavigationProfile.SystemOperator);
            DefineControlNavigation(2, 0, tileDateTime, Presenters.NavigationProfile.SystemDateTime);
            DefineControlNavigation(3, 0, tileBrightness, Presenters.NavigationProfile.SystemBrightness);
            DefineControlNavigation(4, 0, tileSounds, Presenters.NavigationProfile.SystemSounds);

            // 2nd line
            DefineControlNavigation(0, 1, tileLanguage, Presenters.NavigationProfile.SystemLanguage);
            // The second line holds only three tiles, in columns 0 to 2, so columns 3 and 4 have
            // no entry on this line.
            DefineControlNavigation(1, 1, tileDataIO, Presenters.NavigationProfile.SystemDataIo);
            // The Legacy Settings tile keeps this grid cell whatever LegacySettingsEnabled or
            // LegacySettingsVisible are set to.
            DefineControlNavigation(2, 1, tileLegacySettings, Presenters.NavigationProfile.LegacySettings);

            // 3rd line
            DefineControlNavigation(0, 2, tileInfo, Presenters.NavigationProfile.Info);
            // The third line fills all five columns again, like the first.
            DefineControlNavigation(1, 2, tileRestoreDefaults, Presenters.NavigationProfile.SystemRestoreDefaults);
            DefineControlNavigation(2, 2, tileOptions, Presenters.NavigationProfile.SystemOptions);
            DefineControlNavigation(3, 2, tileAutoShutoff, Presenters.NavigationProfile.SystemAutoShutoff);
            DefineControlNavigation(4, 2, tileSecurity, Presenters.NavigationProfile.SystemSecurity);
        }

        /// <summary>
        /// Enable or disable the DataIO Legacy settings tile
        /// </summary>
        public bool LegacySettingsEnabled
        {
            get
            {
                // There is no backing field: the value comes straight from the control, so it
                // always matches what the tile shows.
                return tileLegacySettings.Enabled;
            }
            set
            {
                // Only the tile's enabled state changes; its grid entry and NavigationProfile stay
                // as defined.
                this.tileLegacySettings.Enabled = value;
            }
        }

        /// <summary>
        /// Set the DataIO Legacy settings tile visible or not
        /// </summary>
        public bool LegacySettingsVisible
        {
            get
            {
                // Like LegacySettingsEnabled, this reads the control directly, with no stored
                // copy.
                return tileLegacySettings.Visible;
            }
            set
            {
                this.tileLegacySettings.Visible = value;
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, and only when the
            // container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed on both the explicit and the finalizer path.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsView));
            this.tileDateTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileBrightness = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileRestoreDefaults = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileAutoShutoff = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSounds = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileLanguage = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSecurity = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileOperatorList = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileDataIO = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileInfo = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileApplications = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileLegacySettings = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileOptions = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.SuspendLayout();
            // 
            // tileDateTime
            // 
            this.tileDateTime.BackColor = System.Drawing.Color.Transparent;
            this.tileDateTime.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_DateTime;
            resources.ApplyResources(this.tileDateTime, "tileDateTime");
            this.tileDateTime.Name = "tileDateTime";
            this.tileDateTime.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileDateTime.TextImageSpacing = ((int)(1));
            // 
            // tileBrightness
            // 
            this.tileBrightness.BackColor = System.Drawing.Color.Transparent;
            this.tileBrightness.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Brightness;
            resources.ApplyResources(this.tileBrightness, "tileBrightness");
            this.tileBrightness.Name = "tileBrightness";
            this.tileBrightness.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileBrightness.TextImageSpacing = ((int)(1));
            // 
            // tileRestoreDefaults
            // 
            this.tileRestoreDefaults.BackColor = System.Drawing.Color.Transparent;
            this.tileRestoreDefaults.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_RestoreDefaults;
            resources.ApplyResources(this.tileRestoreDefaults, "tileRestoreDefaults");
            this.tileRestoreDefaults.Name = "tileRestoreDefaults";
            this.tileRestoreDefaults.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileRestoreDefaults.TextImageSpacing = ((int)(1));
            // 
            // tileAutoShutoff
            // 
            this.tileAutoShutoff.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tileAutoShutoff, "tileAutoShutoff");
            this.tileAutoShutoff.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_AutoShutoff;
            this.tileAutoShutoff.Name = "tileAutoShutoff";
            this.tileAutoShutoff.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileAutoShutoff.TextImageSpacing = ((int)(1));
            // 
            // tileSounds
            // 
            this.tileSounds.BackColor = System.Drawing.Color.Transparent;
            this.tileSounds.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Sound;
            resources.ApplyResources(this.tileSounds, "tileSounds");
            this.tileSounds.Name = "tileSounds";
            this.tileSounds.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileSounds.TextImageSpacing = ((int)(1));
            // 
            // tileLanguage
            // 
            this.tileLanguage.BackColor = System.Drawing.Color.Transparent;
            this.tileLanguage.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Language;
            resources.ApplyResources(this.tileLanguage, "tileLanguage");
            this.tileLanguage.Name = "tileLanguage";
            this.tileLanguage.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileLanguage.TextImageSpacing = ((int)(1));
            // 
            // tileSecurity
            // 
            this.tileSecurity.BackColor = System.Drawing.Color.Transparent;
            this.tileSecurity.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Security;
            resources.ApplyResources(this.tileSecurity, "tileSecurity");
            this.tileSecurity.Name = "tileSecurity";
            this.tileSecurity.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileSecurity.TextImageSpacing = ((int)(1));
            // 
            // tileOperatorList
            // 
            this.tileOperatorList.BackColor = System.Drawing.Color.Transparent;
            this.tileOperatorList.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_OperatorList;
            resources.ApplyResources(this.tileOperatorList, "tileOperatorList");
            this.tileOperatorList.Name = "tileOperatorList";
            this.tileOperatorList.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileOperatorList.TextImageSpacing = ((int)(1));
            // 
            // tileDataIO
            // 
            this.tileDataIO.BackColor = System.Drawing.Color.Transparent;
            this.tileDataIO.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_DataIO;
            resources.ApplyResources(this.tileDataIO, "tileDataIO");
            this.tileDataIO.Name = "tileDataIO";
            this.tileDataIO.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileDataIO.TextImageSpacing = ((int)(1));
            // 
            // tileInfo
            // 
            this.tileInfo.BackColor = System.Drawing.Color.Transparent;
            this.tileInfo.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Info;
            resources.ApplyResources(this.tileInfo, "tileInfo");
            this.tileInfo.Name = "tileInfo";
            this.tileInfo.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileInfo.TextImageSpacing = ((int)(1));
            // 
            // tileApplications
            // 
            this.tileApplications.BackColor = System.Drawing.Color.Transparent;
            this.tileApplications.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Applications;
            resources.ApplyResources(this.tileApplications, "tileApplications");
            this.tileApplications.Name = "tileApplications";
            this.tileApplications.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileApplications.TextImageSpacing = ((int)(1));
            // 
            // tileLegacySettings
            // 
            this.tileLegacySettings.BackColor = System.Drawing.Color.Transparent;
            this.tileLegacySettings.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_LegacySettings;
            resources.ApplyResources(this.tileLegacySettings, "tileLegacySettings");
            this.tileLegacySettings.Name = "tileLegacySettings";
            this.tileLegacySettings.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            this.tileLegacySettings.TextImageSpacing = ((int)(1));
            // 
            // tileOptions
            // 
            this.tileOptions.BackColor = System.Drawing.Color.Transparent;
            this.tileOptions.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.Tile_Options;
            resources.ApplyResources(this.tileOptions, "tileOptions");
            this.tileOptions.Name = "tileOptions";
            this.tileOptions.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontB;
            // 
            // SettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tileOptions);
            this.Controls.Add(this.tileLegacySettings);
            this.Controls.Add(this.tileApplications);
            this.Controls.Add(this.tileInfo);
            this.Controls.Add(this.tileLanguage);
            this.Controls.Add(this.tileSecurity);
            this.Controls.Add(this.tileOperatorList);
            this.Controls.Add(this.tileDataIO);
            this.Controls.Add(this.tileSounds);
            this.Controls.Add(this.tileAutoShutoff);
            this.Controls.Add(this.tileRestoreDefaults);
            this.Controls.Add(this.tileBrightness);
            this.Controls.Add(this.tileDateTime);
            this.Name = "SettingsView";
            this.Controls.SetChildIndex(this.tileDateTime, 0);
            this.Controls.SetChildIndex(this.tileBrightness, 0);
            this.Controls.SetChildIndex(this.tileRestoreDefaults, 0);
            this.Controls.SetChildIndex(this.tileAutoShutoff, 0);
            this.Controls.SetChildIndex(this.tileSounds, 0);
            this.Controls.SetChildIndex(this.tileDataIO, 0);
            this.Controls.SetChildIndex(this.tileOperatorList, 0);
            this.Controls.SetChildIndex(this.tileSecurity, 0);
            this.Controls.SetChildIndex(this.tileLanguage, 0);
            this.Controls.SetChildIndex(this.tileInfo, 0);
            this.Controls.SetChildIndex(this.tileApplications, 0);
            this.Controls.SetChildIndex(this.tileLegacySettings, 0);
            this.Controls.SetChildIndex(this.tileOptions, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
