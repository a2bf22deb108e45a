/*
 * Runs one measurement step of an analysis. It listens to the probe's measure events and feeds
 * each new reading to a stability computer until the reading is stable or unstable, the step is
 * skipped or stopped, or the electrode is lost; it then turns the last reading into a
 * MeasurementResult with alarms. MeasureHandler copies each event into the shared Measure set and
 * signals MeasureSignal. DoOperation waits on that signal, processes the set and forwards it to
 * listeners and the external communication manager. At the end it unsubscribes, stops the stirrer
 * and closes the signal.
 */
using System;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using Resolution = ElriLix.Geneva.WinCE.Tools.Resolution;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class MeasurementWorker : OperationWorker, IMeasurementWorker, IMeasurementProvider
    {
        private readonly StabilityComputer _stabilityComputer;
        protected readonly MeasurementResultParameters MeasurementResultParameters;
        /// <summary>
        /// Shared between MeasureHandler and the DoOperation loop; each event overwrites it, so it
        /// holds the latest reading received.
        /// </summary>
        protected readonly MeasurementSet Measure = new MeasurementSet();
        protected readonly Common.Services.ISmartProbe ElectrodeDescription;
        protected readonly IMeasureProvider MeasureProvider;
        /// <summary>
        /// Set by MeasureHandler and consumed by the wait in DoOperation. Because it resets
        /// automatically, several readings that arrive between two waits wake the loop once, and
        /// only the latest is processed.
        /// </summary>
        protected readonly AutoResetEvent MeasureSignal;
        protected readonly IStirrer Stirrer;
        protected readonly IRemoteDebugger RemoteDebugger;
        protected readonly IViewNavigator ViewNavigator;
        
        private readonly IExternalCommunicationManager _externalCommunicationManager;

        internal MeasurementWorker(RunContext context, IExternalCommunicationManager externalCommunicationManager, MeasurementResultParameters measurementResultParameter, StabilityComputer stabilityComputer, IStirrer stirrer, int stirrerSpeed, int stirringDelay, IRemoteDebugger remoteDebugger, IViewNavigator viewNavigator)
            : base(context)
        {
            MeasurementResultParameters = measurementResultParameter;
            _stabilityComputer = stabilityComputer;
            // MeasureProvider and ElectrodeDescription both refer to the run context's probe, seen
            // through two interfaces.
            MeasureProvider = RunContext.MeasureProvider;
            ElectrodeDescription = RunContext.MeasureProvider;
            Stirrer = stirrer;
            StirrerSpeed = stirrerSpeed;
            StirringDelay = stirringDelay;
            MeasureSignal = new AutoResetEvent(false);
            RemoteDebugger = remoteDebugger;
            ViewNavigator = viewNavigator;

            _externalCommunicationManager = externalCommunicationManager;

            Logger.Log(LoggerSeverity.Debug, "CTOR", "{0}", this);
        }

        internal override AnalysisState State
        {
            get { return AnalysisState.Measurement; }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.DoOperation: Start operation", this);

            var resultAlarms = ResultAlarms.None;

            OperationResults.Clear();

            // Tick count of the first received reading; all elapsed times are measured from it.
            var initialTime = 0;

            // With a non-zero delay the stirrer is not started in this method, yet it is stopped
            // at the end in every case.
            if (StirringDelay == 0) Stirrer.StartStirring(StirrerSpeed);

            MeasureProvider.UseNextSimulationData();
            MeasureSignal.Reset();
            // The signal is reset before subscribing, so a leftover signal is not taken as a new
            // reading.
            MeasureProvider.MeasureReceived += MeasureHandler;

            RemoteDebugger.Initialize(1);
            RemoteDebugger.InitializeValueGraph(ElectrodeDescription.ParameterId);

            var status = OperationEnd.StillRunning;
            do
            {
                // Waits at most 500 ms, so the stop, skip and disconnection checks below still run
                // when no reading arrives.
                var measureArrived = MeasureSignal.WaitOne(500, false);

                if (measureArrived)
                {
                    if (initialTime == 0) initialTime = Measure.TickCount;
                    if (Measure.ElapsedTime == null)
                        Measure.ElapsedTime = new Common.Data.Duration() { Unit = Common.Data.DurationUnit.ms };

                    // Example: a first tick of 10000 and a current tick of 13500 give an elapsed
                    // time of 3500 ms.
                    Measure.ElapsedTime.Value = Measure.TickCount - initialTime;
                    var stabilityCheckedMeasurement = 0.0;
                    // The value checked depends on the main magnitude: for pH it is the secondary
                    // magnitude's value, for conductivity the secondary magnitude read as a
                    // conductance in siemens, and otherwise the main value. Without a stability
                    // computer, this loop never updates the stability status or percent.
                    if (_stabilityComputer != null)
                    {
                        if (Measure.MainMagnitude is Common.Data.pH)
                        {
                            stabilityCheckedMeasurement = Measure.SecondaryMagnitude.Value;
                        }
                        else if (Measure.MainMagnitude is Common.Data.Conductivity)
                        {
                            stabilityCheckedMeasurement =
                                (Measure.SecondaryMagnitude as Common.Data.Conductance).Siemens;
                        }
                        else
                        {
                            stabilityCheckedMeasurement = Measure.MainMagnitude.Value;
                        }

                        _stabilityComputer.Compute(stabilityCheckedMeasurement, Measure.Temperature,
                                                   Measure.ElapsedTime);
                        // The cast truncates, so a bar length of 0.456 gives 45.
                        Measure.StabilityPercent = (int)(_stabilityComputer.BarLength * 100);
                        Measure.StabilityStatus = _stabilityComputer.MeasureStatus;
                        if (Measure.MainMagnitude is pH)
                            Measure.MainMagnitude.Resolution =
                                ComputepHResolution(_stabilityComputer.StabilityCriteriaVariation);
                        if (RemoteDebugger != null)
                        {
                            RemoteDebugger.SendValue(Measure.TickCount / 1000d,
                                                     Measure.SecondaryMagnitude.Value,
                                                     Measure.Temperature.ConvertTo(TemperatureUnit.Celsius));
                        }
                    }

                    OnMeasureReceived(Measure);

                    if (_externalCommunicationManager != null)
                    {
                        _externalCommunicationManager.SendMeasurementSet(Measure);
                    }
                }

                // The order sets the priority: a stop request beats a stable result, which beats
                // an unstable one, then electrode disconnection, then skip. Unstable and skipped
                // measures both end in Success with the MeasureUnstable alarm, while disconnection
                // ends in Failure with StopRequested.
                if (StopAsked)
                {
                    resultAlarms |= ResultAlarms.StopRequested;
                    status = OperationEnd.StopAskedByUser;
                }
                else if (Measure.StabilityStatus == MeasureStatus.Stable)
                {
                    Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: Stable measure= {1} @ {2}", this, Measure.MainMagnitude, Measure.Temperature);
                    status = OperationEnd.Success;
                }
                else if (Measure.StabilityStatus == MeasureStatus.Unstable)
                {
                    resultAlarms |= ResultAlarms.MeasureUnstable;
                    status = OperationEnd.Success;
                }
                else if (MeasureProvider.ElectrodeHasBeenDisconnected)
                {
                    resultAlarms |= ResultAlarms.StopRequested;
                    status = OperationEnd.Failure;
                }
                else if (SkipAsked)
                {
                    resultAlarms |= ResultAlarms.MeasureUnstable;
                    status = OperationEnd.Success;
                }
            } while (status == OperationEnd.StillRunning);

            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: End status={1}", this, status);

            // The processing message appears only for outcomes that are neither a user stop nor a
            // failure.
            if (status != OperationEnd.StopAskedByUser && status != OperationEnd.Failure)
            {
                ViewNavigator.ShowAutoHideWaitingBox(Resources.ProcessingResult);
            }
            Stirrer.StopStirring();
            // After this, later readings no longer overwrite Measure while the result is built.
            MeasureProvider.MeasureReceived -= MeasureHandler;
            if (Measure.TemperatureOutOfRange)
            {
                resultAlarms |= ResultAlarms.MeasureTemperatureOutOfRange;
            }

            if (Measure.MeasureOutOfRange)
            {
                resultAlarms |= ResultAlarms.MeasureOutOfRange;
            }

            // The expired-calibration alarm is not raised while the electrode calibration sequence
            // itself is running.
            if (!(RunContext.AnalysisSequencer is ElectrodeCalibrationSequencer) &&
                ElectrodeDescription.CalibrationExpired)
            {
                resultAlarms |= ResultAlarms.ElectrodeCalibrationExpired;
            }

            // A result is built only if at least one reading arrived; otherwise OperationResults
            // stays empty after the Clear at the start.
            if (Measure.MainMagnitude != null && Measure.ElapsedTime != null)
            {
                // The elapsed time is kept in milliseconds during the loop and converted to
                // seconds for the result.
                var elapsedTime = (Common.Data.Duration)Measure.ElapsedTime.Clone();
                elapsedTime.Unit = Common.Data.DurationUnit.s;
                elapsedTime.Value = elapsedTime.Value / 1000;


                // The result carries a secondary magnitude only when the set reports one.
                MeasurementResult result = Measure.HasSecondaryMeasure()
                                               ? new MeasurementResult(MeasurementResultParameters.Name,
                                                                       (MeasurementMagnitude)Measure.MainMagnitude.Clone(),
                                                                       (MeasurementMagnitude)
                                                                       Measure.SecondaryMagnitude.Clone(),
                                                                       (Celsius)Measure.Temperature.Clone(), elapsedTime)
                                               : new MeasurementResult(MeasurementResultParameters.Name,
                                                                       (MeasurementMagnitude)Measure.MainMagnitude.Clone(),
                                                                       (Celsius)Measure.Temperature.Clone(), elapsedTime);


                result.Hide = MeasurementResultParameters.Hide;

                // QC analyses use the QC acceptance limit; every other sample type uses the sample
                // limit.
                Range acceptanceLimit = RunContext.SampleAnalysisType == SampleAnalysisType.QC
                                            ? MeasurementResultParameters.QcAcceptanceLimit
                                            : MeasurementResultParameters.SampleAcceptanceLimit;
                // This may add alarms through the ref parameter, so it must run before the alarms
                // are attached to the result.
                ResultValidation.CheckAcceptanceLimit(acceptanceLimit, result.Result.Value, ref resultAlarms,
                                                      result.Result.Resolution);
                result.AddAlarm(resultAlarms);

                OperationResults.Date = DateTime.Now;
                OperationResults.ElectrodeName = RunContext.MeasureProvider.Name;
                OperationResults.Add(result);

                // Publishes the main magnitude and final alarms under the configured global
                // result, unless none is configured.
                if (MeasurementResultParameters.GlobalResult != GlobalResult.None)
                {
                    GlobalVariable.SetValue(MeasurementResultParameters.GlobalResult,
                                            new VariableInformation()
                                            {
                                                MeasurementValue = Measure.MainMagnitude,
                                                Alarms = resultAlarms
                                            });
                }
            }

            // For pH probes, temperature compensation is reset once the measurement ends.
            if (ElectrodeDescription.ParameterId == ParameterId.pH)
            {
                MeasureProvider.ResetTemperatureCompensation();
            }

            Logger.Log(LoggerSeverity.Debug, "RUN", "{0}.DoOperation: End operation", this);

            // A PtPt electrode is put back into continuous imposed-current mode after the
            // measurement.
            if (ElectrodeDescription.ParameterId == ParameterId.PtPt) ElectrodeDescription.SetPtPtWorkingMode(PtPtWorkingMode.ContinuousImposedCurrent);
            // Once closed, the signal cannot be waited on again, so an instance runs DoOperation
            // only once.
            MeasureSignal.Close();
            return status;
        }

        public int AdjustStirrerSpeed(int variation)
        {
            // Keeps the speed the stirrer returns rather than the requested variation.
            StirrerSpeed = Stirrer.AdjustStirrerSpeed(variation);
            return StirrerSpeed;
        }

        public int StirrerSpeed { get; private set; }
        public int StirringDelay { get; private set; }

        /// <summary>
        /// Runs when the probe raises MeasureReceived. It only copies the reading into Measure and
        /// signals the loop, leaving all processing to DoOperation.
        /// </summary>
        protected void MeasureHandler(object sender, MeasureReceivedEventArgs args)
        {
            Measure.MainMagnitude = args.MainMagnitude;
            Measure.SecondaryMagnitude = args.SecondaryMagnitude;
            Measure.Temperature = args.Temperature;
            Measure.TickCount = args.TickCount;
            Measure.MeasureOutOfRange = args.MeasureOutOfRange;
            Measure.TemperatureOutOfRange = args.TemperatureOutOfRange;
            MeasureSignal.Set();
        }

        public int MaximumTimeStabilityCriteria
        {
            get
            {
                // Returns zero when no stability computer was supplied.
                if (_stabilityComputer == null) return 0;
                return _stabilityComputer.MaximumTimeStabilityCriteria;
            }
        }

        public override string ToString()
        {
            // Used as the prefix of this worker's log lines, in the form Name[result name].
            return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", Name, MeasurementResultParameters.Name);
        }

        protected static Resolution ComputepHResolution(double stabilityCriteriaVariation)
        {
            // Finer criteria show more pH decimals: 0.001 gives three, 0.05 gives two and 0.5
            // gives one. The bounds are inclusive, so exactly 0.1 still gives two.
            if (stabilityCriteriaVariation <= 0.0017)
                return Resolution.ThreeDecimals;
            return stabilityCriteriaVariation <= 0.1
                       ? Resolution.TwoDecimals
                       : Resolution.OneDecimal;
        }
    }
}
