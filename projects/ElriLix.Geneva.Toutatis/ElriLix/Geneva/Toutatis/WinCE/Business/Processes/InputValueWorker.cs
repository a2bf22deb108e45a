/*
 * Runs a manual value-entry step. It starts the stirrer at the method's speed, then polls every
 * 250 ms until a stop or skip request arrives. When the step is skipped, the externally set Value
 * becomes a typed magnitude for the method's measure. That magnitude is checked against the
 * acceptance limit and stored as the step's result. The raw value also goes to the input value
 * provider, and the magnitude goes to a global variable when the method asks for one.
 */
using System;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class InputValueWorker : ActionWorker<string>, IInputValueWorker
    {
        /// <summary>
        /// Stirrer supplied by the caller; stirring starts when the operation begins.
        /// </summary>
        private readonly IStirrer _stirrer;

        public InputValueWorker(ActionMethod method, RunContext context, IStirrer stirrer)
            : base(method, context)
        {
            _stirrer = stirrer;
            // Speed is read once at construction, so Method must already resolve to an
            // InputValueMethod here or this line throws on a null reference.
            StirrerSpeed = Method.StirrerSpeed;
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Verbose, "RUN", "{0}.DoOperation: Start operation", this);
            _stirrer.StartStirring(StirrerSpeed);
            OperationEnd operationEnd = OperationEnd.StillRunning;
            do
            {
                // Each pass waits 250 ms, so a stop or skip request is seen within about a quarter
                // of a second.
                Thread.Sleep(250);
                // Stop is checked before skip, so if both are set the step ends as stopped and
                // records no result.
                if (StopAsked)
                {
                    operationEnd = OperationEnd.StopAskedByUser;
                    _stirrer.StopStirring();
                }
                else if (SkipAsked)
                    operationEnd = OperationEnd.Success;
            }
            while (operationEnd == OperationEnd.StillRunning);

            // Only the skip path reaches here, so Value must be set before SkipAsked becomes true.
            if (operationEnd == OperationEnd.Success)
            {
                Logger.Log(LoggerSeverity.Information, "RUN", "Value entered by user={0:0.000} {1}", Value, MeasurementUnit.GetMeasurementUnit(Method.MeasureId));
                MeasurementMagnitude magnitude;
                // Every measure id not listed falls through to pH. For example, Kelvin builds a
                // Temperature whose unit enum comes from MeasurementUnit.
                switch (Method.MeasureId)
                {
                    case MeasureId.Conductivity:
                        magnitude = new Conductivity(Value, (ConductivityUnit)MeasurementUnit.GetUnitEnum(Method.MeasureId), Method.Resolution);
                        break;
                    case MeasureId.Current:
                        magnitude = new Current(Value, (CurrentUnit)MeasurementUnit.GetUnitEnum(Method.MeasureId), Method.Resolution);
                        break;
                    case MeasureId.mV:
                        magnitude = new Voltage(Value, (VoltageUnit)MeasurementUnit.GetUnitEnum(Method.MeasureId), Method.Resolution);
                        break;
                    case MeasureId.Fahrenheit:
                    case MeasureId.Celsius:
                    case MeasureId.Kelvin:
                        magnitude = new Temperature(Value, (TemperatureUnit)MeasurementUnit.GetUnitEnum(Method.MeasureId), Method.Resolution);
                        break;
                    case MeasureId.Constant:
                        magnitude = new Constant(Value, Method.Resolution);
                        break;
                    default:
                        magnitude = new pH(Value, Method.Resolution);
                        break;
                }

                ResultAlarms alarms = ResultAlarms.None;
                // Temperature is NaN and duration is empty because a typed value has neither a
                // sample temperature nor a measuring time.
                var measurementResult = new MeasurementResult(Method.ResultName, magnitude, new Celsius(Double.NaN), new Duration())
                {
                    Hide = Method.Hide
                };
                // Alarms start at None and the acceptance check adds its flags by reference before
                // they are attached to the result.
                ResultValidation.CheckAcceptanceLimit(Method.AcceptanceLimit, measurementResult.Result.Value, ref alarms, measurementResult.Result.Resolution);
                measurementResult.AddAlarm(alarms);
                OperationResults.Date = DateTime.Now;
                OperationResults.Add(measurementResult);

                // The value is stored under application name, method name and result name.
                RunContext.InputValueProvider.SetValue(RunContext.Application.Name, MethodName, Method.ResultName, Value);

                // Put the result in a global variable if necessary
                if (Method.GlobalResult != GlobalResult.None)
                {
                    // If the result is not valid, alarms are put on it.
                    GlobalVariable.SetValue(Method.GlobalResult, new VariableInformation { MeasurementValue = magnitude, Alarms = alarms });
                }
            }
            return operationEnd;
        }

        #region IInputValueWorker

        internal override AnalysisState State
        {
            get { return AnalysisState.InputValue; }
        }

        public InputValueMethod Method
        {
            // Yields null when the action method is of another type.
            get { return ActionMethod as InputValueMethod; }
        }

        /// <summary>
        /// Written from outside through IInputValueWorker and read only after the loop ends with
        /// success.
        /// </summary>
        public double Value { get; set; }

        public int StirrerSpeed { get; private set; }

        #endregion
    }
}
