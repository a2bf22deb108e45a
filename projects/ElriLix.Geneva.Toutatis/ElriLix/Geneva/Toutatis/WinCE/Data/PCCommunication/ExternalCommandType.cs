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
        /// External command: abort.
        /// </summary>
        Abort,

        /// <summary>
        /// External command: amount required.
        /// </summary>
        AmountRequired,

        /// <summary>
        /// External command: application id.
        /// </summary>
        ApplicationId,

        /// <summary>
        /// External command: back.
        /// </summary>
        Back,

        /// <summary>
        /// External command: back measurement.
        /// </summary>
        BackMeasurement,

        /// <summary>
        /// External command: blank result.
        /// </summary>
        BlankResult,

        /// <summary>
        /// External command: calib application selected.
        /// </summary>
        CalibApplicationSelected,

        /// <summary>
        /// External command: calibrate.
        /// </summary>
        Calibrate,

        /// <summary>
        /// External command: calibrate exit.
        /// </summary>
        CalibrateExit,

        /// <summary>
        /// External command: calibrate replicate.
        /// </summary>
        CalibrateReplicate,

        /// <summary>
        /// External command: calibrate save.
        /// </summary>
        CalibrateSave,

        /// <summary>
        /// External command: cancel.
        /// </summary>
        Cancel,

        /// <summary>
        /// External command: cancel analysis and select application.
        /// </summary>
        CancelAnalysisAndSelectApplication,

        /// <summary>
        /// External command: cancel filling action.
        /// </summary>
        CancelFillingAction,

        /// <summary>
        /// External command: cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// External command: check operator.
        /// </summary>
        CheckOperator,

        /// <summary>
        /// External command: choice.
        /// </summary>
        Choice,

        /// <summary>
        /// External command: clear queue.
        /// </summary>
        ClearQueue,

        /// <summary>
        /// External command: close message box.
        /// </summary>
        CloseMessageBox,

        /// <summary>
        /// External command: command execute succeed.
        /// </summary>
        CommandExecuteSucceed,

        /// <summary>
        /// External command: continue.
        /// </summary>
        Continue,

        /// <summary>
        /// External command: device status request.
        /// </summary>
        DeviceStatusRequest,

        /// <summary>
        /// External command: force instrument into manual mode.
        /// </summary>
        ForceInstrumentIntoManualMode,

        /// <summary>
        /// External command: hide user message.
        /// </summary>
        HideUserMessage,

        /// <summary>
        /// External command: hide user message box presenter.
        /// </summary>
        HideUserMessageBoxPresenter,

        /// <summary>
        /// External command: initiate connection.
        /// </summary>
        InitiateConnection,

        /// <summary>
        /// External command: menu second button.
        /// </summary>
        MenuSecondButton,

        /// <summary>
        /// External command: new test.
        /// </summary>
        NewTest,

        /// <summary>
        /// External command: operation results.
        /// </summary>
        OperationResults,

        /// <summary>
        /// External command: pass operator.
        /// </summary>
        PassOperator,

        /// <summary>
        /// External command: ping.
        /// </summary>
        Ping,

        /// <summary>
        /// External command: process stop.
        /// </summary>
        ProcessStop,

        /// <summary>
        /// External command: replicate.
        /// </summary>
        Replicate,

        /// <summary>
        /// External command: result.
        /// </summary>
        Result,

        /// <summary>
        /// External command: rinse.
        /// </summary>
        Rinse,

        /// <summary>
        /// External command: run filling action.
        /// </summary>
        RunFillingAction,

        /// <summary>
        /// External command: run filling action with flow rate.
        /// </summary>
        RunFillingActionWithFlowRate,

        /// <summary>
        /// External command: run method.
        /// </summary>
        RunMethod,

        /// <summary>
        /// External command: running cancel.
        /// </summary>
        RunningCancel,

        /// <summary>
        /// External command: running reset.
        /// </summary>
        RunningReset,

        /// <summary>
        /// External command: sample analysis parameters.
        /// </summary>
        SampleAnalysisParameters,

        /// <summary>
        /// External command: sample analysis results.
        /// </summary>
        SampleAnalysisResults,

        /// <summary>
        /// External command: sample batch preparation measurement.
        /// </summary>
        SampleBatchPreparationMeasurement,

        /// <summary>
        /// External command: selected choice.
        /// </summary>
        SelectedChoice,

        /// <summary>
        /// External command: set choice.
        /// </summary>
        SetChoice,

        /// <summary>
        /// External command: set choice selected.
        /// </summary>
        SetChoiceSelected,

        /// <summary>
        /// External command: skip app.
        /// </summary>
        SkipApp,

        /// <summary>
        /// External command: start.
        /// </summary>
        Start,

        /// <summary>
        /// External command: start measurement.
        /// </summary>
        StartMeasurement,

        /// <summary>
        /// External command: start stirring.
        /// </summary>
        StartStirring,

        /// <summary>
        /// External command: start titrant calibration.
        /// </summary>
        StartTitrantCalibration,

        /// <summary>
        /// External command: stop.
        /// </summary>
        Stop,

        /// <summary>
        /// External command: stop and skip.
        /// </summary>
        StopAndSkip,

        /// <summary>
        /// External command: stop stirring.
        /// </summary>
        StopStirring,

        /// <summary>
        /// External command: stop time.
        /// </summary>
        StopTime,

        /// <summary>
        /// External command: task user.
        /// </summary>
        TaskUser,

        /// <summary>
        /// External command: temperature.
        /// </summary>
        Temperature,

        /// <summary>
        /// External command: titrant addition finished.
        /// </summary>
        TitrantAdditionFinished,

        /// <summary>
        /// External command: titrant level defined.
        /// </summary>
        TitrantLevelDefined,

        /// <summary>
        /// External command: toutatis environment.
        /// </summary>
        ToutatisEnvironment,

        /// <summary>
        /// External command: try select channel.
        /// </summary>
        TrySelectChannel,

        /// <summary>
        /// External command: unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// External command: user block validate.
        /// </summary>
        UserBlockValidate,

        /// <summary>
        /// External command: user status.
        /// </summary>
        UserStatus,

        /// <summary>
        /// External command: volume required.
        /// </summary>
        VolumeRequired,

        /// <summary>
        /// External command: weight value.
        /// </summary>
        WeightValue,

        /// <summary>
        /// NonSpecified type.
        /// Used if object can't be parsed.
        /// </summary>
        Undefined,
    }
}
