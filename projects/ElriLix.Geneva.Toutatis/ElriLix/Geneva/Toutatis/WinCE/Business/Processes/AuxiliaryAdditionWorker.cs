/*
 * Runs one auxiliary addition step: it starts the stirrer at the method's speed, runs the method's
 * pump for the method's time, then stops the pump. It polls every 100 ms until the time is over or
 * the user skips or stops. While it runs it passes the remaining time to UpdateNotifier, and the
 * presenter can change the stirrer speed through AdjustStirrerSpeed.
 */
using System;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Adds an auxiliary solution with a dosing pump during the time of the method, while stirring.
    /// Notifies the remaining time.
    /// </summary>
    internal class AuxiliaryAdditionWorker : ActionWorker<TimeSpan>, IAuxiliaryAdditionWorker
    {
        private readonly IPumpsContainer _pumps;
        private readonly IStirrer _stirrer;

        internal AuxiliaryAdditionWorker(ActionMethod method, RunContext context, ToutatisInstrument instrument) : base(method, context)
        {
            // Method is the action method cast to AuxiliaryAdditionMethod, so it is null when
            // another kind of method is passed; this check runs after the base constructor.
            if (Method == null)
            {
                throw new ArgumentException("Method type is not AuxiliaryAddition as expected", "method");
            }
            _pumps = instrument.PumpsContainer;
            _stirrer = instrument.Stirrer;
        }

        internal override AnalysisState State
        {
            get { return AnalysisState.AuxiliaryAddition; }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: Start operation", this);
            _stirrer.StartStirring(Method.StirrerSpeed);
            // The end time is fixed before the pump starts; a 10 s method ends on the first poll
            // at or after 10 s from here.
            DateTime finalTime = DateTime.Now.AddSeconds(Method.Time.ToSeconds());
            _pumps.StartPump(Method.PumpId);
            OperationEnd operationEnd = OperationEnd.StillRunning;
            TimeSpan notifiedTimeSpan = new TimeSpan(0);
            do
            {
                DateTime now = DateTime.Now;
                TimeSpan remainingTime = finalTime - now;
                // The first value is compared with zero, so a 10 s method notifies about 10 s at
                // once. After that it notifies roughly every fifth 100 ms poll, each time the
                // remaining time has moved by half a second.
                if (UpdateNotifier != null && Math.Abs(remainingTime.TotalSeconds - notifiedTimeSpan.TotalSeconds) >= 0.5)
                {
                    UpdateNotifier(remainingTime);
                    notifiedTimeSpan = remainingTime;
                }
                Thread.Sleep(100);
                // Skip wins over stop, which wins over timeout; this method stops the stirrer only
                // on a stop request.
                if (SkipAsked)
                {
                    operationEnd = OperationEnd.SkippedByUser;
                }
                else if (StopAsked)
                {
                    operationEnd = OperationEnd.StopAskedByUser;
                    _stirrer.StopStirring();
                }
                else if (finalTime <= now)
                {
                    operationEnd = OperationEnd.Success;
                }
            } while (operationEnd == OperationEnd.StillRunning);
            _pumps.StopPump(Method.PumpId);
            Logger.Log(LoggerSeverity.Information, "RUN", "{0}.DoOperation: End operation {1}", this, operationEnd);
            return operationEnd;
        }

        /// <summary>Changes the stirrer speed by a step; returns the new speed.</summary>
        public int AdjustStirrerSpeed(int variation)
        {
            return _stirrer.AdjustStirrerSpeed(variation);
        }

        /// <summary>Name of the auxiliary solution.</summary>
        public string AuxiliaryName
        {
            get { return Method.AuxiliaryName; }
        }

        /// <summary>Name of the pump.</summary>
        public string PumpName
        {
            get { return Method.PumpId.GetDescription(); }
        }

        /// <summary>Auxiliary addition method run.</summary>
        public AuxiliaryAdditionMethod Method
        {
            get { return ActionMethod as AuxiliaryAdditionMethod; }
        }
    }
}
