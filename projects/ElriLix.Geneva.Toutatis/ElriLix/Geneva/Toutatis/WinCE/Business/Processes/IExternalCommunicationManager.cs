using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using Amount = ElriLix.Geneva.Common.Data.Amount;
using Range = ElriLix.Geneva.Common.Data.Range;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Link with the PC: receives its commands and sends it the instrument's data.
    /// </summary>
    public interface IExternalCommunicationManager
    {
        /// <summary>Raised when a PC connects.</summary>
        event EventHandler ClientConnected;

        /// <summary>Raised when the PC disconnects.</summary>
        event EventHandler ClientDisconnected;

        /// <summary>Raised when a command is queued.</summary>
        event EventHandler CommandReceived;

        /// <summary>Set when the applications changed, so that the PC reads them again.</summary>
        bool ApplicationsModified { set; }

        /// <summary>Starts listening for the PC.</summary>
        bool StartListening();

        /// <summary>Stops listening.</summary>
        void Stop();

        /// <summary>Next command to process, or null.</summary>
        ExternalCommand PeekCommandToProcess();

        /// <summary>Removes the next command.</summary>
        void RemoveCommandToProcess();

        /// <summary>Sends the lock status.</summary>
        bool SendLockStatus(bool state);

        /// <summary>Sends the end of a method.</summary>
        bool SendEndOfMethod();

        /// <summary>Sends the end of a filling.</summary>
        bool SendEndOfFilling();

        /// <summary>Sends a result curve.</summary>
        bool SendResultCurve(ResultCurve curve);

        /// <summary>Sends a point of a result curve.</summary>
        bool SendResultCurvePoint(ResultCurvePoint curvePoint);

        /// <summary>Sends a measurement.</summary>
        bool SendMeasurementSet(MeasurementSet measurementSet);

        /// <summary>Sends a measurement of a sample batch preparation.</summary>
        bool SendSampleBatchPreparationMeasurement(SampleBatchMeasurementSet sampleBatchPreparation);

        /// <summary>Sends the results of a sample analysis.</summary>
        bool SendSampleAnalysisResult(SampleAnalysisResults sampleAnalysisResults);

        /// <summary>Sends the data of a calibration solution.</summary>
        bool SendElectrodeCalibrationSolutionData(CalibrationSolutionData calibrationSolutionData);

        /// <summary>Sends an electrode calibration result.</summary>
        bool SendElectrodeCalibrationResult(ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibrationResult);

        /// <summary>Sends a result.</summary>
        bool SendResult(ToutatisResult toutatisResult);

        /// <summary>Sends a blank result.</summary>
        bool SendBlankResult(ToutatisResult blank);

        /// <summary>Sends whether a command succeeded.</summary>
        bool SendCommandExecutionSuccess(bool success);

        /// <summary>Sends the device status.</summary>
        bool SendDeviceStatus(DeviceStatus status);

        /// <summary>Sends a choice to make.</summary>
        bool SendChoice(string description, string[] choices);

        /// <summary>Asks the PC for an amount.</summary>
        bool SendAmountRequired(string description, Amount amount, Range acceptanceLimit);

        /// <summary>Sends an error message.</summary>
        bool SendErrorMessage(string message);

        /// <summary>Sends a message.</summary>
        bool SendMessage(string message);

        /// <summary>Sends an information.</summary>
        bool SendInformation(string message);

        /// <summary>Sends the new stirring speed.</summary>
        bool SendStirringSpeedModified(int speed);

        /// <summary>Sends the final results of an operation.</summary>
        bool SendFianlOperationResults(OperationResult operationResult);

        /// <summary>Sends the names of the connected electrodes.</summary>
        bool SendElectrodesConnected(List<string> connectedElectrodes);
    }
}
