namespace ElriLix.Geneva.Toutatis.WinCE
{
    using ElriLix.Geneva.WinCE.Tools;
    using ElriLix.Geneva.Toutatis.WinCE.Properties;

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

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Back")]
        Back,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Exit")]
        Exit,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Stop")]
        Stop,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_No")]
        No,
        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Yes")]
        Yes,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Reject")]
        Reject,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Cancel")]
        Cancel,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Select")]
        Select,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Valid")]
        Valid,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Solve")]
        Solve,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Skip")]
        Skip,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Continue")]
        Continue,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Next")]
        Next,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Validate")]
        Validate,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Confirm")]
        Confirm,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Toggle")]
        Toggle,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Start")]
        Start,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Ok")]
        Ok,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Export")]
        Export,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Edit")]
        Edit,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Import")]
        Import,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Delete")]
        Delete,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Duplicate")]
        Duplicate,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Done")]
        Done,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_View")]
        View,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Preview")]
        Preview,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Detail")]
        Detail,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Save")]
        Save,

        [EnumLocalization(ElriLix.Geneva.WinCE.Tools.EnumLocalizationType.Resx, "ButtonState_Reset")]
        Reset,

        #endregion

        #region Specific Cell Management

        IncreaseStirring,
        DecreaseStirring,
        VerticalOnly,
        HorizontalOnly,
        All,

        #endregion

        #region Button for Syringe test

        Home,
        Print

        #endregion
    }
}
