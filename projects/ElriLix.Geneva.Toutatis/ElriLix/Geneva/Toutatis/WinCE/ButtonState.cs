/*
 * Lists every button identity a screen can report. Several names share one number, so a screen can
 * use its own term for the same button. Members in the first region carry an EnumLocalization
 * attribute with a resource key of the form ButtonState_Name. Those keys match the string
 * properties of the Resources class, whose namespace is imported here. An alias repeats its
 * target's key, so Back and LeftArrow resolve to the same text. Members outside that region carry
 * no attribute, so no resource key is attached to them here.
 */
namespace ElriLix.Geneva.Toutatis.WinCE
{
    using ElriLix.Geneva.WinCE.Tools;
    using ElriLix.Geneva.Toutatis.WinCE.Properties;

    /// <summary>
    /// None is 0, so it is also the default of any ButtonState field that is never assigned. Each
    /// member without an initializer takes the previous member's value plus one, and aliases count
    /// as that previous member. Inserting a member in the middle therefore renumbers everything
    /// after it.
    /// </summary>
    public enum ButtonState
    {
        /// <summary>
        ///   In the AOT there are 3 spaces available next to the menu
        ///   each (there are 4 in the AOST). This means it is difficult to attach
        ///   an enumeration to them. Instead the enum will be converted to a string
        ///   which is used to find the correct buttons on the different screens.
        /// </summary>
        None,

        #region Regular buttons

        /// <summary>
        /// Back is 1 and uses the ButtonState_Back key, which LeftArrow shares.
        /// </summary>
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Back")]
        Back,
        /// <summary>
        /// LeftArrow is an alias with Back's value 1, so the two compare equal and a switch cannot
        /// hold a separate case for each. An alias takes its target's value, so Exit below
        /// continues from 1 and becomes 2.
        /// </summary>
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Back")]
        LeftArrow = Back,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Exit")]
        Exit,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Stop")]
        Stop,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_No")]
        No,
        /// <summary>
        /// Yes is 5, after No at 4. DialogBoxYes and EnterKey below also equal 5, and Reject
        /// becomes 6.
        /// </summary>
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Yes")]
        Yes,
        /// <summary>
        /// Yes, DialogBoxYes and EnterKey are one value. Converting it to a string may give any of
        /// the three names, because an enum's ToString does not fix which alias it returns. A
        /// lookup that matches on the name therefore cannot count on the alias name coming back.
        /// Parsing "EnterKey" yields the same value as Yes.
        /// </summary>
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Yes")]
        DialogBoxYes = Yes,
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Yes")]
        EnterKey = Yes,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Reject")]
        Reject,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Cancel")]
        Cancel,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Select")]
        Select,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Valid")]
        Valid,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Solve")]
        Solve,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Skip")]
        Skip,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Continue")]
        Continue,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Next")]
        Next,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Validate")]
        Validate,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Confirm")]
        Confirm,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Toggle")]
        Toggle,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Start")]
        Start,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Ok")]
        Ok,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Export")]
        Export,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Edit")]
        Edit,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Import")]
        Import,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Delete")]
        Delete,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Duplicate")]
        Duplicate,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Done")]
        Done,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_View")]
        View,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Preview")]
        Preview,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Detail")]
        Detail,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Save")]
        Save,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.ResourceName, "ButtonState_Reset")]
        Reset,

        #endregion

        #region Specific Cell Management

        /// <summary>
        /// The cell management buttons continue the count right after Reset (29), so
        /// IncreaseStirring is 30 and All is 34. They have no localization attribute.
        /// </summary>
        IncreaseStirring,
        DecreaseStirring,
        VerticalOnly,
        HorizontalOnly,
        All,

        #endregion

        #region Button for Syringe test

        /// <summary>
        /// Home is 35, ButtonHome shares 35, and Print takes 36.
        /// </summary>
        Home,
        ButtonHome = Home,
        Print,

        #endregion
        /// <summary>
        /// The members without a region continue the count from Print, so Abort is 37 and the rest
        /// follow in declaration order.
        /// </summary>
        Abort,
        AbortConfirmation,
        Accept,
        Activated,
        Adjust,
        AlphaNumericalKeyboard,
        ApplicationEditorView,
        Apply,
        ArrowRightGreen,
        Arrows,
        Available,
        BackButton,
        BackHome,
        BackVisible,
        Blank,
        Button1Right,
        ButtonReturnHome,
        ButtonRight,
        CancelOrBack,
        CancelPressed,
        CenterImage,
        Check,
        Clear,
        Close,
        Decrease,
        Default,
        DefaultActivated,
        DeleteOk,
        Details,
        DisabledState,
        Down,
        Empty,
        Enter,
        EnterText,
        EscOrYes,
        Escape,
        ExitRun,
        ExitToHome,
        FastForward,
        Help,
        Hidden,
        Highlighted,
        HomeAllowed,
        HomeAndActionNo,
        HomeAndActionOk,
        HomeAndActionSkip,
        HomeAndActionStart,
        HomeAndActionStop,
        HomeDiscard,
        HomeSpecial1,
        Increase,
        Info,
        Insert,
        Keyboard,
        Left,
        LeftPrint,
        LeftRightArrows,
        LeftRightPrint,
        /// <summary>
        /// PrintReport equals LeftRightPrint, and ManageButton takes that value plus one.
        /// </summary>
        PrintReport = LeftRightPrint,
        ManageButton,
        Menu,
        MenuPageUp,
        MinMax,
        More,
        MoreInformation,
        NextEnabled,
        NextHidden,
        NoButton,
        /// <summary>
        /// Invalid and Undefined share NoButton's value, which is not zero. The zero value and
        /// default remains None.
        /// </summary>
        Invalid = NoButton,
        Undefined = NoButton,
        NoChange,
        NumericEnter,
        OkCancel,
        OkEnabled,
        OkSave,
        On_Off,
        Pause,
        PressureRight,
        Previous,
        PreviousEnabled,
        PreviousNext,
        PreviousState,
        PreviousTab,
        PrintAll,
        PrintApplication,
        Process,
        Quit,
        Read,
        Ready,
        RestoreDefault,
        Resume,
        Right,
        Run,
        Scroll,
        Selectable,
        Selected,
        SetValueState,
        SkipOrNo,
        StartNext,
        StartOnEnd,
        StepMenuOther8,
        Stir,
        Stirrer,
        Stirring,
        StirringDecrease,
        StirringDown,
        StirringIncrease,
        StirringSpeed,
        StirringUp,
        TaskUser,
        TitrationGraph,
        TitrationNewResult,
        TitrationProgress,
        Unavailable,
        Up,
        UpDown,
        UpDownArrows,
        UpDownEnter,
        Usb,
        ViewDataState,
        Warning,
        /// <summary>
        /// Zero is only a name. Its numeric value is wherever the count has reached, not 0.
        /// </summary>
        Zero
    }
}
