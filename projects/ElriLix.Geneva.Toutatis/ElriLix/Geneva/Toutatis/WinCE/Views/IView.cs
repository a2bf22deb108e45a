/*
 * Base contract that every other view interface here builds on, plus the enums used for header
 * icons. IView combines the window lifecycle (Show, ShowDialog, Hide, Close, Dispose), input
 * events, three families of message boxes, header status icons, soft-key states and control
 * navigation. Persistent, user and waiting boxes are each raised by a Show method and dismissed by
 * the matching Hide method. The view also exposes its ISynchronizationContext to callers.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public enum IntellicalStateIcon { NoConnection, Ready, Busy, Error };

    /// <summary>
    /// Ready is declared first, so it is value 0, the default PrinterState.
    /// </summary>
    public enum PrinterState { Ready, Error, Wait, NoPrinter,
        BatteryLow,
        Connected,
        DisConnected,
        NoPaper
    };

    /// <summary>
    /// Header icon chosen per screen through SetTitleIcon. Calibrate is value 0, so an unset
    /// TitleIcon means Calibrate, not None.
    /// </summary>
    public enum TitleIcon {
        Calibrate,
        Folder,
        Home,
        QC,
        Measurement,
        Maintenance,
        Settings,
        SyringeResults,
        Acid,
        Advanced,
        Analysis,
        ApplicationEditorSyringeConfigurationEditor,
        BalanceCalibration,
        Blank,
        Burette,
        CalibrateElectrode,
        Calibration,
        CalibrationElectrode,
        Cell,
        Configuration,
        Configure,
        DataLog,
        EditSettings,
        ElectrodeAnalysis,
        ElectrodeCalibration,
        Generic,
        GoodWater,
        ImageOptionIcon,
        Information,
        Language,
        ListSelection,
        Live,
        LoadersIcon,
        Locked,
        MaintenanceBalance,
        Method,
        MethodParameters,
        MethodSettings,
        Modification,
        Network,
        None,
        NumericalInformation,
        Operator,
        OperatorEditOrCreate,
        Pipette,
        Processing,
        PumpCassetteReplacement,
        Reactive,
        ReagentDescription,
        Recipe,
        Results,
        ResultsFileIcon,
        Review,
        Run,
        Sample,
        SampleAnalysis,
        Setting,
        SmartProbe,
        SyringeSelection,
        SyringeTest,
        SystemSecurity,
        SystemSettings,
        Titration,
        Tool,
        ToolTip,
        TurnOff,
        Users,
        Utility,
        Verification,
        VolumeCalibration,
        VolumetricSyringe,
        WellDissolvedIcon
    }

    public interface IView : IDisposable {
        string HeaderDateTime { get; set; }
        string Text { get; set; }
        void Hide();
        void Show();
        void ShowDialog();
        void Close();
        event EventHandler<ButtonSelectedEventArgs> ButtonSelected;
        event EventHandler<ControlItemSelectedEventArgs> ControlItemSelected;

        /// <summary>
        /// The three overloads differ only in what comes with the text: nothing, a sound id, or a
        /// box type.
        /// </summary>
        void ShowPersistentInformationBox( string text );
        void ShowPersistentInformationBox( string text, SoundId soundId );
        void ShowPersistentInformationBox( string text, PersistentInformationBoxType infoType );
        void HidePersistentInformationBox();

        /// <summary>
        /// The action takes a ButtonState; the second overload adds a playSound flag.
        /// </summary>
        void ShowUserMessageBox( string text, UserMessageBoxType infoType, Action<ButtonState> action );
        void ShowUserMessageBox( string text, UserMessageBoxType infoType, Action<ButtonState> action, bool playSound );
        void HideUserMessageBox();

        /// <summary>
        /// Waiting boxes come in auto-hide, default, maxDuration-limited and no-timeout forms, and
        /// HideWaitingMessageBox closes them.
        /// </summary>
        void ShowAutoHideWaitingMessageBox( string waitingMessage );
        void ShowWaitingMessageBox( string waitingMessage );
        void ShowWaitingMessageBox( string waitingMessage, int maxDuration );
        void ShowWaitingMessageBoxWithoutTimeout( string waitingMessage );
        void HideWaitingMessageBox();
        /// <summary>
        /// Read-only flag reporting whether a blocking message box is currently displayed.
        /// </summary>
        bool IsBlockingMessageBoxDisplayed { get; }

        void SetTitleIcon( TitleIcon titleIcon);
        void SetPrinterIcon(PrinterState printerState);
        void SetIntelliCalIcon(IntellicalState intellicalState1, IntellicalState intellicalState2);
        void SetUsbIcon(bool visible);
        void SetDatabaseFullIcon(bool visible);
        void SetLockIcon(bool visible);
        void LaunchExplorer();
        /// <summary>
        /// Sets the state of the left, middle and right buttons in one call.
        /// </summary>
        void SetButtonsState( ButtonState leftButton, ButtonState middleButton, ButtonState rightButton );
        ISynchronizationContext SynchronizationContext { get; }
        void DefineControlNavigation();
        void RefreshCurrentSelectableControl();
    }
}
