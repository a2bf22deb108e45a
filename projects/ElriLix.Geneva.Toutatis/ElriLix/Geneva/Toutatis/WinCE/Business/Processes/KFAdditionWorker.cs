/*
 * Drives the addition phase of a KF titration as a three-state machine that hands each measurement
 * to a KFRegulationWorker. The first Regulate call sends StartTitration, moves to Titration and
 * loops, so the same measurement is regulated at once. In Titration, a failed regulation or the
 * titration data's terminate request moves the state to TitrationEnd, after which Regulate does
 * nothing.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Masse titration titrant worker.
    /// </summary>
    internal class KFAdditionWorker : AdditionWorker
    {
        private const string ClassName = "KFAdditionWorker";
        private readonly ILogger _logger;
        private AdditionState _additionState;
        private readonly KFRegulationWorker _regulationWorker;

        /// <summary>
        /// Initializes a new instance of the <see cref="KFAdditionWorker"/> class.
        /// </summary>
        /// <param name="measurementType">Mode of mesures (volume or masse)</param>
        /// <param name="additionParameters">Addition paramters</param>
        /// <param name="regulationWorker">The KF regulation worker to use</param>
        /// <param name="titrationData">The titration data used by the process</param>
        /// <param name="syringe">Titration syringe</param>
        /// <param name="titrationDebugger">Titration debugger to use</param>
        /// <param name="logger">Logger to use</param>
        public KFAdditionWorker(TitrationMeasurementType measurementType,
                                AdditionParameters additionParameters,
                                KFRegulationWorker regulationWorker,
                                TitrationData titrationData,
                                TitrationSyringe syringe,
                                TitrationDebugger titrationDebugger,
                                ILogger logger)
            : base(measurementType, additionParameters, titrationData, syringe, titrationDebugger)
        {
            _logger = logger;
            _regulationWorker = regulationWorker;
            // Starting in Initialize makes the first Regulate call issue the start command.
            _additionState = AdditionState.Initialize;
        }

        internal override void Regulate(MeasurementSet measure, TitrationData titrationData, ILogger logger)
        {
            // repeat lets one call run the next state with the same measurement, as happens after
            // Initialize.
            bool repeat;
            do
            {
                repeat = false;
                switch (_additionState)
                {
                    case AdditionState.Initialize:

                        // The start command reaches the regulation worker before its first
                        // Regulate call.
                        _regulationWorker.AcceptCommand(KFRegulationWorker.ControlCommand.StartTitration);
                        _logger.Log(LoggerSeverity.Notice, "RUN", "{0}.Regulate: Switch addition state from 'Initialize' to 'Titration'.", ClassName);
                        _additionState = AdditionState.Titration;
                        repeat = true;
                        break;

                    case AdditionState.Titration:
                        // A false result ends the addition at once, without looking at the
                        // terminate request.
                        bool regulationSuccess = _regulationWorker.Regulate(measure);
                        if (!regulationSuccess)
                        {
                            _logger.Log(LoggerSeverity.Warning, "RUN", "{0}.Regulate: Regulation fails. End of addition.", ClassName);
                            _additionState = AdditionState.TitrationEnd;
                            repeat = true;
                        }
                        else
                        {
                            // A terminate request is checked only after a successful regulation
                            // step, and it does not loop again.
                            if (titrationData.TerminateRequest)
                            {
                                _additionState = AdditionState.TitrationEnd;
                                _logger.Log(LoggerSeverity.Notice, "RUN", "{0}.Regulate: Titration addition state ends.", ClassName);
                            }
                        }

                        break;

                    // This state is terminal, so later calls leave the regulation worker
                    // untouched.
                    case AdditionState.TitrationEnd:
                        break;
                }
            }
            while (repeat);
        }

        /// <summary>
        /// States only move forward and nothing in this class returns to Initialize, so
        /// StartTitration is sent once per instance.
        /// </summary>
        private enum AdditionState
        {
            Initialize,
            Titration,
            TitrationEnd
        }
    }
}
