/*
 * Connects a network message server to the instrument's processing logic in both directions.
 * Incoming messages from MessageServer are parsed into ExternalCommandType values in
 * ProcessMessageReceived. Most become an ExternalCommand holding their extracted parameter, go
 * into a thread-safe queue and are announced through CommandReceived; a consumer then reads them
 * with PeekCommandToProcess followed by RemoveCommandToProcess. A few commands are handled on the
 * spot: connection setup, stirring on or off, queue clearing and unknown input. The Send methods
 * build outgoing messages through ExternalCommandParser and return the server's Send result. They
 * depend on _server, which is null until StartListening and again after Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Network.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
using ElriLix.Geneva.WinCE.Tools;
using Amount = ElriLix.Geneva.Common.Data.Amount;
using Range = ElriLix.Geneva.Common.Data.Range;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Holds no queue logic of its own beyond ordering: commands wait in _commandStack until the
    /// consumer removes them, so anything left unremoved stays at the head.
    /// </summary>
    public class ExternalCommunicationManager : IExternalCommunicationManager
    {
        /// <summary>
        /// Prefixes every log line written by this class.
        /// </summary>
        const string ClassName = "ExternalCommunicationManager";
        /// <summary>
        /// Sent back as plain text when SetChoice, UserStatus or SampleAnalysisParameters arrive
        /// with a parameter that ExtractObject returns as null; nothing is queued in that case.
        /// </summary>
        const string ParameterErrorMessage = "Unable to extract parameter from message";
        const string NetworkLogCategory = "NETWORK";

        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;
        public event EventHandler CommandReceived;
        /// <summary>
        /// Replaced by each StartListening call and cleared by Stop, so every use must run while
        /// listening.
        /// </summary>
        private MessageServer _server;

        readonly ILogger _logger;
        readonly IApplicationsRepository _applicationsRepository;
        readonly IModelParameters _modelParameters;
        readonly IStirrer _stirrer;
        /// <summary>
        /// Written from the server's message handler and drained by the consumer, hence the
        /// thread-safe queue type.
        /// </summary>
        readonly ThreadSafeQueue<ExternalCommand> _commandStack;

        public ExternalCommunicationManager(ILogger logger, IApplicationsRepository applicationsRepository, IModelParameters modelParameters, IStirrer stirrer)
        {
            _logger = logger;
            _applicationsRepository = applicationsRepository;
            _modelParameters = modelParameters;
            _stirrer = stirrer;
            // Subscribed once for the object's lifetime; the null check drops speed changes that
            // happen before StartListening or after Stop instead of sending them.
            _stirrer.SpeedModified += (s, e) => { if (_server != null) SendStirringSpeedModified(e.Speed); };
            _commandStack = new ThreadSafeQueue<ExternalCommand>();
        }

        /// <summary>
		/// Start to listen on specific port
		/// </summary>
		public bool StartListening()
		{
			// Handlers are attached before Start so that no message or connection arrives with
			// nothing subscribed; the method returns whatever Start reports.
			_server = new MessageServer(_logger);
            _server.MessageReceived += ProcessMessageReceived;
			_server.ClientConnected += ClientConnectedHandler;
			_server.ClientDisconnected += ClientDisconnectedHandler;
			return _server.Start();
		}

        public void Stop()
		{
            // Detaching first keeps late events from the old server from reaching this object's
            // queue or events once the reference is dropped.
            _server.MessageReceived -= ProcessMessageReceived;
            _server.ClientConnected -= ClientConnectedHandler;
            _server.ClientDisconnected -= ClientDisconnectedHandler;
		    _server = null; // Stop is not working fast enough, so we create a new server... be careful
		}

		/// <summary>
		/// Re-raises the server's event with this manager as sender, passing the original arguments
		/// through; the disconnect handler below works the same way.
		/// </summary>
		void ClientConnectedHandler(object sender, EventArgs e)
		{
			if (ClientConnected != null)
			{
				ClientConnected(this, e);
			}
		}

		void ClientDisconnectedHandler(object sender, EventArgs e)
		{
			if (ClientDisconnected != null)
			{
				ClientDisconnected(this, e);
			}
		}

        /// <summary>
        /// Enqueues before raising CommandReceived so that a listener reacting to the event can
        /// already peek the new command.
        /// </summary>
        void AddCommandToProcess(ExternalCommandType type, object parameter)
            {
            _commandStack.Enqueue(new ExternalCommand(type, parameter));
            // DeviceStatusRequest is left out of the information log while every other type is
            // written.
            if (type != ExternalCommandType.DeviceStatusRequest)
                _logger.Log(LoggerSeverity.Information, NetworkLogCategory, "{0}.AddCommandToProcess: Command {1} added to stack", ClassName, type);

            OnToutatisCommandReceived();
        }

        /// <summary>
        /// Returns the head without removing it; a consumer peeks, handles the command, then calls
        /// RemoveCommandToProcess.
        /// </summary>
        public ExternalCommand PeekCommandToProcess()
        {
            return _commandStack.Peek();
        }

        public void RemoveCommandToProcess()
        {
            // The null check lets removal on an empty queue skip logging; the log entry describes
            // the command about to be dequeued.
            var peek = PeekCommandToProcess();
            if (peek != null && peek.Type != ExternalCommandType.DeviceStatusRequest)
                _logger.Log(LoggerSeverity.Information, NetworkLogCategory, "{0}.RemoveCommandToProcess: Command {1} removed from stack", ClassName, peek.Type);
            _commandStack.Dequeue();
        }

        void ProcessMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Undefined messages are dropped with no reply.
            if (e.Type == MessageType.Undefined)
                return;

            var type = ExternalCommandParser.GetCommandType(e.MessageString);
            _logger.Log(LoggerSeverity.Verbose, NetworkLogCategory, "{0}.ProcessMessageReceived: Command {1} received", ClassName, type);
            switch (type)
            {
                case ExternalCommandType.InitiateConnection:
                    // The reply lists every installed application and the model name.
                    // ApplicationsModified is cleared only if the send succeeds, so after a failed
                    // send the next DeviceStatusRequest still reports the change.
                    var availableApp = new ToutatisEnvironment { ApplicationInstalled = _applicationsRepository.AllItems.ToList() , ModelName = _modelParameters.ModelName};
                    if (SendObjectAsXml(ExternalCommandType.ToutatisEnvironment, availableApp))
                        ApplicationsModified = false;
                        break;
    
                case ExternalCommandType.SetChoice:
                    string res = ExtractObject<string>(e.MessageString);
                    if (res != null)
                        AddCommandToProcess(type, res);
                    else
                        _server.Send(ParameterErrorMessage);
                    break;

                case ExternalCommandType.UserStatus:
                    User user = ExtractObject<User>(e.MessageString);
                    if (user != null)
                        AddCommandToProcess(type, user);
                    else
                        _server.Send(ParameterErrorMessage);
                    break;

                case ExternalCommandType.SampleAnalysisParameters:
                    var parameters = ExtractObject<SampleAnalysisParameters>(e.MessageString);
                    if (parameters != null)
                        AddCommandToProcess(type, parameters);
                    else
                        _server.Send(ParameterErrorMessage);
                    break;

                case ExternalCommandType.DeviceStatusRequest:
                    // While ApplicationsModified is true the request is answered at once with
                    // ApplicationsInstalledModified and not queued. Only a successful
                    // InitiateConnection clears the flag, so every status request gets this answer
                    // until the environment is resent.
                    if (ApplicationsModified)
                        SendDeviceStatus(DeviceStatus.ApplicationsInstalledModified);
                    else
                        AddCommandToProcess(type, null);
                    break;

                case ExternalCommandType.AmountRequired: 
                    // Queued with whatever ExtractObject returns; unlike SetChoice no error reply
                    // is sent when it yields null.
                    var input = ExtractObject<string>(e.MessageString);
                    AddCommandToProcess(type, input);
                    break;

                case ExternalCommandType.Cancelled: 
                    AddCommandToProcess(type, null);
                    break;

                case ExternalCommandType.StopTime: 
                    AddCommandToProcess(type, null);
                    break;

                case ExternalCommandType.RunFillingAction:
                    // Value-type parameters are boxed into the command's object parameter, so the
                    // consumer must unbox them as int here and as double in the next case.
                    var volume = ExtractObject<int>(e.MessageString);
                    AddCommandToProcess(type, volume);
                    break;

                case ExternalCommandType.RunFillingActionWithFlowRate:
                    var volumeWithFlowRateParam = ExtractObject<double>(e.MessageString);
                    AddCommandToProcess(type, volumeWithFlowRateParam);
                    break;

                case ExternalCommandType.RunMethod:
                    AddCommandToProcess(type, ExtractObject<string>(e.MessageString));
                    break;

                case ExternalCommandType.TrySelectChannel:
                    AddCommandToProcess(type, ExtractObject<int>(e.MessageString));
                    break;

                case ExternalCommandType.CancelFillingAction:
                    AddCommandToProcess(type, null);
                    break;

                case ExternalCommandType.StartStirring:
                    // Stirring commands act on the stirrer directly and never enter the queue or
                    // raise CommandReceived.
                    _stirrer.Enabled = true;
                    break;

                case ExternalCommandType.StopStirring:
                    _stirrer.Enabled = false;
                    break;

                case ExternalCommandType.ClearQueue:
                    // Drops every pending command, including one the consumer has peeked but not
                    // yet removed.
                    _commandStack.Clear();
                    break;

                case ExternalCommandType.Unknown:
                    // Replies in plain text rather than through BuildMessage.
                    _server.Send("Unknown command");
                    break;

                default:
                    // Any other recognized type is queued with a null parameter.
                    AddCommandToProcess(type, null);
                    break;
            }
        }

        void OnToutatisCommandReceived()
        {
            // Copying the delegate first means a listener that unsubscribes between the check and
            // the call cannot cause a null invocation; nothing is logged when no listener exists.
            var handler = CommandReceived;
            if (handler == null)
                return;
            _logger.Log(LoggerSeverity.Verbose, NetworkLogCategory, "{0}.OnToutatisCommandReceived: Raise event", ClassName);
            handler(this, EventArgs.Empty);
        }

        bool SendObjectAsXml<T>(ExternalCommandType commandType, T obj)
        {
            // ResultCurvePoint, MeasurementSet and SampleBatchPreparationMeasurement are skipped
            // in the log; every other type is logged before being serialized and sent.
            if (commandType != ExternalCommandType.ResultCurvePoint && commandType != ExternalCommandType.MeasurementSet && commandType != ExternalCommandType.SampleBatchPreparationMeasurement)
                _logger.Log(LoggerSeverity.Verbose, NetworkLogCategory, "{0}.SendObjectAsXml: Command= {1}", ClassName, commandType.GetDescription());
            return _server.Send(ExternalCommandParser.BuildMessage<T>(commandType, obj));
        }

        T ExtractObject<T>(string command)
        {
            // The raw message is logged before parsing, so a failed extraction can be traced from
            // the log.
            _logger.Log(LoggerSeverity.Verbose, NetworkLogCategory, "{0}.ExtractObject: Command= {1}", ClassName, command);
            return ExternalCommandParser.GetObject<T>(command);
        }

        /// <summary>
        /// Writable by the owner but readable only here; setting it true makes DeviceStatusRequest
        /// report a changed application list.
        /// </summary>
        public bool ApplicationsModified { private get; set; }

        public bool SendLockStatus(bool state)
        {
            return SendObjectAsXml(ExternalCommandType.LockStatus, state);
        }
        public bool SendEndOfMethod()
        {
            // End-of-method and end-of-filling notices are built without a payload, unlike the
            // SendObjectAsXml messages.
            return _server.Send(ExternalCommandParser.BuildMessage(ExternalCommandType.EndOfMethod));
        }

        public bool SendEndOfFilling()
        {
            return _server.Send(ExternalCommandParser.BuildMessage(ExternalCommandType.EndOfFilling));
        }

        public bool SendResultCurve(ResultCurve curve)
        {
            return SendObjectAsXml(ExternalCommandType.ResultCurve, curve);
        }

        public bool SendResultCurvePoint(ResultCurvePoint curvePoint)
        {
            return SendObjectAsXml(ExternalCommandType.ResultCurvePoint, curvePoint);
        }

        public bool SendMeasurementSet(MeasurementSet measurementSet)
        {
            return SendObjectAsXml(ExternalCommandType.MeasurementSet, measurementSet);
        }

        public bool SendSampleBatchPreparationMeasurement(SampleBatchMeasurementSet sampleBatchPreparation)
        {
            return SendObjectAsXml(ExternalCommandType.SampleBatchPreparationMeasurement, sampleBatchPreparation);
        }

        public bool SendSampleAnalysisResult(SampleAnalysisResults sampleAnalysisResults)
        {
            return SendObjectAsXml(ExternalCommandType.SampleAnalysisResults, sampleAnalysisResults);
        }

        public bool SendElectrodeCalibrationSolutionData(CalibrationSolutionData calibrationSolutionData)
        {
            return SendObjectAsXml(ExternalCommandType.ElectrodeCalibrationSolutionData, calibrationSolutionData);
        }

        public bool SendElectrodeCalibrationResult(ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> calibrationResult)
        {
            return SendObjectAsXml(ExternalCommandType.ElectrodeCalibrationResult, calibrationResult);
        }

        public bool SendResult(ToutatisResult toutatisResult)
        {
            return SendObjectAsXml(ExternalCommandType.Result, toutatisResult);
        }

        public bool SendBlankResult(ToutatisResult blank)
        {
            return SendObjectAsXml(ExternalCommandType.BlankResult, blank);
        }

        public bool SendCommandExecutionSuccess(bool success)
        {
            return SendObjectAsXml(ExternalCommandType.CommandExecuteSucceed, success);
        }

        public bool SendDeviceStatus(DeviceStatus status)
        {
            return SendObjectAsXml(ExternalCommandType.DeviceStatus, status);
        }

        public bool SendChoice(string description, string[] choices)
        {
            // Packs the prompt text and the allowed choice values into one Choice object for the
            // client.
            var choice = new Choice { Description = description, ChoiceValueList = choices };
            return SendObjectAsXml(ExternalCommandType.Choice, choice);
        }

        public bool SendAmountRequired(string description, Amount amount, Range acceptanceLimit)
        {
            // Packs the prompt, the expected amount and its acceptance range into a single
            // AmountRequired message.
            var input = new AmountRequired { Description = description, Amount = amount, AcceptanceLimit = acceptanceLimit };
            return SendObjectAsXml(ExternalCommandType.AmountRequired, input);
        }

        public bool SendErrorMessage(string message)
        {
            return SendObjectAsXml(ExternalCommandType.ErrorMessage, message);
        }

        public bool SendMessage(string message)
        {
            return SendObjectAsXml(ExternalCommandType.Message, message);
        }

        public bool SendInformation(string message)
        {
            return SendObjectAsXml(ExternalCommandType.Information, message);
        }

  
        /// <summary>
        /// Also triggered by the stirrer's SpeedModified subscription made in the constructor.
        /// </summary>
        public bool SendStirringSpeedModified(int speed)
        {
            return SendObjectAsXml(ExternalCommandType.StirringSpeedModified, speed);
        }

        public bool SendFianlOperationResults(OperationResult operationResult)
        {
            return SendObjectAsXml(ExternalCommandType.OperationResults, operationResult);
        }

        public bool SendElectrodesConnected(List<string> connectedElectrodes)
        {
            // Sends the list of connected electrodes as-is.
            return SendObjectAsXml(ExternalCommandType.ElectrodesConnected, connectedElectrodes);
        }
    }
}
