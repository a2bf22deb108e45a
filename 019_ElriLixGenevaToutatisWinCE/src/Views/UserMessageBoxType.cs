namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public enum UserMessageBoxType {
        Information,
        InformationStop,
        InformationStopOk,
        InformationStopUpDown,
        InformationStopUpDownSkip,
        InformationStopUpDownOk,
        InformationCancel,
        Warning, // NO OK Yes
        YesNoQuestion,
        Error,
        InformationStopContinue
    }
}
