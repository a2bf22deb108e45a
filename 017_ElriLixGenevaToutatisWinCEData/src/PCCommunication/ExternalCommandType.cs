namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// Type of command.
    /// </summary>
    public enum ExternalCommandType
    {
        /// <summary>
        /// External command data are environment data.
        /// </summary>
        GetEnvironmentData,

        /// <summary>
        /// Get device status.
        /// </summary>
        GetDeviceStatus,

        /// <summary>
        /// Get electrodes connected.
        /// </summary>
        GetElectrodesConnected,

        /// <summary>
        /// External command data is Lock.
        /// </summary>
        Lock,

        /// <summary>
        /// External command data is Unlock.
        /// </summary>
        Unlock,

        /// <summary>
        /// External command data is SelectApplication.
        /// </summary>
        SelectApplication,

        /// <summary>
        /// External command data is SetAnalysisParameters.
        /// </summary>
        SetAnalysisParameters,

        /// <summary>
        /// External command data is SetUser.
        /// </summary>
        SetUser,

        /// <summary>
        /// External command data is StartAnalysis.
        /// </summary>
        StartAnalysis,

        /// <summary>
        /// External command data is StopAnalysis.
        /// </summary>
        StopAnalysis,

        /// <summary>
        /// External command data is NewReplicate.
        /// </summary>
        NewReplicate,

        /// <summary>
        /// External command data is NewSample.
        /// </summary>
        NewSample,

        /// <summary>
        /// External command data is Skip.
        /// </summary>
        Skip,

        /// <summary>
        /// External command = Deactivate Leveling.
        /// </summary>
        DeactivateLeveling,

        /// <summary>
        /// External command data is CellManagement.
        /// </summary>
        CellManagement,

        /// <summary>
        /// External command data is SelectCalibration.
        /// </summary>
        SelectCalibration,

        /// <summary>
        /// External command data for titrant calibration.
        /// </summary>
        TitrantCalibration,

        /// <summary>
        /// External command data for electrode calibration.
        /// </summary>
        ElectrodeCalibration,

        /// <summary>
        /// External command data is StartCalibration.
        /// </summary>
        StartCalibration,

        /// <summary>
        /// External command data is Next .
        /// </summary>
        Next,

        /// <summary>
        /// External command data is Accept.
        /// </summary>
        Accept,

        /// <summary>
        /// External command data is Reject.
        /// </summary>
        Reject,

        /// <summary>
        /// External command data is ValidateCalibration.
        /// </summary>
        ValidateCalibration,

        /// <summary>
        /// External command data is RejectCalibration.
        /// </summary>
        RejectCalibration,

        /// <summary>
        /// External command data is ValidateMessage.
        /// </summary>
        ValidateMessage,

        /// <summary>
        /// External command is Increase the stirrer speed.
        /// </summary>
        IncreaseStirrerSpeed,

        /// <summary>
        /// External command is Decrease the stirrer speed.
        /// </summary>
        DecreaseStirrerSpeed,

        /// <summary>
        /// External command is exit.
        /// </summary>
        Exit,

        /// <summary>
        /// Answer a choice given in a question task.
        /// </summary>
        AnswerChoice,

        /// <summary>
        /// Answer a sample amount given in a manual sample amount question task.
        /// </summary>
        AnswerSampleAmount,

        /// <summary>
        /// The Device sends information about a new curve result is available.
        /// </summary>
        ResultCurve,

        /// <summary>
        /// The Device sends information about a new curve result point is available.
        /// </summary>
        ResultCurvePoint,

        /// <summary>
        /// The Device sends information about a new measurement set.
        /// </summary>
        MeasurementSet,

        /// <summary>
        /// The Device sends information about a new sample batch measurement set.
        /// </summary>
        SampleBatchMeasurementSet,

        /// <summary>
        /// The Device sends information about a new toutatis result.
        /// </summary>
        ToutatisResult,

        /// <summary>
        /// The Device sends information about a new toutatis blank result.
        /// </summary>
        BlankToutatisResult,

        /// <summary>
        /// The Device sends information about a new Sample analysis result.
        /// </summary>
        SampleAnalysisResult,

        /// <summary>
        /// The Device sends information about electrode calibration (solution data).
        /// </summary>
        ElectrodeCalibrationSolutionData,

        /// <summary>
        /// The Device sends information about a new electrode calibration result.
        /// </summary>
        ElectrodeCalibrationResult,

        /// <summary>
        /// End of the Method Operation.
        /// </summary>
        EndOfMethod,

        /// <summary>
        /// End of the filling procedure.
        /// </summary>
        EndOfFilling,

        /// <summary>
        /// Information about the final result of an operation.
        /// </summary>
        FinalOperationResult,

        /// <summary>
        /// External command data is Question.
        /// </summary>
        Question,

        /// <summary>
        /// External command data is Message.
        /// </summary>
        Message,

        /// <summary>
        /// External command data is Information.
        /// </summary>
        Information,

        /// <summary>
        /// External command data is ErrorMessage.
        /// </summary>
        ErrorMessage,

        /// <summary>
        /// External command event is EnvironmentData.
        /// </summary>
        EnvironmentData,

        /// <summary>
        /// External command event is ElectrodesConnected.
        /// </summary>
        ElectrodesConnected,

        /// <summary>
        /// External command event is LockStatus.
        /// </summary>
        LockStatus,

        /// <summary>
        /// External command event is DeviceStatus.
        /// </summary>
        DeviceStatus,

        /// <summary>
        /// External command event is Reset.
        /// </summary>
        Reset,

        /// <summary>
        /// Command finished successfully.
        /// </summary>
        ExecutionSuccess,

        /// <summary>
        /// Change the level of auto-leveling.
        /// </summary>
        AutolevelingCalibration,

        /// <summary>
        /// Disable stirring, because out of level.
        /// </summary>
        DisableStirring,

        /// <summary>
        /// Enable stirring.
        /// </summary>
        EnableStirring,

        /// <summary>
        /// The Device sends information about a new speed.
        /// </summary>
        StirringSpeedModified,

        /// <summary>
        /// NonSpecified type.
        /// Used if object can't be parsed.
        /// </summary>
        Undefined,
    }
}
