/*
 * Keeps the stirrer running for a fixed delay while live measurements are followed. The worker
 * subscribes to the provider's measure events and waits up to 250 ms at a time on MeasureSignal.
 * Each new measure is stamped with the milliseconds elapsed since the first one received, then
 * sent to the remote debugger and OnMeasureReceived. The loop ends when the elapsed time reaches
 * StirringDelay seconds, or on stop, electrode disconnection or skip. Stirring then stops, the
 * handler is detached and the signal is closed.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class StirringDelayWorker : MeasurementWorker
    {
        internal StirringDelayWorker(
            RunContext context,
            MeasurementResultParameters measurementResultParameter,
            StabilityComputer stabilityComputer,
            IStirrer stirrer,
            int stirrerSpeed,
            int stirringDelay,
            IRemoteDebugger remoteDebugger,
            IViewNavigator viewNavigator)
            : base(context, null, measurementResultParameter, stabilityComputer, stirrer, stirrerSpeed, stirringDelay, remoteDebugger, viewNavigator)
        {
        }

        internal override AnalysisState State
        {
            get { return AnalysisState.Stirring; }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Verbose, "RUN", "{0}.DoOperation: Start operation", this);

            // No result is recorded by this step, so earlier results are cleared.
            OperationResults.Clear();

            // Zero means no measure yet; the first measure's TickCount becomes the origin.
            int measurementOrigin = 0;

            Stirrer.StartStirring(StirrerSpeed);

            MeasureProvider.UseNextSimulationData();
            // The signal is reset before the handler is attached.
            MeasureSignal.Reset();
            MeasureProvider.MeasureReceived += MeasureHandler;

            RemoteDebugger.Initialize(1);
            RemoteDebugger.InitializeValueGraph(ElectrodeDescription.ParameterId);

            OperationEnd operationEnd = OperationEnd.StillRunning;
            do
            {
                const int delayForWaitingNextMeasure = 250; // ms
                // A false return is a timeout; the exit checks below still run so stop,
                // disconnection and skip are noticed without measures.
                bool isNewMeasureReceived = MeasureSignal.WaitOne(delayForWaitingNextMeasure, false);
                if (isNewMeasureReceived)
                {
                    if (measurementOrigin == 0)
                        measurementOrigin = Measure.TickCount;

                    if ((object)Measure.ElapsedTime == null)
                        Measure.ElapsedTime = new Duration { Unit = DurationUnit.ms };
                    // Example: origin 10000 and TickCount 13500 give 3500 ms.
                    Measure.ElapsedTime.Value = Measure.TickCount - measurementOrigin;

                    if (RemoteDebugger != null)
                        RemoteDebugger.SendValue(Measure.TickCount / 1000.0, Measure.SecondaryMagnitude.Value, Measure.Temperature.ConvertTo(TemperatureUnit.Kelvin));

                    OnMeasureReceived(Measure);
                }

                // Priority is stop, delay reached, disconnection, skip. The delay is tested only
                // after a new measure, once ElapsedTime has been set; with StirringDelay 3, 3500
                // ms gives 3.5 s and succeeds.
                if (StopAsked)
                    operationEnd = OperationEnd.StopAskedByUser;
                else if (isNewMeasureReceived && (Measure.ElapsedTime.ToSeconds() >= StirringDelay))
                {
                    Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: Stirring delay= {1} @ {2}", this, Measure.MainMagnitude, Measure.Temperature);
                    operationEnd = OperationEnd.Success;
                }
                else if (MeasureProvider.ElectrodeHasBeenDisconnected)
                    operationEnd = OperationEnd.Failure;
                else if (SkipAsked)
                    operationEnd = OperationEnd.Success;
            }
            while (operationEnd == OperationEnd.StillRunning);

            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: End status={1}", this, operationEnd);

            // Reached on every outcome, so stirring stops whether the step succeeded, failed or
            // was stopped.
            Stirrer.StopStirring();

            // Detached so no later measure events reach this worker's handler.
            MeasureProvider.MeasureReceived -= MeasureHandler;

            Logger.Log(LoggerSeverity.Verbose, "RUN", "{0}.DoOperation: End operation", this);
            MeasureSignal.Close();
            return operationEnd;
        }
    }
}
