/*
 * Names the states an analysis or a calibration run passes through, from sample handling and
 * titration to the electrode and titrant calibration screens; a worker reports one of them, as
 * AuxiliaryAdditionWorker reports AuxiliaryAddition.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// State of an analysis or calibration sequence; the presenters show the view of each state.
    /// </summary>
    public enum AnalysisState
    {
        None,
        Start,
        ElectrodeSelection,
        SampleInjection,
        SampleFilling,
        Stirring,
        Measurement,
        Leveling,
        Message,
        InputValue,
        AddExcessTitrant,
        AuxiliaryAddition,
        TitrationPending,
        TitrationStandardPending,
        SampleAnalysisResult,
        Continue,
        Terminate,
        ShowError,
        CalibrationFilling,
        CellManagement,
        CellConditioning,
        ElectrodeCalibrationApplicationSelection,
        ElectrodeCalibrationStart,
        ElectrodeCalibrationpHEntering,
        ElectrodeCalibrationConductivityEntering,
        ElectrodeCalibrationSolutionResult,
        ElectrodeCalibrationResult,
        ElectrodeCalibrationReject,
        ElectrodeCalibrationTerminate,
        TitrantCalibrationTitrantSelection,
        TitrantCalibrationMethodSelection,
        TitrantCalibrationElectrodeSelection,
        TitrantCalibrationStart,
        /// <summary>
        /// CalibrationVolumeStart is an alias with the same value as TitrantCalibrationStart, and
        /// TitrantCalibrationResult takes the next value. A switch therefore cannot have case
        /// labels for both alias names, and reordering members shifts every value after them.
        /// </summary>
        CalibrationVolumeStart = TitrantCalibrationStart,
        TitrantCalibrationResult,
        TitrantCalibrationReject,
        TitrantCalibrationReplicate,
        TitrantCalibrationSaveExitOrRejectExit,
        TitrantCalibrationTerminate
    }
}
