namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public enum TypeOfPropertyGroup {
        Application,
        Sample,
        QC,
        Blank,
        Titrant,
        Electrode,
        Method,
        TitrantCalibrationMethod,
        VolumeCalibration
    }

    public enum TypeOfPropertyGroup1 {
        Application,
        Sample,
        QC,
        Blank,
        Titrant,
        Electrode,
        Method,
        TitrantCalibrationMethod,
        VolumeCalibration
    }
}
