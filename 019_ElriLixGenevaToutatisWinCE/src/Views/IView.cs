using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public enum IntellicalStateIcon { NoConnection, Ready, Busy, Error };

    public enum PrinterState { Ready, Error, Wait, NoPrinter };

    public enum TitleIcon {
        Calibrate,
        Folder,
        Home,
        QC,
        Measurement,
        Maintenance,
        Settings,
        SyringeResults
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

        void ShowPersistentInformationBox( string text );
        void ShowPersistentInformationBox( string text, SoundId soundId );
        void ShowPersistentInformationBox( string text, PersistentInformationBoxType infoType );
        void HidePersistentInformationBox();

        void ShowUserMessageBox( string text, UserMessageBoxType infoType, Action<ButtonState> action );
        void ShowUserMessageBox( string text, UserMessageBoxType infoType, Action<ButtonState> action, bool playSound );
        void HideUserMessageBox();

        void ShowAutoHideWaitingMessageBox( string waitingMessage );
        void ShowWaitingMessageBox( string waitingMessage );
        void ShowWaitingMessageBox( string waitingMessage, int maxDuration );
        void ShowWaitingMessageBoxWithoutTimeout( string waitingMessage );
        void HideWaitingMessageBox();
        bool IsBlockingMessageBoxDisplayed { get; }

        void SetTitleIcon( TitleIcon titleIcon);
        void SetPrinterIcon(PrinterState printerState);
        void SetIntelliCalIcon(IntellicalState intellicalState1, IntellicalState intellicalState2);
        void SetUsbIcon(bool visible);
        void SetDatabaseFullIcon(bool visible);
        void SetLockIcon(bool visible);
        void LaunchExplorer();
        void SetButtonsState( ButtonState leftButton, ButtonState middleButton, ButtonState rightButton );
        ISynchronizationContext SynchronizationContext { get; }
        void DefineControlNavigation();
        void RefreshCurrentSelectableControl();
    }
}
