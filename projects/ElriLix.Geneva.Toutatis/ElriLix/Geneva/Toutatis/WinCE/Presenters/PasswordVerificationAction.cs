namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Define the different action that need password validation
    /// </summary>
    public enum PasswordVerificationAction
    {
        /// <summary>
        /// Volume calibration need password
        /// </summary>
        PasswordVerificationNeededForVolumeCalibration,
        /// <summary>
        /// No password verification needed
        /// </summary>
        NoPasswordVerificationNeeded,
        /// <summary>
        /// Titrant calibration need password
        /// </summary>
        PasswordVerificationNeededForTitrantCalibration,
        PasswordVerificationNeededForAlreadyCalibratedPm,
        PasswordVerificationNeededForSamplingBatch,
        SampleCalibration
    }
}
