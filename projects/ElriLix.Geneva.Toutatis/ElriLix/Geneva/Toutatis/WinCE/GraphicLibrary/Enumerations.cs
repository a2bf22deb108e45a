/*
 * Defines the enumerations shared across the screens. Most of them rely on implicit numbering, so
 * inserting a member renumbers every member after it. Some values are chosen so that they combine.
 * CellTextAlignment adds a vertical part (4 for bottom, 8 for top) to a horizontal part (0 for
 * centre, 1 for right, 2 for left), so TopLeft is 8 + 2 = 10, and its middle row uses the same
 * numbers as ToutatisTextAlignment. In AutoSizeColumns, AllCells 6 equals 2 | 4 and DisplayedCells
 * 10 equals 8 | 2.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Defines the list of images that can be used in the Toutatis HMI.
    /// </summary>
    public enum ToutatisImage
    {
        /// <summary>
        /// No image specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Gear with a screen behind.
        /// </summary>
        ApplicationSettings,

        /// <summary>
        /// Small Gear with a screen behind.
        /// </summary>
        ApplicationSettingsSmall,

        /// <summary>
        /// Beaker with a balance.
        /// </summary>
        BeakerMeasure,
        
        /// <summary>
        /// Blue beaker.
        /// </summary>
        BeakerBlue,

        /// <summary>
        /// Small blue beaker.
        /// </summary>
        BeakerBlueSmall,
        
        /// <summary>
        /// Brown beaker.
        /// </summary>
        BeakerBrown,

        /// <summary>
        /// Gray beaker.
        /// </summary>
        BeakerGray,

        /// <summary>
        /// Green beaker.
        /// </summary>
        BeakerGreen,

        /// <summary>
        /// Orange beaker.
        /// </summary>
        BeakerOrange,

        /// <summary>
        /// Check mark icon.
        /// </summary>
        CheckMark,

        /// <summary>
        /// Electrode and gear.
        /// </summary>
        CalibrateElectrode,

        /// <summary>
        /// Titrant and gear.
        /// </summary>
        CalibrateTitrant,

        /// <summary>
        /// Electrode.
        /// </summary>
        Electrode,

        /// <summary>
        /// Small electrode.
        /// </summary>
        ElectrodeSmall,
      
        /// <summary>
        /// Gear with a lock.
        /// </summary>
        FactorySettings,

        /// <summary>
        /// Information icon on the screen.
        /// </summary>
        Information,
        
        /// <summary>
        /// Small information icon on the screen.
        /// </summary>
        InformationSmall,

        /// <summary>
        /// Gear with an operator.
        /// </summary>
        Operator,

        /// <summary>
        /// Gear with a blank.
        /// </summary>
        Options,
        
        /// <summary>
        /// Small blank icon.
        /// </summary>
        BlankSmall,

        /// <summary>
        /// Small QC icon.
        /// </summary>
        QCSmall,

        /// <summary>
        /// DataLog and the members after it have no explicit value. Counting on from None at 0
        /// gives DataLog the value 22, and inserting or removing any earlier member shifts it.
        /// </summary>
        DataLog,

        /// <summary>
        /// Maintenance follows DataLog and has the value 23.
        /// </summary>
        Maintenance,

        /// <summary>
        /// MaintenanceSchedule has the value 24.
        /// </summary>
        MaintenanceSchedule,

        /// <summary>
        /// MaintenanceSummary has the value 25.
        /// </summary>
        MaintenanceSummary,

        /// <summary>
        /// Legacy has the value 26, and Calendar after it continues at 27.
        /// </summary>
        Legacy,

        /// <summary>
        /// Calendar icon.
        /// </summary>
        Calendar,

        /// <summary>
        /// Sun icon.
        /// </summary>
        Brightness,

        /// <summary>
        /// Speaker icon.
        /// </summary>
        Sound,

        /// <summary>
        /// Globe icon.
        /// </summary>
        Language,

        /// <summary>
        /// Different arrows circle icon.
        /// </summary>
        AutoShutoff,

        /// <summary>
        /// Gold lock.
        /// </summary>
        LockClosed,
        
        /// <summary>
        /// Two beakers, a full, and an empty one.
        /// </summary>
        DataIO,

        /// <summary>
        /// Arrow over a microchip going on the hard drive icon.
        /// </summary>
        UpdateSoftware,

        /// <summary>
        /// Reverse arrow icon.
        /// </summary>
        RestoreDefault,

        /// <summary>
        /// Syringe icon.
        /// </summary>
        SyringeActivation,

        /// <summary>
        /// Syringe icon with a scale on it.
        /// </summary>
        SyringeVolumetricTest,

        /// <summary>
        /// Syringe icon with a wrench in it.
        /// </summary>
        SyringeReplace,

        /// <summary>
        /// Small syringe icon with a scale on it.
        /// </summary>
        SyringeMaintenanceSmall,

        /// <summary>
        /// Titrant icon.
        /// </summary>
        Titrant,

        /// <summary>
        /// Small titrant icon.
        /// </summary>
        TitrantSmall,

        /// <summary>
        /// Titrant icon with a wrench in it.
        /// </summary>
        TitrantReplacement,

        /// <summary>
        /// Stirrer icon.
        /// </summary>
        StirringActivation,

        /// <summary>
        /// Arrow going to a trash icon.
        /// </summary>
        Purge,

        /// <summary>
        /// Pump icon.
        /// </summary>
        PumpActivation,

        /// <summary>
        /// Pump icon with a wrench in it.
        /// </summary>
        PumpCassetteReplace,

        /// <summary>
        /// Small pump icon with a scale in it.
        /// </summary>
        PumpMaintenanceSmall,

        /// <summary>
        /// Sprocket.
        /// </summary>
        Settings,

        /// <summary>
        /// Upward arrow.
        /// </summary>
        Calibrate,

        /// <summary>
        /// Icon that represents flask maintenance.
        /// </summary>
        BottleMaintenanceSmall,

        /// <summary>
        /// Gold export disk.
        /// </summary>
        ServiceDatabaseImport,

        /// <summary>
        /// Gold import disk.
        /// </summary>
        ServiceDatabaseExport,

        /// <summary>
        /// Set of books.
        /// </summary>
        ServiceTraces,

        /// <summary>
        /// 3 books, one highlighted.
        /// </summary>
        ServiceTracesLevel,

        /// <summary>
        /// A Computer on an operator icon.
        /// </summary>
        ServiceInspectionTest,

        /// <summary>
        /// Exit icon.
        /// </summary>
        ServiceExit,

        /// <summary>
        /// Syringe icon with a +1 inside.
        /// </summary>
        ServiceClearCounter,
        
        /// <summary>
        /// Syringe icon with a measuring tape in it.
        /// </summary>
        SyringeVerification,

        // Images named by the views; each shows the library image "Images.Buttons.<name>".
        Archives,
        Balance,
        Buffer,
        ChemicalAdditives,
        Database,
        Document,
        DynamicProperty,
        ElectrodeCleanning,
        Export,
        FactoryService,
        Iconcategorie64x64,
        Iconclassepeople64x64,
        Iconinformation64x64,
        IconstartV,
        Import,
        InputLevel,
        Key,
        List,
        LiveMeasurement,
        MaintenanceProgress,
        MaterialOff,
        Measure,
        MeasurePhysical,
        NoImage,
        OZTask,
        OperatorOff,
        PumpReplace,
        PumpRiseInButton,
        PumpRiseOutButton,
        Question,
        Quit,
        ReagentReplace,
        RightArrow,
        Sequence,
        SoftwareActive,
        Speed,
        Start,
        StiringActivation,
        SyringeManagement,
        SyringeTest,
        TechnicianOff,
        Time,
        TraceLevel,
        Unknown,
        WaterOff,
        TILESBACKGROUND1,
        TILESBACKGROUND2,
        TILESBACKGROUND3,
        TILESBACKGROUND4,
        TILESBACKGROUND10,
        TILESBACKGROUND19,
        TILESBACKGROUND20,
        TILESBACKGROUND30,
        TILESBACKGROUND41,
        TILESBACKGROUND42,
        TILESBACKGROUND45,
        TILESBACKGROUND46,
        Tile_Applications,
        Tile_AutoShutoff,
        Tile_Brightness,
        Tile_DataIO,
        Tile_DateTime,
        Tile_Info,
        Tile_Language,
        Tile_LegacySettings,
        Tile_OperatorList,
        Tile_Options,
        Tile_RestoreDefaults,
        Tile_Security,
        Tile_Sound
    }

    /// <summary>
    /// Defines the list of menu images that can be used in the Toutatis HMI.
    /// </summary>
    public enum ToutatisMenuImage
    {
        /// <summary>
        /// No menu image specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Whirlpool surrounding a blue beaker with liquid inside.
        /// </summary>
        Calibrate,

        /// <summary>
        /// House icon.
        /// </summary>
        Home,

        /// <summary>
        /// Folder icon.
        /// </summary>
        Folder,

        /// <summary>
        /// Brown gear, and brown hammer.
        /// </summary>
        Maintenance,

        /// <summary>
        /// Orange beaker with liquid inside.
        /// </summary>
        Sample,

        /// <summary>
        /// Burgundy gear, and gold screen.
        /// </summary>
        Settings,

        /// <summary>
        /// Syringe with child label goes in it.
        /// </summary>
        SyringeResults,
    }

    /// <summary>
    /// Defines the list of icon that can be used in the Toutatis HMI..
    /// </summary>
    public enum ToutatisIconImage
    {
        /// <summary>
        /// No icon specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Printer icon.
        /// </summary>
        Printer,

        /// <summary>
        /// Printer icon with an error.
        /// </summary>
        PrinterError,

        /// <summary>
        /// Printer icon with a watch.
        /// </summary>
        PrinterWait,

        /// <summary>
        /// Sensor one icon.
        /// </summary>
        Sensor1,

        /// <summary>
        /// Sensor one icon with a watch.
        /// </summary>
        Sensor1Wait,

        /// <summary>
        /// Sensor one icon with a warning.
        /// </summary>
        Sensor1Warning,

        /// <summary>
        /// Sensor two icon.
        /// </summary>
        Sensor2,

        /// <summary>
        /// Sensor two icon with a watch.
        /// </summary>
        Sensor2Wait,

        /// <summary>
        /// Sensor two icon with a warning.
        /// </summary>
        Sensor2Warning,
        
        /// <summary>
        /// USB key icon.
        /// </summary>
        USB,

        /// <summary>
        /// Database full icon.
        /// </summary>
        DatabaseFull,

        /// <summary>
        /// Lock icon.
        /// </summary>
        Lock
    }

    /// <summary>
    /// Defines the buttons image position for the chart footer.
    /// </summary>
    public enum FooterButtonType
    {
        /// <summary>
        /// Left image.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Right image.
        /// </summary>
        Right
    }
    
    /// <summary>
    /// Defines the arrow showed with the chart footer buttons.
    /// </summary>
    public enum FooterArrow
    {
        /// <summary>
        /// No arrow.
        /// </summary>
        NoArrow = 0,

        /// <summary>
        /// Horizontal arrow.
        /// </summary>
        HorizontalArrow,

        /// <summary>
        /// Vertical arrow.
        /// </summary>
        VerticalArrow,

        /// <summary>
        /// Horizontal and vertical arrow.
        /// </summary>
        BothArrows,
    }

    /// <summary>
    /// Defines the chart type of the control.
    /// </summary>
    public enum ChartType
    {
        /// <summary>
        /// Line Chart.
        /// </summary>
        Line,

        /// <summary>
        /// Markers line chart.
        /// </summary>
        /// <remarks>Each marker is represented by a vertical serie of one point.</remarks>
        MarkersLine,

        /// <summary>
        /// Control card chart.
        /// </summary>
        ControlCard,

        // Points only, no line between them.
        Point
    }
  
    /// <summary>
    /// Defines the list of Font used by the control.
    /// </summary>
    public enum ToutatisFont
    {
        /// <summary>
        /// Small font.
        /// </summary>
        Small,

        /// <summary>
        /// Medium font.
        /// </summary>
        Medium,

        /// <summary>
        /// Large font.
        /// </summary>
        Large,

        /// <summary>
        /// Small bold font.
        /// </summary>
        SmallBold,

        /// <summary>
        /// Medium Bold font.
        /// </summary>
        MediumBold,

        /// <summary>
        /// Large Bold font.
        /// </summary>
        LargeBold,

        // Fonts named by the views; FontConfiguration gives each its face, size and style.
        Tiny,
        TinyRegularError,
        VerySmall,
        SmallRegular,
        SmallBoldBlack,
        SmallNormalBlack,
        MonospaceSmall,
        MonospaceStandard,
        Regular,
        Normal,
        Bold,
        Bold9,
        ItalicRegular,
        ItalicBold,
        GENERIC_TEXT,
        GENERIC_TEXT_BOLD,
        List,
        FontA,
        FontB,
        FontC,
        FontE,
        Middle,
        Midsize,
        NormalRegular,
        MediumNormalBlack,
        MiddleBold,
        BoldMedium,
        NormalBold,
        MediumBoldBlack,
        EDITBOX_VALIDATED,
        BoldLarge,
        Header18,
        Title,
        CONDENSED_20_BLACK,
        Big,
        BigBold,
        ExtraLarge,
        MontserratRegular10,
        MontserratRegular12,
        MontserratRegular14,
        MontserratBold10,
        MontserratBold12,
        MontserratBold14
    }
    
    /// <summary>
    /// Defines the alignment in the Toutatis HMI.
    /// </summary>
    public enum ToutatisTextAlignment
    {
        /// <summary>
        /// Text aligned to the left.
        /// </summary>
        Left = 2,

        /// <summary>
        /// Text aligned to the right.
        /// </summary>
        Right = 1,

        /// <summary>
        /// Text aligned to the center.
        /// </summary>
        Center = 0,

        // Other names of the same alignments (Far is the right side).
        MiddleCenter = Center,
        MIDDLE_CENTER = Center,
        MiddleLeft = Left,
        Far = Right
    }
    
    /// <summary>
    /// Defines the alignment in the operator element.
    /// </summary>
    public enum CellTextAlignment
    {
        #region Center
        /// <summary>
        /// Text aligned to the center.
        /// </summary>
        MiddleCenter = 0,

        /// <summary>
        /// Text aligned to the right.
        /// </summary>
        MiddleRight = 1,

        /// <summary>
        /// Text aligned to the left.
        /// </summary>
        MiddleLeft = 2,
        #endregion

        #region Bottom
        /// <summary>
        /// Text aligned to the bottom center.
        /// </summary>
        BottomCenter = 4,

        /// <summary>
        /// Text aligned to the bottom right.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Text aligned to the bottom left.
        /// </summary>
        BottomLeft = 6,
        #endregion

        #region Top
        /// <summary>
        /// Text aligned to the top center.
        /// </summary>
        TopCenter = 8,

        /// <summary>
        /// Text aligned to the top right.
        /// </summary>
        TopRight = 9,

        /// <summary>
        /// Text aligned to the top left.
        /// </summary>
        TopLeft = 10
        #endregion
    }
    
    /// <summary>
    /// Defines the alignment for the text and image in the Toutatis HMI
    /// </summary>
    public enum ImageTextRelation
    {
        /// <summary>
        /// The image and text are overlayed.
        /// </summary>
        Overlay,

        /// <summary>
        /// The image is before the text.
        /// </summary>
        ImageBeforeText,

        /// <summary>
        /// The text is before the image.
        /// </summary>
        TextBeforeImage,

        /// <summary>
        /// The image is above the text.
        /// </summary>
        ImageAboveText,

        /// <summary>
        /// The text is above the image.
        /// </summary>
        TextAboveImage,

        // Other names of the same relations.
        TopOfText = ImageAboveText,
        ImageOnLineFirstChar = ImageBeforeText,
        ImageNearText = ImageBeforeText
    }

    /// <summary>
    /// Defines the different status that a button can show.
    /// </summary>
    public enum ResultStatus
    {
        /// <summary>
        /// Ok status.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// Warning status.
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Error status.
        /// </summary>
        Error = 2,

        /// <summary>
        /// Contains a status that triggers an action when touched.
        /// If the status is Warning or Error, and the action status triggers an ActionStatusTouched event.
        /// If the status is Ok and the action status triggers an OkButtonTouched event.
        /// </summary>
        Action = 3,

        // Statuses without a colour of their own: the result keeps the default colours.
        NoResult = 4,
        InRangeMeasure = 5,
        Invisible = 6,
        Part3Alert = 7,
        InProgress = 8
    }

    /// <summary>
    /// Defines the different status of the information button.
    /// </summary>
    public enum InformationStatus
    {
        /// <summary>
        /// Normal status, does nothing.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Ok status, triggers an ok status.
        /// </summary>
        Ok = 1,

        /// <summary>
        /// Warning status, triggers an warning status.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Error status, triggers an error status.
        /// </summary>
        Error = 3
    }

    /// <summary>
    /// Defines the different modes of the spin button ( allow to filter input characters ).
    /// </summary>
    public enum SpinButtonMode
    {
        /// <summary>
        /// Initializes to Numerical mode
        /// </summary>
        Numerical,

        /// <summary>
        /// Initializes to all Uppercase mode
        /// </summary>
        UppercaseOnly,

        /// <summary>
        /// Initializes to all Lowercase mode
        /// </summary>
        LowercaseOnly,

        /// <summary>
        /// Initializes to Upper+Lowercase mode
        /// </summary>
        BothCases,

        ///<summary>
        ///Initializes to alphanumeric mode
        /// </summary>
        Alphanumeric,

        // Other names of the same modes.
        Integer = Numerical,
        Decimal = Numerical,
        UpperCase = UppercaseOnly,
        UpperCaseEtenso = UppercaseOnly,
        Alphanumerical = Alphanumeric,
        ASCII128 = Alphanumeric
    }

    /// <summary>
    /// Defines the different modes of column AutoSize
    /// </summary>
    public enum AutoSizeColumns
    {
        /// <summary>
        /// Do not automatically adjust columns
        /// </summary>
        None = 1,

        /// <summary>
        /// Adjust the width of columns based on the cells in the row header
        /// </summary>
        ColumnHeader = 2,

        /// <summary>
        /// Adjust the width of all columns in the table except the column headers
        /// </summary>
        AllCellsExceptHeader = 4,

        /// <summary>
        /// Adjust the width of all columns in the table
        /// </summary>
        AllCells = 6,

        /// <summary>
        /// Adjust the width of all columns in the table
        /// </summary>
        DisplayedCellsExceptHeader = 8,

        /// <summary>
        /// Adjust the width of all columns in the table
        /// </summary>
        DisplayedCells = 10,
        
        /// <summary>
        /// Fill all the width of the control.
        /// </summary>
        Fill = 16,

        // Other names of the same modes.
        Header = ColumnHeader,
        Data = AllCellsExceptHeader,
        All = AllCells,
        Both = AllCells
    }

    /// <summary>
    /// Defines the different modes of rows AutoSize
    /// </summary>
    public enum AutoSizeRows
    {
        /// <summary>
        /// Do not automatically adjust rows.
        /// </summary>
        None = 1,

        /// <summary>
        /// Adjust the width of rows based on the cells in column header.
        /// </summary>
        HeaderRow = 2,

        /// <summary>
        /// Adjust the height of all rows in the control except the rows headers.
        /// </summary>
        AllCellsExceptHeaderRow = 4,

        /// <summary>
        /// Adjust the height of all rows in the control.
        /// </summary>
        AllCells = 6,

        /// <summary>
        /// Displayed.
        /// </summary>
        DisplayedCellsExceptHeaderRow = 8,

        /// <summary>
        /// Displayed.
        /// </summary>
        DisplayedCells = 10,

        // Other names of the same modes.
        Default = None,
        HeaderAndAllCells = AllCells
    }

    /// <summary>
    /// Defines if the cell is a value or a string.
    /// </summary>
    public enum CellType
    {
        /// <summary>
        /// The cell contains a string value.
        /// </summary>
        StringCell = 0,
        
        /// <summary>
        /// The cell contains a double value.
        /// </summary>
        DoubleCell
    }
    
    /// <summary>
    /// Only Add is numbered explicitly. The rest follow in declaration order, and
    /// default(CollectionUpdateType) is Add.
    /// </summary>
    public enum CollectionUpdateType
    {
        /// <summary>
        /// Add is 0.
        /// </summary>
        Add = 0,

        /// <summary>
        /// Clear is 1.
        /// </summary>
        Clear,

        /// <summary>
        /// Insert is 2.
        /// </summary>
        Insert,

        /// <summary>
        /// RemoveAt is 3.
        /// </summary>
        RemoveAt,

        /// <summary>
        /// Remove is 4.
        /// </summary>
        Remove,

        /// <summary>
        /// Update is 5, the last value.
        /// </summary>
        Update
    }

    /// <summary>
    /// Unlike the other enums here, None is the last member and not 0. An unassigned field of this
    /// type therefore holds Left, not None.
    /// </summary>
    public enum ActionInProgressType
    {
        /// <summary>
        /// Left is 0, which makes it the default value.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Top is 1.
        /// </summary>
        Top,

        /// <summary>
        /// Right is 2.
        /// </summary>
        Right,

        /// <summary>
        /// Bottom is 3.
        /// </summary>
        Bottom,

        /// <summary>
        /// None is 4, so a check for "no value" must compare against None explicitly rather than
        /// against 0.
        /// </summary>
        None
    }
}
